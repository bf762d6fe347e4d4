using QBIntegrator.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    public partial class FrmPendingTransaction : Form
    {
        #region Tab Controls ...................................................

        /// <summary>
        /// Designer-built layout; tbPgValues is configured here but never added to tbMain, so it is
        /// not shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPendingTransaction));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.lblFileName = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.tbMain = new System.Windows.Forms.TabControl();
            this.tbPgChecks = new System.Windows.Forms.TabPage();
            this.txtChkCompany = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnChkSearch = new System.Windows.Forms.Button();
            this.cmbChkSortOrder = new System.Windows.Forms.ComboBox();
            this.cmbChkSortBy = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtChkMemo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtChkAmount = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtChkPayee = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtChkParty = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbChkValueCode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtChkCaseNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbChkStaffName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCheckSelectedTotalAmount = new System.Windows.Forms.Label();
            this.grdChecks = new DevExpress.XtraGrid.GridControl();
            this.gridViewChecks = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colChkCompany = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkStaffCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkCaseNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkCaseHyperLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colChkReqDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkValueCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkCreditAcct = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnChkCreditAcct = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colChkPayee = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkDebitAcct = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnChkDebitAcct = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colChkParty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkMemo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkPostResponse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChkDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnChkDelete = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.chkSelectItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.lblCheckTotal = new System.Windows.Forms.Label();
            this.tabPageDeposits = new System.Windows.Forms.TabPage();
            this.txtCompanyDeposit = new System.Windows.Forms.TextBox();
            this.labelCompanyDepositsTab = new System.Windows.Forms.Label();
            this.btnSearchDeposit = new System.Windows.Forms.Button();
            this.cmbSortOrderDeposit = new System.Windows.Forms.ComboBox();
            this.cmbSortByDeposit = new System.Windows.Forms.ComboBox();
            this.labelSortByDepositsTab = new System.Windows.Forms.Label();
            this.txtMemoDeposit = new System.Windows.Forms.TextBox();
            this.labelMemoDepositsTab = new System.Windows.Forms.Label();
            this.txtAmountDeposit = new System.Windows.Forms.TextBox();
            this.labelAmountDepositsTab = new System.Windows.Forms.Label();
            this.txtPayeeDeposit = new System.Windows.Forms.TextBox();
            this.labelPartyDepositsTab = new System.Windows.Forms.Label();
            this.txtPartyDeposit = new System.Windows.Forms.TextBox();
            this.labelPayorDepositsTab = new System.Windows.Forms.Label();
            this.cmbValueCodeDeposit = new System.Windows.Forms.ComboBox();
            this.labelValueCodeDepositsTab = new System.Windows.Forms.Label();
            this.txtCaseNoDeposit = new System.Windows.Forms.TextBox();
            this.labelCaseNoDepositsTab = new System.Windows.Forms.Label();
            this.cmbStaffNameDeposit = new System.Windows.Forms.ComboBox();
            this.labelStaffNameDepositsTab = new System.Windows.Forms.Label();
            this.labelDepositsTabSelectedTotalAmount = new System.Windows.Forms.Label();
            this.grdDepositsTab = new DevExpress.XtraGrid.GridControl();
            this.gridViewDepositsTab = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridCompanyColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridStaffNameColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridCaseNumberColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DepositsTabCaseHyperLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.gridColumnRequestDateDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridValueCodeColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridDebitAccountColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDepositDebitAcct = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridPayorColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPartyColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridCreditAccountColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDepositCreditAcct = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridCheckNoColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridAmountColumnDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMemoDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatusDepositsTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.depositsTabSelectItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.labelDepositsTotal = new System.Windows.Forms.Label();
            this.repositoryItemButtonEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.lblNamesTotal = new System.Windows.Forms.Label();
            this.tabPageCaseExpenses = new System.Windows.Forms.TabPage();
            this.dateTimeTxnDateCaseExpensesTab = new CustomDateTimePicker();
            this.cmbSortOrderCaseExpensesTab = new System.Windows.Forms.ComboBox();
            this.cmbSortByCaseExpensesTab = new System.Windows.Forms.ComboBox();
            this.txtCheckNoCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.txtMemoCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.txtReferenceNoCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.txtAmountCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.txtPartyCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.txtCaseNoCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.btnSearchCaseExpensesTab = new System.Windows.Forms.Button();
            this.labelTxnDateCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelCheckNoCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelMemoCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelReferenceNoCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelSortByCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelAmountCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelPartyCaseExpensesTab = new System.Windows.Forms.Label();
            this.labelCaseNoCaseExpensesTab = new System.Windows.Forms.Label();
            this.txtProviderCaseExpensesTab = new System.Windows.Forms.TextBox();
            this.labelProviderCaseExpensesTab = new System.Windows.Forms.Label();
            this.grdCaseExpenseTab = new DevExpress.XtraGrid.GridControl();
            this.gridViewCaseExpenseTab = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridCaseNumberColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CaseExpenseTabCaseHyperLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.gridColumnTxnDateCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridValueCodeColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbValueCodeCaseExpenseGrid = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridProviderColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPartyColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridAmountColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMemoCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridCheckNoColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridReferenceColumnCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPostToValravikCaseExpenseTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnPostToValravikCaseExpenseTab = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tabPageSettlementDeposits = new System.Windows.Forms.TabPage();
            this.dateTimeTxnDateSettlementTab = new CustomDateTimePicker();
            this.cmbSortOrderSettlementTab = new System.Windows.Forms.ComboBox();
            this.cmbSortBySettlementTab = new System.Windows.Forms.ComboBox();
            this.txtMemoSettlementTab = new System.Windows.Forms.TextBox();
            this.txtAmountSettlementTab = new System.Windows.Forms.TextBox();
            this.txtPartySettlementTab = new System.Windows.Forms.TextBox();
            this.txtCaseNoSettlementTab = new System.Windows.Forms.TextBox();
            this.btnSearchSettlementTab = new System.Windows.Forms.Button();
            this.labelTxnDateSettlementTab = new System.Windows.Forms.Label();
            this.labelMemoSettlementTab = new System.Windows.Forms.Label();
            this.labelSortBySettlementTab = new System.Windows.Forms.Label();
            this.labelAmountSettlementTab = new System.Windows.Forms.Label();
            this.labelPartySettlementTab = new System.Windows.Forms.Label();
            this.labelCaseNoSettlementTab = new System.Windows.Forms.Label();
            this.txtProviderSettlementTab = new System.Windows.Forms.TextBox();
            this.labelProviderSettlementTab = new System.Windows.Forms.Label();
            this.grdSettlementTab = new DevExpress.XtraGrid.GridControl();
            this.gridViewSettlementTab = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridCaseNumberColumnSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SettlementTabCaseHyperLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.gridColumnTxnDateSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridValueCodeColumnSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbValueCodeSettlementTabGrid = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridProviderColumnSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridPartyColumnSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridAmountColumnSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMemoSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPostToValravikSettlementTab = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnPostToValravikSettlementTab = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tbPgValues = new System.Windows.Forms.TabPage();
            this.btnValuesPrev = new System.Windows.Forms.Button();
            this.btnValuesNext = new System.Windows.Forms.Button();
            this.grdValues = new DevExpress.XtraGrid.GridControl();
            this.gridViewValues = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnValuesStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesCaseNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesValueCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesParty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesProvider = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesBillTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesDue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesBillableTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnValuesStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblValuesTotal = new System.Windows.Forms.Label();
            this.bgWorkerQBPost = new System.ComponentModel.BackgroundWorker();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsBtnSettings = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClose = new System.Windows.Forms.ToolStripButton();
            this.tsBtnPost = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsBtnLink = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bgWorkerTimer = new System.ComponentModel.BackgroundWorker();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.toolStripSyncOption = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelValravikQB = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelQBValravik = new System.Windows.Forms.ToolStripLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.tbMain.SuspendLayout();
            this.tbPgChecks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCaseHyperLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkCreditAcct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkDebitAcct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectItemCheckEdit)).BeginInit();
            this.tabPageDeposits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDepositsTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDepositsTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepositsTabCaseHyperLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDepositDebitAcct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDepositCreditAcct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.depositsTabSelectItemCheckEdit)).BeginInit();
            this.tabPageCaseExpenses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCaseExpenseTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCaseExpenseTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CaseExpenseTabCaseHyperLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueCodeCaseExpenseGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPostToValravikCaseExpenseTab)).BeginInit();
            this.tabPageSettlementDeposits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSettlementTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSettlementTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettlementTabCaseHyperLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueCodeSettlementTabGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPostToValravikSettlementTab)).BeginInit();
            this.tbPgValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewValues)).BeginInit();
            this.tsMain.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStripSyncOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.lblFileName);
            this.panel1.Controls.Add(this.picIcon);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1093, 55);
            this.panel1.TabIndex = 29;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(205)))), ((int)(((byte)(239)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1093, 6);
            this.panel2.TabIndex = 84;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(176, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(219, 30);
            this.label2.TabIndex = 83;
            this.label2.Text = "QuickBooks Integrator";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(448, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 82;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileName.ForeColor = System.Drawing.Color.White;
            this.lblFileName.Location = new System.Drawing.Point(1006, 18);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFileName.Size = new System.Drawing.Size(624, 13);
            this.lblFileName.TabIndex = 80;
            this.lblFileName.Text = "QuickBooks File Name";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // picIcon
            // 
            this.picIcon.BackColor = System.Drawing.Color.Transparent;
            this.picIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picIcon.BackgroundImage")));
            this.picIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picIcon.Location = new System.Drawing.Point(9, 7);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(176, 44);
            this.picIcon.TabIndex = 81;
            this.picIcon.TabStop = false;
            // 
            // tbMain
            // 
            this.tbMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMain.Controls.Add(this.tbPgChecks);
            this.tbMain.Controls.Add(this.tabPageDeposits);
            this.tbMain.Controls.Add(this.tabPageCaseExpenses);
            this.tbMain.Controls.Add(this.tabPageSettlementDeposits);
            this.tbMain.Location = new System.Drawing.Point(0, 109);
            this.tbMain.Name = "tbMain";
            this.tbMain.SelectedIndex = 0;
            this.tbMain.Size = new System.Drawing.Size(1093, 570);
            this.tbMain.TabIndex = 102;
            this.tbMain.SelectedIndexChanged += new System.EventHandler(this.tbMain_SelectedIndexChanged);
            // 
            // tbPgChecks
            // 
            this.tbPgChecks.Controls.Add(this.txtChkCompany);
            this.tbPgChecks.Controls.Add(this.label18);
            this.tbPgChecks.Controls.Add(this.btnChkSearch);
            this.tbPgChecks.Controls.Add(this.cmbChkSortOrder);
            this.tbPgChecks.Controls.Add(this.cmbChkSortBy);
            this.tbPgChecks.Controls.Add(this.label9);
            this.tbPgChecks.Controls.Add(this.txtChkMemo);
            this.tbPgChecks.Controls.Add(this.label8);
            this.tbPgChecks.Controls.Add(this.txtChkAmount);
            this.tbPgChecks.Controls.Add(this.label7);
            this.tbPgChecks.Controls.Add(this.txtChkPayee);
            this.tbPgChecks.Controls.Add(this.label6);
            this.tbPgChecks.Controls.Add(this.txtChkParty);
            this.tbPgChecks.Controls.Add(this.label5);
            this.tbPgChecks.Controls.Add(this.cmbChkValueCode);
            this.tbPgChecks.Controls.Add(this.label4);
            this.tbPgChecks.Controls.Add(this.txtChkCaseNo);
            this.tbPgChecks.Controls.Add(this.label3);
            this.tbPgChecks.Controls.Add(this.cmbChkStaffName);
            this.tbPgChecks.Controls.Add(this.label1);
            this.tbPgChecks.Controls.Add(this.lblCheckSelectedTotalAmount);
            this.tbPgChecks.Controls.Add(this.grdChecks);
            this.tbPgChecks.Controls.Add(this.lblCheckTotal);
            this.tbPgChecks.Location = new System.Drawing.Point(4, 22);
            this.tbPgChecks.Name = "tbPgChecks";
            this.tbPgChecks.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgChecks.Size = new System.Drawing.Size(1085, 544);
            this.tbPgChecks.TabIndex = 0;
            this.tbPgChecks.Text = "Checks";
            this.tbPgChecks.UseVisualStyleBackColor = true;
            // 
            // txtChkCompany
            // 
            this.txtChkCompany.Location = new System.Drawing.Point(79, 11);
            this.txtChkCompany.Name = "txtChkCompany";
            this.txtChkCompany.Size = new System.Drawing.Size(129, 22);
            this.txtChkCompany.TabIndex = 0;
            this.txtChkCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(18, 15);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(55, 13);
            this.label18.TabIndex = 127;
            this.label18.Text = "Company";
            // 
            // btnChkSearch
            // 
            this.btnChkSearch.Location = new System.Drawing.Point(921, 10);
            this.btnChkSearch.Name = "btnChkSearch";
            this.btnChkSearch.Size = new System.Drawing.Size(75, 24);
            this.btnChkSearch.TabIndex = 10;
            this.btnChkSearch.Text = "&Search";
            this.btnChkSearch.UseVisualStyleBackColor = true;
            this.btnChkSearch.Click += new System.EventHandler(this.Search_Click);
            // 
            // cmbChkSortOrder
            // 
            this.cmbChkSortOrder.FormattingEnabled = true;
            this.cmbChkSortOrder.Items.AddRange(new object[] {
            "ASC",
            "DESC"});
            this.cmbChkSortOrder.Location = new System.Drawing.Point(812, 40);
            this.cmbChkSortOrder.Name = "cmbChkSortOrder";
            this.cmbChkSortOrder.Size = new System.Drawing.Size(70, 21);
            this.cmbChkSortOrder.TabIndex = 9;
            this.cmbChkSortOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // cmbChkSortBy
            // 
            this.cmbChkSortBy.FormattingEnabled = true;
            this.cmbChkSortBy.Items.AddRange(new object[] {
            "CompanyId",
            "StaffName",
            "CaseNumber",
            "AltCase1",
            "AltCase2",
            "ValueCode",
            "Payee",
            "Party",
            "Amount",
            "Memo",
            "RequestedDate"});
            this.cmbChkSortBy.Location = new System.Drawing.Point(812, 12);
            this.cmbChkSortBy.Name = "cmbChkSortBy";
            this.cmbChkSortBy.Size = new System.Drawing.Size(103, 21);
            this.cmbChkSortBy.TabIndex = 8;
            this.cmbChkSortBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(762, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 125;
            this.label9.Text = "Sort by";
            // 
            // txtChkMemo
            // 
            this.txtChkMemo.Location = new System.Drawing.Point(627, 39);
            this.txtChkMemo.Name = "txtChkMemo";
            this.txtChkMemo.Size = new System.Drawing.Size(129, 22);
            this.txtChkMemo.TabIndex = 7;
            this.txtChkMemo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(582, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 13);
            this.label8.TabIndex = 123;
            this.label8.Text = "Memo";
            // 
            // txtChkAmount
            // 
            this.txtChkAmount.Location = new System.Drawing.Point(627, 11);
            this.txtChkAmount.Name = "txtChkAmount";
            this.txtChkAmount.Size = new System.Drawing.Size(129, 22);
            this.txtChkAmount.TabIndex = 6;
            this.txtChkAmount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(573, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 121;
            this.label7.Text = "Amount";
            // 
            // txtChkPayee
            // 
            this.txtChkPayee.Location = new System.Drawing.Point(437, 11);
            this.txtChkPayee.Name = "txtChkPayee";
            this.txtChkPayee.Size = new System.Drawing.Size(129, 22);
            this.txtChkPayee.TabIndex = 4;
            this.txtChkPayee.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(399, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 119;
            this.label6.Text = "Party";
            // 
            // txtChkParty
            // 
            this.txtChkParty.Location = new System.Drawing.Point(437, 39);
            this.txtChkParty.Name = "txtChkParty";
            this.txtChkParty.Size = new System.Drawing.Size(129, 22);
            this.txtChkParty.TabIndex = 5;
            this.txtChkParty.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(395, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 117;
            this.label5.Text = "Payee";
            // 
            // cmbChkValueCode
            // 
            this.cmbChkValueCode.Location = new System.Drawing.Point(283, 39);
            this.cmbChkValueCode.Name = "cmbChkValueCode";
            this.cmbChkValueCode.Size = new System.Drawing.Size(107, 21);
            this.cmbChkValueCode.TabIndex = 3;
            this.cmbChkValueCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 115;
            this.label4.Text = "Value code";
            // 
            // txtChkCaseNo
            // 
            this.txtChkCaseNo.Location = new System.Drawing.Point(283, 11);
            this.txtChkCaseNo.Name = "txtChkCaseNo";
            this.txtChkCaseNo.Size = new System.Drawing.Size(107, 22);
            this.txtChkCaseNo.TabIndex = 2;
            this.txtChkCaseNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(236, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 113;
            this.label3.Text = "Case #";
            // 
            // cmbChkStaffName
            // 
            this.cmbChkStaffName.Location = new System.Drawing.Point(79, 39);
            this.cmbChkStaffName.Name = "cmbChkStaffName";
            this.cmbChkStaffName.Size = new System.Drawing.Size(129, 21);
            this.cmbChkStaffName.TabIndex = 1;
            this.cmbChkStaffName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 111;
            this.label1.Text = "Staff name";
            // 
            // lblCheckSelectedTotalAmount
            // 
            this.lblCheckSelectedTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCheckSelectedTotalAmount.AutoSize = true;
            this.lblCheckSelectedTotalAmount.BackColor = System.Drawing.Color.Transparent;
            this.lblCheckSelectedTotalAmount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCheckSelectedTotalAmount.Location = new System.Drawing.Point(746, 524);
            this.lblCheckSelectedTotalAmount.Name = "lblCheckSelectedTotalAmount";
            this.lblCheckSelectedTotalAmount.Size = new System.Drawing.Size(90, 13);
            this.lblCheckSelectedTotalAmount.TabIndex = 110;
            this.lblCheckSelectedTotalAmount.Text = "Total Amount : 0";
            // 
            // grdChecks
            // 
            this.grdChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdChecks.Location = new System.Drawing.Point(8, 72);
            this.grdChecks.MainView = this.gridViewChecks;
            this.grdChecks.Name = "grdChecks";
            this.grdChecks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnChkCreditAcct,
            this.btnChkDebitAcct,
            this.chkSelectItemCheckEdit,
            this.btnChkDelete,
            this.chkCaseHyperLink});
            this.grdChecks.Size = new System.Drawing.Size(1069, 448);
            this.grdChecks.TabIndex = 13;
            this.grdChecks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewChecks});
            // 
            // gridViewChecks
            // 
            this.gridViewChecks.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChkCompany,
            this.colChkStaffCode,
            this.colChkCaseNo,
            this.colChkReqDate,
            this.colChkValueCode,
            this.colChkCreditAcct,
            this.colChkPayee,
            this.colChkDebitAcct,
            this.colChkParty,
            this.colChkAmount,
            this.colChkMemo,
            this.colChkPostResponse,
            this.colChkDelete});
            this.gridViewChecks.GridControl = this.grdChecks;
            this.gridViewChecks.Name = "gridViewChecks";
            this.gridViewChecks.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            this.gridViewChecks.OptionsSelection.CheckBoxSelectorField = "IsSelected";
            this.gridViewChecks.OptionsSelection.MultiSelect = true;
            this.gridViewChecks.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewChecks.OptionsView.ShowGroupPanel = false;
            this.gridViewChecks.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewChecks.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewChecks.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.Select_CheckedChanged);
            this.gridViewChecks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridViewChecks_OnMouseDown);
            // 
            // colChkCompany
            // 
            this.colChkCompany.Caption = "Company";
            this.colChkCompany.FieldName = "CompanyName";
            this.colChkCompany.Name = "colChkCompany";
            this.colChkCompany.OptionsColumn.AllowEdit = false;
            this.colChkCompany.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkCompany.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkCompany.OptionsFilter.AllowFilter = false;
            this.colChkCompany.Visible = true;
            this.colChkCompany.VisibleIndex = 1;
            this.colChkCompany.Width = 66;
            // 
            // colChkStaffCode
            // 
            this.colChkStaffCode.Caption = "Staff Name";
            this.colChkStaffCode.FieldName = "StaffRequested.StaffCode";
            this.colChkStaffCode.Name = "colChkStaffCode";
            this.colChkStaffCode.OptionsColumn.AllowEdit = false;
            this.colChkStaffCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkStaffCode.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkStaffCode.OptionsFilter.AllowFilter = false;
            this.colChkStaffCode.Visible = true;
            this.colChkStaffCode.VisibleIndex = 2;
            this.colChkStaffCode.Width = 57;
            // 
            // colChkCaseNo
            // 
            this.colChkCaseNo.Caption = "Case#";
            this.colChkCaseNo.ColumnEdit = this.chkCaseHyperLink;
            this.colChkCaseNo.FieldName = "Case.CaseNumber";
            this.colChkCaseNo.Name = "colChkCaseNo";
            this.colChkCaseNo.OptionsColumn.ReadOnly = true;
            this.colChkCaseNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkCaseNo.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkCaseNo.OptionsFilter.AllowFilter = false;
            this.colChkCaseNo.Visible = true;
            this.colChkCaseNo.VisibleIndex = 3;
            this.colChkCaseNo.Width = 56;
            // 
            // chkCaseHyperLink
            // 
            this.chkCaseHyperLink.AutoHeight = false;
            this.chkCaseHyperLink.Name = "chkCaseHyperLink";
            this.chkCaseHyperLink.Click += new System.EventHandler(this.CaseHyperLink_Click);
            // 
            // colChkReqDate
            // 
            this.colChkReqDate.Caption = "Req Date";
            this.colChkReqDate.FieldName = "RequestedDate";
            this.colChkReqDate.Name = "colChkReqDate";
            this.colChkReqDate.OptionsColumn.AllowEdit = false;
            this.colChkReqDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkReqDate.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkReqDate.OptionsFilter.AllowFilter = false;
            this.colChkReqDate.Visible = true;
            this.colChkReqDate.VisibleIndex = 4;
            this.colChkReqDate.Width = 62;
            // 
            // colChkValueCode
            // 
            this.colChkValueCode.Caption = "Value Code";
            this.colChkValueCode.FieldName = "ValueCode.Title";
            this.colChkValueCode.Name = "colChkValueCode";
            this.colChkValueCode.OptionsColumn.AllowEdit = false;
            this.colChkValueCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkValueCode.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkValueCode.OptionsFilter.AllowFilter = false;
            this.colChkValueCode.Visible = true;
            this.colChkValueCode.VisibleIndex = 5;
            this.colChkValueCode.Width = 56;
            // 
            // colChkCreditAcct
            // 
            this.colChkCreditAcct.Caption = "Credit Account";
            this.colChkCreditAcct.ColumnEdit = this.btnChkCreditAcct;
            this.colChkCreditAcct.FieldName = "CreditAccount.FullName";
            this.colChkCreditAcct.Name = "colChkCreditAcct";
            this.colChkCreditAcct.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkCreditAcct.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChkCreditAcct.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkCreditAcct.OptionsFilter.AllowFilter = false;
            this.colChkCreditAcct.Visible = true;
            this.colChkCreditAcct.VisibleIndex = 6;
            this.colChkCreditAcct.Width = 88;
            // 
            // btnChkCreditAcct
            // 
            this.btnChkCreditAcct.AutoHeight = false;
            this.btnChkCreditAcct.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnChkCreditAcct.Name = "btnChkCreditAcct";
            this.btnChkCreditAcct.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnChkCreditAcct_ButtonClick);
            // 
            // colChkPayee
            // 
            this.colChkPayee.Caption = "Payee";
            this.colChkPayee.FieldName = "Payee.FullName";
            this.colChkPayee.Name = "colChkPayee";
            this.colChkPayee.OptionsColumn.AllowEdit = false;
            this.colChkPayee.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkPayee.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkPayee.OptionsFilter.AllowFilter = false;
            this.colChkPayee.Visible = true;
            this.colChkPayee.VisibleIndex = 7;
            this.colChkPayee.Width = 88;
            // 
            // colChkDebitAcct
            // 
            this.colChkDebitAcct.Caption = "Debit Account";
            this.colChkDebitAcct.ColumnEdit = this.btnChkDebitAcct;
            this.colChkDebitAcct.FieldName = "DebitAccount.FullName";
            this.colChkDebitAcct.Name = "colChkDebitAcct";
            this.colChkDebitAcct.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkDebitAcct.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChkDebitAcct.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkDebitAcct.OptionsFilter.AllowFilter = false;
            this.colChkDebitAcct.Visible = true;
            this.colChkDebitAcct.VisibleIndex = 8;
            this.colChkDebitAcct.Width = 81;
            // 
            // btnChkDebitAcct
            // 
            this.btnChkDebitAcct.AutoHeight = false;
            this.btnChkDebitAcct.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnChkDebitAcct.Name = "btnChkDebitAcct";
            this.btnChkDebitAcct.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnChkDebitAcct_ButtonClick);
            // 
            // colChkParty
            // 
            this.colChkParty.Caption = "Party";
            this.colChkParty.FieldName = "Party.FullName";
            this.colChkParty.Name = "colChkParty";
            this.colChkParty.OptionsColumn.AllowEdit = false;
            this.colChkParty.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkParty.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkParty.OptionsFilter.AllowFilter = false;
            this.colChkParty.Visible = true;
            this.colChkParty.VisibleIndex = 9;
            this.colChkParty.Width = 88;
            // 
            // colChkAmount
            // 
            this.colChkAmount.Caption = "Amount";
            this.colChkAmount.DisplayFormat.FormatString = "C";
            this.colChkAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colChkAmount.FieldName = "Amount";
            this.colChkAmount.Name = "colChkAmount";
            this.colChkAmount.OptionsColumn.AllowEdit = false;
            this.colChkAmount.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkAmount.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkAmount.OptionsFilter.AllowFilter = false;
            this.colChkAmount.Visible = true;
            this.colChkAmount.VisibleIndex = 10;
            this.colChkAmount.Width = 74;
            // 
            // colChkMemo
            // 
            this.colChkMemo.Caption = "Memo";
            this.colChkMemo.FieldName = "Memo";
            this.colChkMemo.Name = "colChkMemo";
            this.colChkMemo.OptionsColumn.AllowEdit = false;
            this.colChkMemo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkMemo.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkMemo.OptionsFilter.AllowFilter = false;
            this.colChkMemo.Visible = true;
            this.colChkMemo.VisibleIndex = 11;
            this.colChkMemo.Width = 55;
            // 
            // colChkPostResponse
            // 
            this.colChkPostResponse.Caption = "Status";
            this.colChkPostResponse.FieldName = "Status";
            this.colChkPostResponse.Name = "colChkPostResponse";
            this.colChkPostResponse.OptionsColumn.AllowEdit = false;
            this.colChkPostResponse.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkPostResponse.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChkPostResponse.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkPostResponse.OptionsFilter.AllowFilter = false;
            this.colChkPostResponse.Visible = true;
            this.colChkPostResponse.VisibleIndex = 12;
            this.colChkPostResponse.Width = 65;
            // 
            // colChkDelete
            // 
            this.colChkDelete.ColumnEdit = this.btnChkDelete;
            this.colChkDelete.Name = "colChkDelete";
            this.colChkDelete.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colChkDelete.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colChkDelete.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChkDelete.OptionsColumn.AllowIncrementalSearch = false;
            this.colChkDelete.OptionsFilter.AllowFilter = false;
            this.colChkDelete.Visible = true;
            this.colChkDelete.VisibleIndex = 13;
            this.colChkDelete.Width = 77;
            // 
            // btnChkDelete
            // 
            this.btnChkDelete.AutoHeight = false;
            this.btnChkDelete.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnChkDelete.Name = "btnChkDelete";
            this.btnChkDelete.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnChkDelete.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnChkDelete_ButtonClick);
            // 
            // chkSelectItemCheckEdit
            // 
            this.chkSelectItemCheckEdit.AutoHeight = false;
            this.chkSelectItemCheckEdit.Name = "chkSelectItemCheckEdit";
            this.chkSelectItemCheckEdit.CheckedChanged += new System.EventHandler(this.Select_CheckedChanged);
            // 
            // lblCheckTotal
            // 
            this.lblCheckTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCheckTotal.AutoSize = true;
            this.lblCheckTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblCheckTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCheckTotal.Location = new System.Drawing.Point(11, 524);
            this.lblCheckTotal.Name = "lblCheckTotal";
            this.lblCheckTotal.Size = new System.Drawing.Size(90, 13);
            this.lblCheckTotal.TabIndex = 106;
            this.lblCheckTotal.Text = "Total Records : 0";
            // 
            // tabPageDeposits
            // 
            this.tabPageDeposits.Controls.Add(this.txtCompanyDeposit);
            this.tabPageDeposits.Controls.Add(this.labelCompanyDepositsTab);
            this.tabPageDeposits.Controls.Add(this.btnSearchDeposit);
            this.tabPageDeposits.Controls.Add(this.cmbSortOrderDeposit);
            this.tabPageDeposits.Controls.Add(this.cmbSortByDeposit);
            this.tabPageDeposits.Controls.Add(this.labelSortByDepositsTab);
            this.tabPageDeposits.Controls.Add(this.txtMemoDeposit);
            this.tabPageDeposits.Controls.Add(this.labelMemoDepositsTab);
            this.tabPageDeposits.Controls.Add(this.txtAmountDeposit);
            this.tabPageDeposits.Controls.Add(this.labelAmountDepositsTab);
            this.tabPageDeposits.Controls.Add(this.txtPayeeDeposit);
            this.tabPageDeposits.Controls.Add(this.labelPartyDepositsTab);
            this.tabPageDeposits.Controls.Add(this.txtPartyDeposit);
            this.tabPageDeposits.Controls.Add(this.labelPayorDepositsTab);
            this.tabPageDeposits.Controls.Add(this.cmbValueCodeDeposit);
            this.tabPageDeposits.Controls.Add(this.labelValueCodeDepositsTab);
            this.tabPageDeposits.Controls.Add(this.txtCaseNoDeposit);
            this.tabPageDeposits.Controls.Add(this.labelCaseNoDepositsTab);
            this.tabPageDeposits.Controls.Add(this.cmbStaffNameDeposit);
            this.tabPageDeposits.Controls.Add(this.labelStaffNameDepositsTab);
            this.tabPageDeposits.Controls.Add(this.labelDepositsTabSelectedTotalAmount);
            this.tabPageDeposits.Controls.Add(this.grdDepositsTab);
            this.tabPageDeposits.Controls.Add(this.labelDepositsTotal);
            this.tabPageDeposits.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeposits.Name = "tabPageDeposits";
            this.tabPageDeposits.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeposits.Size = new System.Drawing.Size(1085, 544);
            this.tabPageDeposits.TabIndex = 1;
            this.tabPageDeposits.Text = "Deposits";
            this.tabPageDeposits.UseVisualStyleBackColor = true;
            // 
            // txtCompanyDeposit
            // 
            this.txtCompanyDeposit.Location = new System.Drawing.Point(79, 11);
            this.txtCompanyDeposit.Name = "txtCompanyDeposit";
            this.txtCompanyDeposit.Size = new System.Drawing.Size(129, 22);
            this.txtCompanyDeposit.TabIndex = 0;
            this.txtCompanyDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelCompanyDepositsTab
            // 
            this.labelCompanyDepositsTab.AutoSize = true;
            this.labelCompanyDepositsTab.Location = new System.Drawing.Point(18, 15);
            this.labelCompanyDepositsTab.Name = "labelCompanyDepositsTab";
            this.labelCompanyDepositsTab.Size = new System.Drawing.Size(55, 13);
            this.labelCompanyDepositsTab.TabIndex = 145;
            this.labelCompanyDepositsTab.Text = "Company";
            // 
            // btnSearchDeposit
            // 
            this.btnSearchDeposit.Location = new System.Drawing.Point(921, 10);
            this.btnSearchDeposit.Name = "btnSearchDeposit";
            this.btnSearchDeposit.Size = new System.Drawing.Size(75, 24);
            this.btnSearchDeposit.TabIndex = 10;
            this.btnSearchDeposit.Text = "&Search";
            this.btnSearchDeposit.UseVisualStyleBackColor = true;
            this.btnSearchDeposit.Click += new System.EventHandler(this.Search_Click);
            // 
            // cmbSortOrderDeposit
            // 
            this.cmbSortOrderDeposit.FormattingEnabled = true;
            this.cmbSortOrderDeposit.Items.AddRange(new object[] {
            "ASC",
            "DESC"});
            this.cmbSortOrderDeposit.Location = new System.Drawing.Point(812, 40);
            this.cmbSortOrderDeposit.Name = "cmbSortOrderDeposit";
            this.cmbSortOrderDeposit.Size = new System.Drawing.Size(70, 21);
            this.cmbSortOrderDeposit.TabIndex = 9;
            this.cmbSortOrderDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // cmbSortByDeposit
            // 
            this.cmbSortByDeposit.FormattingEnabled = true;
            this.cmbSortByDeposit.Items.AddRange(new object[] {
            "CompanyId",
            "StaffName",
            "CaseNumber",
            "AltCase1",
            "AltCase2",
            "ValueCode",
            "Payor",
            "Party",
            "Amount",
            "Memo",
            "RequestedDate"});
            this.cmbSortByDeposit.Location = new System.Drawing.Point(812, 12);
            this.cmbSortByDeposit.Name = "cmbSortByDeposit";
            this.cmbSortByDeposit.Size = new System.Drawing.Size(103, 21);
            this.cmbSortByDeposit.TabIndex = 8;
            this.cmbSortByDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelSortByDepositsTab
            // 
            this.labelSortByDepositsTab.AutoSize = true;
            this.labelSortByDepositsTab.Location = new System.Drawing.Point(762, 15);
            this.labelSortByDepositsTab.Name = "labelSortByDepositsTab";
            this.labelSortByDepositsTab.Size = new System.Drawing.Size(43, 13);
            this.labelSortByDepositsTab.TabIndex = 143;
            this.labelSortByDepositsTab.Text = "Sort by";
            // 
            // txtMemoDeposit
            // 
            this.txtMemoDeposit.Location = new System.Drawing.Point(627, 39);
            this.txtMemoDeposit.Name = "txtMemoDeposit";
            this.txtMemoDeposit.Size = new System.Drawing.Size(129, 22);
            this.txtMemoDeposit.TabIndex = 7;
            this.txtMemoDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelMemoDepositsTab
            // 
            this.labelMemoDepositsTab.AutoSize = true;
            this.labelMemoDepositsTab.Location = new System.Drawing.Point(582, 42);
            this.labelMemoDepositsTab.Name = "labelMemoDepositsTab";
            this.labelMemoDepositsTab.Size = new System.Drawing.Size(39, 13);
            this.labelMemoDepositsTab.TabIndex = 142;
            this.labelMemoDepositsTab.Text = "Memo";
            // 
            // txtAmountDeposit
            // 
            this.txtAmountDeposit.Location = new System.Drawing.Point(627, 11);
            this.txtAmountDeposit.Name = "txtAmountDeposit";
            this.txtAmountDeposit.Size = new System.Drawing.Size(129, 22);
            this.txtAmountDeposit.TabIndex = 6;
            this.txtAmountDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelAmountDepositsTab
            // 
            this.labelAmountDepositsTab.AutoSize = true;
            this.labelAmountDepositsTab.Location = new System.Drawing.Point(573, 15);
            this.labelAmountDepositsTab.Name = "labelAmountDepositsTab";
            this.labelAmountDepositsTab.Size = new System.Drawing.Size(48, 13);
            this.labelAmountDepositsTab.TabIndex = 141;
            this.labelAmountDepositsTab.Text = "Amount";
            // 
            // txtPayeeDeposit
            // 
            this.txtPayeeDeposit.Location = new System.Drawing.Point(437, 11);
            this.txtPayeeDeposit.Name = "txtPayeeDeposit";
            this.txtPayeeDeposit.Size = new System.Drawing.Size(129, 22);
            this.txtPayeeDeposit.TabIndex = 4;
            this.txtPayeeDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelPartyDepositsTab
            // 
            this.labelPartyDepositsTab.AutoSize = true;
            this.labelPartyDepositsTab.Location = new System.Drawing.Point(399, 42);
            this.labelPartyDepositsTab.Name = "labelPartyDepositsTab";
            this.labelPartyDepositsTab.Size = new System.Drawing.Size(32, 13);
            this.labelPartyDepositsTab.TabIndex = 140;
            this.labelPartyDepositsTab.Text = "Party";
            // 
            // txtPartyDeposit
            // 
            this.txtPartyDeposit.Location = new System.Drawing.Point(437, 39);
            this.txtPartyDeposit.Name = "txtPartyDeposit";
            this.txtPartyDeposit.Size = new System.Drawing.Size(129, 22);
            this.txtPartyDeposit.TabIndex = 5;
            this.txtPartyDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelPayorDepositsTab
            // 
            this.labelPayorDepositsTab.AutoSize = true;
            this.labelPayorDepositsTab.Location = new System.Drawing.Point(395, 15);
            this.labelPayorDepositsTab.Name = "labelPayorDepositsTab";
            this.labelPayorDepositsTab.Size = new System.Drawing.Size(35, 13);
            this.labelPayorDepositsTab.TabIndex = 139;
            this.labelPayorDepositsTab.Text = "Payor";
            // 
            // cmbValueCodeDeposit
            // 
            this.cmbValueCodeDeposit.Location = new System.Drawing.Point(283, 39);
            this.cmbValueCodeDeposit.Name = "cmbValueCodeDeposit";
            this.cmbValueCodeDeposit.Size = new System.Drawing.Size(107, 21);
            this.cmbValueCodeDeposit.TabIndex = 3;
            this.cmbValueCodeDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelValueCodeDepositsTab
            // 
            this.labelValueCodeDepositsTab.AutoSize = true;
            this.labelValueCodeDepositsTab.Location = new System.Drawing.Point(214, 42);
            this.labelValueCodeDepositsTab.Name = "labelValueCodeDepositsTab";
            this.labelValueCodeDepositsTab.Size = new System.Drawing.Size(63, 13);
            this.labelValueCodeDepositsTab.TabIndex = 138;
            this.labelValueCodeDepositsTab.Text = "Value code";
            // 
            // txtCaseNoDeposit
            // 
            this.txtCaseNoDeposit.Location = new System.Drawing.Point(283, 11);
            this.txtCaseNoDeposit.Name = "txtCaseNoDeposit";
            this.txtCaseNoDeposit.Size = new System.Drawing.Size(107, 22);
            this.txtCaseNoDeposit.TabIndex = 2;
            this.txtCaseNoDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelCaseNoDepositsTab
            // 
            this.labelCaseNoDepositsTab.AutoSize = true;
            this.labelCaseNoDepositsTab.Location = new System.Drawing.Point(236, 15);
            this.labelCaseNoDepositsTab.Name = "labelCaseNoDepositsTab";
            this.labelCaseNoDepositsTab.Size = new System.Drawing.Size(41, 13);
            this.labelCaseNoDepositsTab.TabIndex = 137;
            this.labelCaseNoDepositsTab.Text = "Case #";
            // 
            // cmbStaffNameDeposit
            // 
            this.cmbStaffNameDeposit.Location = new System.Drawing.Point(79, 39);
            this.cmbStaffNameDeposit.Name = "cmbStaffNameDeposit";
            this.cmbStaffNameDeposit.Size = new System.Drawing.Size(129, 21);
            this.cmbStaffNameDeposit.TabIndex = 1;
            this.cmbStaffNameDeposit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelStaffNameDepositsTab
            // 
            this.labelStaffNameDepositsTab.AutoSize = true;
            this.labelStaffNameDepositsTab.Location = new System.Drawing.Point(11, 42);
            this.labelStaffNameDepositsTab.Name = "labelStaffNameDepositsTab";
            this.labelStaffNameDepositsTab.Size = new System.Drawing.Size(62, 13);
            this.labelStaffNameDepositsTab.TabIndex = 136;
            this.labelStaffNameDepositsTab.Text = "Staff name";
            // 
            // labelDepositsTabSelectedTotalAmount
            // 
            this.labelDepositsTabSelectedTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDepositsTabSelectedTotalAmount.AutoSize = true;
            this.labelDepositsTabSelectedTotalAmount.BackColor = System.Drawing.Color.Transparent;
            this.labelDepositsTabSelectedTotalAmount.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelDepositsTabSelectedTotalAmount.Location = new System.Drawing.Point(825, 524);
            this.labelDepositsTabSelectedTotalAmount.Name = "labelDepositsTabSelectedTotalAmount";
            this.labelDepositsTabSelectedTotalAmount.Size = new System.Drawing.Size(90, 13);
            this.labelDepositsTabSelectedTotalAmount.TabIndex = 112;
            this.labelDepositsTabSelectedTotalAmount.Text = "Total Amount : 0";
            // 
            // grdDepositsTab
            // 
            this.grdDepositsTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDepositsTab.Location = new System.Drawing.Point(8, 72);
            this.grdDepositsTab.MainView = this.gridViewDepositsTab;
            this.grdDepositsTab.Name = "grdDepositsTab";
            this.grdDepositsTab.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnDepositCreditAcct,
            this.btnDepositDebitAcct,
            this.depositsTabSelectItemCheckEdit,
            this.DepositsTabCaseHyperLink});
            this.grdDepositsTab.Size = new System.Drawing.Size(1069, 448);
            this.grdDepositsTab.TabIndex = 13;
            this.grdDepositsTab.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDepositsTab});
            // 
            // gridViewDepositsTab
            // 
            this.gridViewDepositsTab.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridCompanyColumnDepositsTab,
            this.gridStaffNameColumnDepositsTab,
            this.gridCaseNumberColumnDepositsTab,
            this.gridColumnRequestDateDepositsTab,
            this.gridValueCodeColumnDepositsTab,
            this.gridDebitAccountColumnDepositsTab,
            this.gridPayorColumnDepositsTab,
            this.gridPartyColumnDepositsTab,
            this.gridCreditAccountColumnDepositsTab,
            this.gridCheckNoColumnDepositsTab,
            this.gridAmountColumnDepositsTab,
            this.gridColumnMemoDepositsTab,
            this.gridColumnStatusDepositsTab});
            this.gridViewDepositsTab.GridControl = this.grdDepositsTab;
            this.gridViewDepositsTab.Name = "gridViewDepositsTab";
            this.gridViewDepositsTab.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            this.gridViewDepositsTab.OptionsSelection.CheckBoxSelectorField = "IsSelected";
            this.gridViewDepositsTab.OptionsSelection.MultiSelect = true;
            this.gridViewDepositsTab.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewDepositsTab.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewDepositsTab.OptionsView.ShowGroupPanel = false;
            this.gridViewDepositsTab.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.Select_CheckedChanged);
            this.gridViewDepositsTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridViewDepositsTab_MouseDown);
            // 
            // gridCompanyColumnDepositsTab
            // 
            this.gridCompanyColumnDepositsTab.Caption = "Company";
            this.gridCompanyColumnDepositsTab.FieldName = "CompanyName";
            this.gridCompanyColumnDepositsTab.Name = "gridCompanyColumnDepositsTab";
            this.gridCompanyColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridCompanyColumnDepositsTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridCompanyColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCompanyColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridCompanyColumnDepositsTab.Visible = true;
            this.gridCompanyColumnDepositsTab.VisibleIndex = 1;
            this.gridCompanyColumnDepositsTab.Width = 86;
            // 
            // gridStaffNameColumnDepositsTab
            // 
            this.gridStaffNameColumnDepositsTab.Caption = "Staff Name";
            this.gridStaffNameColumnDepositsTab.FieldName = "StaffRequested.StaffCode";
            this.gridStaffNameColumnDepositsTab.Name = "gridStaffNameColumnDepositsTab";
            this.gridStaffNameColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridStaffNameColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridStaffNameColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridStaffNameColumnDepositsTab.Visible = true;
            this.gridStaffNameColumnDepositsTab.VisibleIndex = 2;
            // 
            // gridCaseNumberColumnDepositsTab
            // 
            this.gridCaseNumberColumnDepositsTab.Caption = "Case#";
            this.gridCaseNumberColumnDepositsTab.ColumnEdit = this.DepositsTabCaseHyperLink;
            this.gridCaseNumberColumnDepositsTab.FieldName = "Case.CaseNumber";
            this.gridCaseNumberColumnDepositsTab.Name = "gridCaseNumberColumnDepositsTab";
            this.gridCaseNumberColumnDepositsTab.OptionsColumn.ReadOnly = true;
            this.gridCaseNumberColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCaseNumberColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridCaseNumberColumnDepositsTab.Visible = true;
            this.gridCaseNumberColumnDepositsTab.VisibleIndex = 3;
            this.gridCaseNumberColumnDepositsTab.Width = 74;
            // 
            // DepositsTabCaseHyperLink
            // 
            this.DepositsTabCaseHyperLink.AutoHeight = false;
            this.DepositsTabCaseHyperLink.Name = "DepositsTabCaseHyperLink";
            this.DepositsTabCaseHyperLink.Click += new System.EventHandler(this.CaseHyperLink_Click);
            // 
            // gridColumnRequestDateDepositsTab
            // 
            this.gridColumnRequestDateDepositsTab.Caption = "Req Date";
            this.gridColumnRequestDateDepositsTab.FieldName = "RequestedDate";
            this.gridColumnRequestDateDepositsTab.Name = "gridColumnRequestDateDepositsTab";
            this.gridColumnRequestDateDepositsTab.Visible = true;
            this.gridColumnRequestDateDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnRequestDateDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridColumnRequestDateDepositsTab.VisibleIndex = 4;
            // 
            // gridValueCodeColumnDepositsTab
            // 
            this.gridValueCodeColumnDepositsTab.Caption = "Value Code";
            this.gridValueCodeColumnDepositsTab.FieldName = "ValueCode.Title";
            this.gridValueCodeColumnDepositsTab.Name = "gridValueCodeColumnDepositsTab";
            this.gridValueCodeColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridValueCodeColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridValueCodeColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridValueCodeColumnDepositsTab.Visible = true;
            this.gridValueCodeColumnDepositsTab.VisibleIndex = 5;
            this.gridValueCodeColumnDepositsTab.Width = 74;
            // 
            // gridDebitAccountColumnDepositsTab
            // 
            this.gridDebitAccountColumnDepositsTab.Caption = "Debit Account";
            this.gridDebitAccountColumnDepositsTab.ColumnEdit = this.btnDepositDebitAcct;
            this.gridDebitAccountColumnDepositsTab.FieldName = "DebitAccount.FullName";
            this.gridDebitAccountColumnDepositsTab.Name = "gridDebitAccountColumnDepositsTab";
            this.gridDebitAccountColumnDepositsTab.Visible = true;
            this.gridDebitAccountColumnDepositsTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridDebitAccountColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridDebitAccountColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridDebitAccountColumnDepositsTab.VisibleIndex = 6;
            this.gridDebitAccountColumnDepositsTab.Width = 106;
            // 
            // btnDepositDebitAcct
            // 
            this.btnDepositDebitAcct.AutoHeight = false;
            this.btnDepositDebitAcct.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnDepositDebitAcct.Name = "btnDepositDebitAcct";
            this.btnDepositDebitAcct.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDepositsTabDebitAcct_ButtonClick);
            // 
            // gridPayorColumnDepositsTab
            // 
            this.gridPayorColumnDepositsTab.Caption = "Payor";
            this.gridPayorColumnDepositsTab.FieldName = "Payor.FullName";
            this.gridPayorColumnDepositsTab.Name = "gridPayorColumnDepositsTab";
            this.gridPayorColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridPayorColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridPayorColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridPayorColumnDepositsTab.Visible = true;
            this.gridPayorColumnDepositsTab.VisibleIndex = 7;
            this.gridPayorColumnDepositsTab.Width = 115;
            // 
            // gridPartyColumnDepositsTab
            // 
            this.gridPartyColumnDepositsTab.Caption = "Party";
            this.gridPartyColumnDepositsTab.FieldName = "Party.FullName";
            this.gridPartyColumnDepositsTab.Name = "gridPartyColumnDepositsTab";
            this.gridPartyColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridPartyColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridPartyColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridPartyColumnDepositsTab.Visible = true;
            this.gridPartyColumnDepositsTab.VisibleIndex = 8;
            this.gridPartyColumnDepositsTab.Width = 115;
            // 
            // gridCreditAccountColumnDepositsTab
            // 
            this.gridCreditAccountColumnDepositsTab.Caption = "Credit Account";
            this.gridCreditAccountColumnDepositsTab.ColumnEdit = this.btnDepositCreditAcct;
            this.gridCreditAccountColumnDepositsTab.FieldName = "CreditAccount.FullName";
            this.gridCreditAccountColumnDepositsTab.Name = "gridCreditAccountColumnDepositsTab";
            this.gridCreditAccountColumnDepositsTab.Visible = true;
            this.gridCreditAccountColumnDepositsTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridCreditAccountColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCreditAccountColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridCreditAccountColumnDepositsTab.VisibleIndex = 9;
            this.gridCreditAccountColumnDepositsTab.Width = 115;
            // 
            // btnDepositCreditAcct
            // 
            this.btnDepositCreditAcct.AutoHeight = false;
            this.btnDepositCreditAcct.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnDepositCreditAcct.Name = "btnDepositCreditAcct";
            this.btnDepositCreditAcct.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDepositsTabCreditAcct_ButtonClick);
            // 
            // gridCheckNoColumnDepositsTab
            // 
            this.gridCheckNoColumnDepositsTab.Caption = "Check#";
            this.gridCheckNoColumnDepositsTab.FieldName = "CheckNo";
            this.gridCheckNoColumnDepositsTab.Name = "gridCheckNoColumnDepositsTab";
            this.gridCheckNoColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridCheckNoColumnDepositsTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridCheckNoColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCheckNoColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridCheckNoColumnDepositsTab.Visible = true;
            this.gridCheckNoColumnDepositsTab.VisibleIndex = 10;
            // 
            // gridAmountColumnDepositsTab
            // 
            this.gridAmountColumnDepositsTab.Caption = "Amount";
            this.gridAmountColumnDepositsTab.DisplayFormat.FormatString = "C";
            this.gridAmountColumnDepositsTab.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridAmountColumnDepositsTab.FieldName = "Amount";
            this.gridAmountColumnDepositsTab.Name = "gridAmountColumnDepositsTab";
            this.gridAmountColumnDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridAmountColumnDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridAmountColumnDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridAmountColumnDepositsTab.Visible = true;
            this.gridAmountColumnDepositsTab.VisibleIndex = 11;
            this.gridAmountColumnDepositsTab.Width = 70;
            // 
            // gridColumnMemoDepositsTab
            // 
            this.gridColumnMemoDepositsTab.Caption = "Memo";
            this.gridColumnMemoDepositsTab.FieldName = "Memo";
            this.gridColumnMemoDepositsTab.Name = "gridColumnMemoDepositsTab";
            this.gridColumnMemoDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridColumnMemoDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnMemoDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridColumnMemoDepositsTab.Visible = true;
            this.gridColumnMemoDepositsTab.VisibleIndex = 12;
            this.gridColumnMemoDepositsTab.Width = 86;
            // 
            // gridColumnStatusDepositsTab
            // 
            this.gridColumnStatusDepositsTab.Caption = "Status";
            this.gridColumnStatusDepositsTab.FieldName = "Status";
            this.gridColumnStatusDepositsTab.Name = "gridColumnStatusDepositsTab";
            this.gridColumnStatusDepositsTab.OptionsColumn.AllowEdit = false;
            this.gridColumnStatusDepositsTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnStatusDepositsTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnStatusDepositsTab.OptionsFilter.AllowFilter = false;
            this.gridColumnStatusDepositsTab.Visible = true;
            this.gridColumnStatusDepositsTab.VisibleIndex = 13;
            this.gridColumnStatusDepositsTab.Width = 90;
            // 
            // depositsTabSelectItemCheckEdit
            // 
            this.depositsTabSelectItemCheckEdit.AutoHeight = false;
            this.depositsTabSelectItemCheckEdit.Name = "depositsTabSelectItemCheckEdit";
            this.depositsTabSelectItemCheckEdit.CheckedChanged += new System.EventHandler(this.Select_CheckedChanged);
            // 
            // labelDepositsTotal
            // 
            this.labelDepositsTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDepositsTotal.AutoSize = true;
            this.labelDepositsTotal.Location = new System.Drawing.Point(11, 524);
            this.labelDepositsTotal.Name = "labelDepositsTotal";
            this.labelDepositsTotal.Size = new System.Drawing.Size(90, 13);
            this.labelDepositsTotal.TabIndex = 105;
            this.labelDepositsTotal.Text = "Total Records : 0";
            // 
            // tabPageCaseExpenses
            // 
            this.tabPageCaseExpenses.Controls.Add(this.dateTimeTxnDateCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.cmbSortOrderCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.cmbSortByCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtCheckNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtMemoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtReferenceNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtAmountCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtPartyCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtCaseNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.btnSearchCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelTxnDateCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelCheckNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelMemoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelReferenceNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelSortByCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelAmountCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelPartyCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelCaseNoCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.txtProviderCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.labelProviderCaseExpensesTab);
            this.tabPageCaseExpenses.Controls.Add(this.grdCaseExpenseTab);
            this.tabPageCaseExpenses.Location = new System.Drawing.Point(4, 22);
            this.tabPageCaseExpenses.Name = "tabPageCaseExpenses";
            this.tabPageCaseExpenses.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCaseExpenses.Size = new System.Drawing.Size(1085, 544);
            this.tabPageCaseExpenses.TabIndex = 3;
            this.tabPageCaseExpenses.Text = "Case Expenses";
            this.tabPageCaseExpenses.UseVisualStyleBackColor = true;
            // 
            // dateTimeTxnDateCaseExpensesTab
            // 
            this.dateTimeTxnDateCaseExpensesTab.CustomFormat = " ";
            this.dateTimeTxnDateCaseExpensesTab.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeTxnDateCaseExpensesTab.Location = new System.Drawing.Point(663, 42);
            this.dateTimeTxnDateCaseExpensesTab.Name = "dateTimeTxnDateCaseExpensesTab";
            this.dateTimeTxnDateCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.dateTimeTxnDateCaseExpensesTab.TabIndex = 20;
            // 
            // cmbSortOrderCaseExpensesTab
            // 
            this.cmbSortOrderCaseExpensesTab.FormattingEnabled = true;
            this.cmbSortOrderCaseExpensesTab.Items.AddRange(new object[] {
            "ASC",
            "DESC"});
            this.cmbSortOrderCaseExpensesTab.Location = new System.Drawing.Point(860, 45);
            this.cmbSortOrderCaseExpensesTab.Name = "cmbSortOrderCaseExpensesTab";
            this.cmbSortOrderCaseExpensesTab.Size = new System.Drawing.Size(78, 21);
            this.cmbSortOrderCaseExpensesTab.TabIndex = 19;
            // 
            // cmbSortByCaseExpensesTab
            // 
            this.cmbSortByCaseExpensesTab.FormattingEnabled = true;
            this.cmbSortByCaseExpensesTab.Items.AddRange(new object[] {
            "Date",
            "Provider",
            "Ref No"});
            this.cmbSortByCaseExpensesTab.Location = new System.Drawing.Point(860, 15);
            this.cmbSortByCaseExpensesTab.Name = "cmbSortByCaseExpensesTab";
            this.cmbSortByCaseExpensesTab.Size = new System.Drawing.Size(111, 21);
            this.cmbSortByCaseExpensesTab.TabIndex = 18;
            // 
            // txtCheckNoCaseExpensesTab
            // 
            this.txtCheckNoCaseExpensesTab.Location = new System.Drawing.Point(466, 42);
            this.txtCheckNoCaseExpensesTab.Name = "txtCheckNoCaseExpensesTab";
            this.txtCheckNoCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtCheckNoCaseExpensesTab.TabIndex = 17;
            this.txtCheckNoCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtMemoCaseExpensesTab
            // 
            this.txtMemoCaseExpensesTab.Location = new System.Drawing.Point(269, 42);
            this.txtMemoCaseExpensesTab.Name = "txtMemoCaseExpensesTab";
            this.txtMemoCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtMemoCaseExpensesTab.TabIndex = 16;
            this.txtMemoCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtReferenceNoCaseExpensesTab
            // 
            this.txtReferenceNoCaseExpensesTab.Location = new System.Drawing.Point(77, 42);
            this.txtReferenceNoCaseExpensesTab.Name = "txtReferenceNoCaseExpensesTab";
            this.txtReferenceNoCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtReferenceNoCaseExpensesTab.TabIndex = 15;
            this.txtReferenceNoCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtAmountCaseExpensesTab
            // 
            this.txtAmountCaseExpensesTab.Location = new System.Drawing.Point(663, 14);
            this.txtAmountCaseExpensesTab.Name = "txtAmountCaseExpensesTab";
            this.txtAmountCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtAmountCaseExpensesTab.TabIndex = 14;
            this.txtAmountCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtPartyCaseExpensesTab
            // 
            this.txtPartyCaseExpensesTab.Location = new System.Drawing.Point(466, 14);
            this.txtPartyCaseExpensesTab.Name = "txtPartyCaseExpensesTab";
            this.txtPartyCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtPartyCaseExpensesTab.TabIndex = 13;
            this.txtPartyCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtCaseNoCaseExpensesTab
            // 
            this.txtCaseNoCaseExpensesTab.Location = new System.Drawing.Point(270, 13);
            this.txtCaseNoCaseExpensesTab.Name = "txtCaseNoCaseExpensesTab";
            this.txtCaseNoCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtCaseNoCaseExpensesTab.TabIndex = 12;
            this.txtCaseNoCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // btnSearchCaseExpensesTab
            // 
            this.btnSearchCaseExpensesTab.Location = new System.Drawing.Point(987, 15);
            this.btnSearchCaseExpensesTab.Name = "btnSearchCaseExpensesTab";
            this.btnSearchCaseExpensesTab.Size = new System.Drawing.Size(90, 22);
            this.btnSearchCaseExpensesTab.TabIndex = 11;
            this.btnSearchCaseExpensesTab.Text = "Search";
            this.btnSearchCaseExpensesTab.UseVisualStyleBackColor = true;
            this.btnSearchCaseExpensesTab.Click += new System.EventHandler(this.btnCaseExpensesTabSearch_Click);
            // 
            // labelTxnDateCaseExpensesTab
            // 
            this.labelTxnDateCaseExpensesTab.AutoSize = true;
            this.labelTxnDateCaseExpensesTab.Location = new System.Drawing.Point(610, 47);
            this.labelTxnDateCaseExpensesTab.Name = "labelTxnDateCaseExpensesTab";
            this.labelTxnDateCaseExpensesTab.Size = new System.Drawing.Size(50, 13);
            this.labelTxnDateCaseExpensesTab.TabIndex = 9;
            this.labelTxnDateCaseExpensesTab.Text = "Date";
            // 
            // labelCheckNoCaseExpensesTab
            // 
            this.labelCheckNoCaseExpensesTab.AutoSize = true;
            this.labelCheckNoCaseExpensesTab.Location = new System.Drawing.Point(416, 47);
            this.labelCheckNoCaseExpensesTab.Name = "labelCheckNoCaseExpensesTab";
            this.labelCheckNoCaseExpensesTab.Size = new System.Drawing.Size(48, 13);
            this.labelCheckNoCaseExpensesTab.TabIndex = 8;
            this.labelCheckNoCaseExpensesTab.Text = "Check #";
            // 
            // labelMemoCaseExpensesTab
            // 
            this.labelMemoCaseExpensesTab.AutoSize = true;
            this.labelMemoCaseExpensesTab.Location = new System.Drawing.Point(228, 46);
            this.labelMemoCaseExpensesTab.Name = "labelMemoCaseExpensesTab";
            this.labelMemoCaseExpensesTab.Size = new System.Drawing.Size(39, 13);
            this.labelMemoCaseExpensesTab.TabIndex = 7;
            this.labelMemoCaseExpensesTab.Text = "Memo";
            // 
            // labelReferenceNoCaseExpensesTab
            // 
            this.labelReferenceNoCaseExpensesTab.AutoSize = true;
            this.labelReferenceNoCaseExpensesTab.Location = new System.Drawing.Point(6, 47);
            this.labelReferenceNoCaseExpensesTab.Name = "labelReferenceNoCaseExpensesTab";
            this.labelReferenceNoCaseExpensesTab.Size = new System.Drawing.Size(68, 13);
            this.labelReferenceNoCaseExpensesTab.TabIndex = 6;
            this.labelReferenceNoCaseExpensesTab.Text = "Reference #";
            // 
            // labelSortByCaseExpensesTab
            // 
            this.labelSortByCaseExpensesTab.AutoSize = true;
            this.labelSortByCaseExpensesTab.Location = new System.Drawing.Point(811, 17);
            this.labelSortByCaseExpensesTab.Name = "labelSortByCaseExpensesTab";
            this.labelSortByCaseExpensesTab.Size = new System.Drawing.Size(43, 13);
            this.labelSortByCaseExpensesTab.TabIndex = 5;
            this.labelSortByCaseExpensesTab.Text = "Sort By";
            // 
            // labelAmountCaseExpensesTab
            // 
            this.labelAmountCaseExpensesTab.AutoSize = true;
            this.labelAmountCaseExpensesTab.Location = new System.Drawing.Point(612, 17);
            this.labelAmountCaseExpensesTab.Name = "labelAmountCaseExpensesTab";
            this.labelAmountCaseExpensesTab.Size = new System.Drawing.Size(48, 13);
            this.labelAmountCaseExpensesTab.TabIndex = 4;
            this.labelAmountCaseExpensesTab.Text = "Amount";
            // 
            // labelPartyCaseExpensesTab
            // 
            this.labelPartyCaseExpensesTab.AutoSize = true;
            this.labelPartyCaseExpensesTab.Location = new System.Drawing.Point(430, 19);
            this.labelPartyCaseExpensesTab.Name = "labelPartyCaseExpensesTab";
            this.labelPartyCaseExpensesTab.Size = new System.Drawing.Size(32, 13);
            this.labelPartyCaseExpensesTab.TabIndex = 3;
            this.labelPartyCaseExpensesTab.Text = "Party";
            // 
            // labelCaseNoCaseExpensesTab
            // 
            this.labelCaseNoCaseExpensesTab.AutoSize = true;
            this.labelCaseNoCaseExpensesTab.Location = new System.Drawing.Point(227, 18);
            this.labelCaseNoCaseExpensesTab.Name = "labelCaseNoCaseExpensesTab";
            this.labelCaseNoCaseExpensesTab.Size = new System.Drawing.Size(41, 13);
            this.labelCaseNoCaseExpensesTab.TabIndex = 2;
            this.labelCaseNoCaseExpensesTab.Text = "Case #";
            // 
            // txtProviderCaseExpensesTab
            // 
            this.txtProviderCaseExpensesTab.Location = new System.Drawing.Point(77, 13);
            this.txtProviderCaseExpensesTab.Name = "txtProviderCaseExpensesTab";
            this.txtProviderCaseExpensesTab.Size = new System.Drawing.Size(142, 22);
            this.txtProviderCaseExpensesTab.TabIndex = 1;
            this.txtProviderCaseExpensesTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelProviderCaseExpensesTab
            // 
            this.labelProviderCaseExpensesTab.AutoSize = true;
            this.labelProviderCaseExpensesTab.Location = new System.Drawing.Point(22, 18);
            this.labelProviderCaseExpensesTab.Name = "labelProviderCaseExpensesTab";
            this.labelProviderCaseExpensesTab.Size = new System.Drawing.Size(49, 13);
            this.labelProviderCaseExpensesTab.TabIndex = 0;
            this.labelProviderCaseExpensesTab.Text = "Provider";
            // 
            // grdCaseExpenseTab
            // 
            this.grdCaseExpenseTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCaseExpenseTab.Location = new System.Drawing.Point(8, 72);
            this.grdCaseExpenseTab.MainView = this.gridViewCaseExpenseTab;
            this.grdCaseExpenseTab.Name = "grdCaseExpenseTab";
            this.grdCaseExpenseTab.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.CaseExpenseTabCaseHyperLink,
            this.cmbValueCodeCaseExpenseGrid,
            this.btnPostToValravikCaseExpenseTab});
            this.grdCaseExpenseTab.Size = new System.Drawing.Size(1069, 448);
            this.grdCaseExpenseTab.TabIndex = 13;
            this.grdCaseExpenseTab.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCaseExpenseTab});
            // 
            // gridViewCaseExpenseTab
            // 
            this.gridViewCaseExpenseTab.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridCaseNumberColumnCaseExpenseTab,
            this.gridColumnTxnDateCaseExpenseTab,
            this.gridValueCodeColumnCaseExpenseTab,
            this.gridProviderColumnCaseExpenseTab,
            this.gridPartyColumnCaseExpenseTab,
            this.gridAmountColumnCaseExpenseTab,
            this.gridColumnMemoCaseExpenseTab,
            this.gridCheckNoColumnCaseExpenseTab,
            this.gridReferenceColumnCaseExpenseTab,
            this.gridColumnPostToValravikCaseExpenseTab});
            this.gridViewCaseExpenseTab.GridControl = this.grdCaseExpenseTab;
            this.gridViewCaseExpenseTab.Name = "gridViewCaseExpenseTab";
            this.gridViewCaseExpenseTab.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCaseExpenseTab.OptionsView.ShowGroupPanel = false;
            this.gridViewCaseExpenseTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridViewCaseExpenseTab_MouseDown);
            // 
            // gridCaseNumberColumnCaseExpenseTab
            // 
            this.gridCaseNumberColumnCaseExpenseTab.Caption = "Case #";
            this.gridCaseNumberColumnCaseExpenseTab.ColumnEdit = this.CaseExpenseTabCaseHyperLink;
            this.gridCaseNumberColumnCaseExpenseTab.FieldName = "Case.CaseNumber";
            this.gridCaseNumberColumnCaseExpenseTab.Name = "gridCaseNumberColumnCaseExpenseTab";
            this.gridCaseNumberColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridCaseNumberColumnCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridCaseNumberColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCaseNumberColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridCaseNumberColumnCaseExpenseTab.Visible = true;
            this.gridCaseNumberColumnCaseExpenseTab.VisibleIndex = 0;
            this.gridCaseNumberColumnCaseExpenseTab.Width = 86;
            // 
            // CaseExpenseTabCaseHyperLink
            // 
            this.CaseExpenseTabCaseHyperLink.AutoHeight = false;
            this.CaseExpenseTabCaseHyperLink.Name = "CaseExpenseTabCaseHyperLink";
            this.CaseExpenseTabCaseHyperLink.Click += new System.EventHandler(this.CaseHyperLink_Click);
            // 
            // gridColumnTxnDateCaseExpenseTab
            // 
            this.gridColumnTxnDateCaseExpenseTab.Caption = "Date";
            this.gridColumnTxnDateCaseExpenseTab.FieldName = "Date";
            this.gridColumnTxnDateCaseExpenseTab.Name = "gridColumnTxnDateCaseExpenseTab";
            this.gridColumnTxnDateCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridColumnTxnDateCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnTxnDateCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnTxnDateCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridColumnTxnDateCaseExpenseTab.Visible = true;
            this.gridColumnTxnDateCaseExpenseTab.VisibleIndex = 1;
            this.gridColumnTxnDateCaseExpenseTab.Width = 86;
            // 
            // gridValueCodeColumnCaseExpenseTab
            // 
            this.gridValueCodeColumnCaseExpenseTab.Caption = "Value Code";
            this.gridValueCodeColumnCaseExpenseTab.ColumnEdit = this.cmbValueCodeCaseExpenseGrid;
            this.gridValueCodeColumnCaseExpenseTab.FieldName = "ValueCode";
            this.gridValueCodeColumnCaseExpenseTab.Name = "gridValueCodeColumnCaseExpenseTab";
            this.gridValueCodeColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridValueCodeColumnCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridValueCodeColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridValueCodeColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridValueCodeColumnCaseExpenseTab.Visible = true;
            this.gridValueCodeColumnCaseExpenseTab.VisibleIndex = 2;
            this.gridValueCodeColumnCaseExpenseTab.Width = 86;
            // 
            // cmbValueCodeCaseExpenseGrid
            // 
            this.cmbValueCodeCaseExpenseGrid.AutoHeight = false;
            this.cmbValueCodeCaseExpenseGrid.Name = "cmbValueCodeCaseExpenseTab";
            this.cmbValueCodeCaseExpenseGrid.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // gridProviderColumnCaseExpenseTab
            // 
            this.gridProviderColumnCaseExpenseTab.Caption = "Provider";
            this.gridProviderColumnCaseExpenseTab.FieldName = "Provider.FullName";
            this.gridProviderColumnCaseExpenseTab.Name = "gridProviderColumnCaseExpenseTab";
            this.gridProviderColumnCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridProviderColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridProviderColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridProviderColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridProviderColumnCaseExpenseTab.Visible = true;
            this.gridProviderColumnCaseExpenseTab.VisibleIndex = 3;
            this.gridProviderColumnCaseExpenseTab.Width = 86;
            // 
            // gridPartyColumnCaseExpenseTab
            // 
            this.gridPartyColumnCaseExpenseTab.Caption = "Party";
            this.gridPartyColumnCaseExpenseTab.FieldName = "Party.FullName";
            this.gridPartyColumnCaseExpenseTab.Name = "gridPartyColumnCaseExpenseTab";
            this.gridPartyColumnCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridPartyColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridPartyColumnCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridPartyColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridPartyColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridPartyColumnCaseExpenseTab.Visible = true;
            this.gridPartyColumnCaseExpenseTab.VisibleIndex = 4;
            this.gridPartyColumnCaseExpenseTab.Width = 86;
            // 
            // gridAmountColumnCaseExpenseTab
            // 
            this.gridAmountColumnCaseExpenseTab.Caption = "Amount";
            this.gridAmountColumnCaseExpenseTab.DisplayFormat.FormatString = "C";
            this.gridAmountColumnCaseExpenseTab.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridAmountColumnCaseExpenseTab.FieldName = "Amount";
            this.gridAmountColumnCaseExpenseTab.Name = "gridAmountColumnCaseExpenseTab";
            this.gridAmountColumnCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridAmountColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridAmountColumnCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridAmountColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridAmountColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridAmountColumnCaseExpenseTab.Visible = true;
            this.gridAmountColumnCaseExpenseTab.VisibleIndex = 5;
            this.gridAmountColumnCaseExpenseTab.Width = 86;
            // 
            // gridColumnMemoCaseExpenseTab
            // 
            this.gridColumnMemoCaseExpenseTab.Caption = "Memo";
            this.gridColumnMemoCaseExpenseTab.FieldName = "Memo";
            this.gridColumnMemoCaseExpenseTab.Name = "gridColumnMemoCaseExpenseTab";
            this.gridColumnMemoCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridColumnMemoCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMemoCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMemoCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnMemoCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridColumnMemoCaseExpenseTab.Visible = true;
            this.gridColumnMemoCaseExpenseTab.VisibleIndex = 6;
            this.gridColumnMemoCaseExpenseTab.Width = 86;
            // 
            // gridCheckNoColumnCaseExpenseTab
            // 
            this.gridCheckNoColumnCaseExpenseTab.Caption = "Check #";
            this.gridCheckNoColumnCaseExpenseTab.FieldName = "CheckNo";
            this.gridCheckNoColumnCaseExpenseTab.Name = "gridCheckNoColumnCaseExpenseTab";
            this.gridCheckNoColumnCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridCheckNoColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridCheckNoColumnCaseExpenseTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridCheckNoColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCheckNoColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridCheckNoColumnCaseExpenseTab.Visible = true;
            this.gridCheckNoColumnCaseExpenseTab.VisibleIndex = 7;
            this.gridCheckNoColumnCaseExpenseTab.Width = 86;
            // 
            // gridReferenceColumnCaseExpenseTab
            // 
            this.gridReferenceColumnCaseExpenseTab.Caption = "Reference #";
            this.gridReferenceColumnCaseExpenseTab.FieldName = "Reference";
            this.gridReferenceColumnCaseExpenseTab.Name = "gridReferenceColumnCaseExpenseTab";
            this.gridReferenceColumnCaseExpenseTab.OptionsColumn.AllowEdit = false;
            this.gridReferenceColumnCaseExpenseTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridReferenceColumnCaseExpenseTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridReferenceColumnCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridReferenceColumnCaseExpenseTab.Visible = true;
            this.gridReferenceColumnCaseExpenseTab.VisibleIndex = 8;
            this.gridReferenceColumnCaseExpenseTab.Width = 86;
            // 
            // gridColumnPostToValravikCaseExpenseTab
            // 
            this.gridColumnPostToValravikCaseExpenseTab.ColumnEdit = this.btnPostToValravikCaseExpenseTab;
            this.gridColumnPostToValravikCaseExpenseTab.Name = "gridColumnPostToValravikCaseExpenseTab";
            this.gridColumnPostToValravikCaseExpenseTab.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumnPostToValravikCaseExpenseTab.OptionsFilter.AllowFilter = false;
            this.gridColumnPostToValravikCaseExpenseTab.Visible = true;
            this.gridColumnPostToValravikCaseExpenseTab.VisibleIndex = 9;
            this.gridColumnPostToValravikCaseExpenseTab.Width = 86;
            // 
            // btnPostToValravikCaseExpenseTab
            // 
            this.btnPostToValravikCaseExpenseTab.AutoHeight = false;
            this.btnPostToValravikCaseExpenseTab.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnPostToValravikCaseExpenseTab.Name = "btnPostToValravikCaseExpenseTab";
            this.btnPostToValravikCaseExpenseTab.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnPostToValravikCaseExpenseTab.Buttons[0].ToolTip = "Post to Valravik";
            this.btnPostToValravikCaseExpenseTab.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnCaseExpensePost_ButtonClick);
            // 
            // tabPageSettlementDeposits
            // 
            this.tabPageSettlementDeposits.Controls.Add(this.dateTimeTxnDateSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.cmbSortOrderSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.cmbSortBySettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.txtMemoSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.txtAmountSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.txtPartySettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.txtCaseNoSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.btnSearchSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelTxnDateSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelMemoSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelSortBySettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelAmountSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelPartySettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelCaseNoSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.txtProviderSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.labelProviderSettlementTab);
            this.tabPageSettlementDeposits.Controls.Add(this.grdSettlementTab);
            this.tabPageSettlementDeposits.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettlementDeposits.Name = "tabPageSettlementDeposits";
            this.tabPageSettlementDeposits.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettlementDeposits.Size = new System.Drawing.Size(1085, 544);
            this.tabPageSettlementDeposits.TabIndex = 4;
            this.tabPageSettlementDeposits.Text = "Settlement Deposits";
            this.tabPageSettlementDeposits.UseVisualStyleBackColor = true;
            // 
            // dateTimeTxnDateSettlementTab
            // 
            this.dateTimeTxnDateSettlementTab.CustomFormat = " ";
            this.dateTimeTxnDateSettlementTab.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimeTxnDateSettlementTab.Location = new System.Drawing.Point(466, 14);
            this.dateTimeTxnDateSettlementTab.Name = "dateTimeTxnDateSettlementTab";
            this.dateTimeTxnDateSettlementTab.Size = new System.Drawing.Size(142, 22);
            this.dateTimeTxnDateSettlementTab.TabIndex = 20;
            // 
            // cmbSortOrderSettlementTab
            // 
            this.cmbSortOrderSettlementTab.FormattingEnabled = true;
            this.cmbSortOrderSettlementTab.Items.AddRange(new object[] {
            "ASC",
            "DESC"});
            this.cmbSortOrderSettlementTab.Location = new System.Drawing.Point(860, 45);
            this.cmbSortOrderSettlementTab.Name = "cmbSortOrderSettlementTab";
            this.cmbSortOrderSettlementTab.Size = new System.Drawing.Size(78, 21);
            this.cmbSortOrderSettlementTab.TabIndex = 19;
            // 
            // cmbSortBySettlementTab
            // 
            this.cmbSortBySettlementTab.FormattingEnabled = true;
            this.cmbSortBySettlementTab.Items.AddRange(new object[] {
            "Date",
            "Provider"});
            this.cmbSortBySettlementTab.Location = new System.Drawing.Point(860, 15);
            this.cmbSortBySettlementTab.Name = "cmbSortBySettlementTab";
            this.cmbSortBySettlementTab.Size = new System.Drawing.Size(111, 21);
            this.cmbSortBySettlementTab.TabIndex = 18;
            // 
            // txtMemoSettlementTab
            // 
            this.txtMemoSettlementTab.Location = new System.Drawing.Point(269, 42);
            this.txtMemoSettlementTab.Name = "txtMemoSettlementTab";
            this.txtMemoSettlementTab.Size = new System.Drawing.Size(142, 22);
            this.txtMemoSettlementTab.TabIndex = 16;
            this.txtMemoSettlementTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtAmountSettlementTab
            // 
            this.txtAmountSettlementTab.Location = new System.Drawing.Point(663, 14);
            this.txtAmountSettlementTab.Name = "txtAmountSettlementTab";
            this.txtAmountSettlementTab.Size = new System.Drawing.Size(142, 22);
            this.txtAmountSettlementTab.TabIndex = 14;
            this.txtAmountSettlementTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtPartySettlementTab
            // 
            this.txtPartySettlementTab.Location = new System.Drawing.Point(77, 42);
            this.txtPartySettlementTab.Name = "txtPartySettlementTab";
            this.txtPartySettlementTab.Size = new System.Drawing.Size(142, 22);
            this.txtPartySettlementTab.TabIndex = 13;
            this.txtPartySettlementTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // txtCaseNoSettlementTab
            // 
            this.txtCaseNoSettlementTab.Location = new System.Drawing.Point(270, 13);
            this.txtCaseNoSettlementTab.Name = "txtCaseNoSettlementTab";
            this.txtCaseNoSettlementTab.Size = new System.Drawing.Size(142, 22);
            this.txtCaseNoSettlementTab.TabIndex = 12;
            this.txtCaseNoSettlementTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // btnSearchSettlementTab
            // 
            this.btnSearchSettlementTab.Location = new System.Drawing.Point(987, 15);
            this.btnSearchSettlementTab.Name = "btnSearchSettlementTab";
            this.btnSearchSettlementTab.Size = new System.Drawing.Size(90, 22);
            this.btnSearchSettlementTab.TabIndex = 11;
            this.btnSearchSettlementTab.Text = "Search";
            this.btnSearchSettlementTab.UseVisualStyleBackColor = true;
            this.btnSearchSettlementTab.Click += new System.EventHandler(this.btnSettlementDepositsTabSearch_Click);
            // 
            // labelTxnDateSettlementTab
            // 
            this.labelTxnDateSettlementTab.AutoSize = true;
            this.labelTxnDateSettlementTab.Location = new System.Drawing.Point(430, 19);
            this.labelTxnDateSettlementTab.Name = "labelTxnDateSettlementTab";
            this.labelTxnDateSettlementTab.Size = new System.Drawing.Size(50, 13);
            this.labelTxnDateSettlementTab.TabIndex = 9;
            this.labelTxnDateSettlementTab.Text = "Date";
            // 
            // labelMemoSettlementTab
            // 
            this.labelMemoSettlementTab.AutoSize = true;
            this.labelMemoSettlementTab.Location = new System.Drawing.Point(228, 46);
            this.labelMemoSettlementTab.Name = "labelMemoSettlementTab";
            this.labelMemoSettlementTab.Size = new System.Drawing.Size(39, 13);
            this.labelMemoSettlementTab.TabIndex = 7;
            this.labelMemoSettlementTab.Text = "Memo";
            // 
            // labelSortBySettlementTab
            // 
            this.labelSortBySettlementTab.AutoSize = true;
            this.labelSortBySettlementTab.Location = new System.Drawing.Point(811, 17);
            this.labelSortBySettlementTab.Name = "labelSortBySettlementTab";
            this.labelSortBySettlementTab.Size = new System.Drawing.Size(43, 13);
            this.labelSortBySettlementTab.TabIndex = 5;
            this.labelSortBySettlementTab.Text = "Sort By";
            // 
            // labelAmountSettlementTab
            // 
            this.labelAmountSettlementTab.AutoSize = true;
            this.labelAmountSettlementTab.Location = new System.Drawing.Point(612, 17);
            this.labelAmountSettlementTab.Name = "labelAmountSettlementTab";
            this.labelAmountSettlementTab.Size = new System.Drawing.Size(48, 13);
            this.labelAmountSettlementTab.TabIndex = 4;
            this.labelAmountSettlementTab.Text = "Amount";
            // 
            // labelPartySettlementTab
            // 
            this.labelPartySettlementTab.AutoSize = true;
            this.labelPartySettlementTab.Location = new System.Drawing.Point(36, 47);
            this.labelPartySettlementTab.Name = "labelPartySettlementTab";
            this.labelPartySettlementTab.Size = new System.Drawing.Size(32, 13);
            this.labelPartySettlementTab.TabIndex = 3;
            this.labelPartySettlementTab.Text = "Party";
            // 
            // labelCaseNoSettlementTab
            // 
            this.labelCaseNoSettlementTab.AutoSize = true;
            this.labelCaseNoSettlementTab.Location = new System.Drawing.Point(227, 18);
            this.labelCaseNoSettlementTab.Name = "labelCaseNoSettlementTab";
            this.labelCaseNoSettlementTab.Size = new System.Drawing.Size(41, 13);
            this.labelCaseNoSettlementTab.TabIndex = 2;
            this.labelCaseNoSettlementTab.Text = "Case #";
            // 
            // txtProviderSettlementTab
            // 
            this.txtProviderSettlementTab.Location = new System.Drawing.Point(77, 13);
            this.txtProviderSettlementTab.Name = "txtProviderSettlementTab";
            this.txtProviderSettlementTab.Size = new System.Drawing.Size(142, 22);
            this.txtProviderSettlementTab.TabIndex = 1;
            this.txtProviderSettlementTab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filter_KeyDown);
            // 
            // labelProviderSettlementTab
            // 
            this.labelProviderSettlementTab.AutoSize = true;
            this.labelProviderSettlementTab.Location = new System.Drawing.Point(22, 18);
            this.labelProviderSettlementTab.Name = "labelProviderSettlementTab";
            this.labelProviderSettlementTab.Size = new System.Drawing.Size(49, 13);
            this.labelProviderSettlementTab.TabIndex = 0;
            this.labelProviderSettlementTab.Text = "Provider";
            // 
            // grdSettlementTab
            // 
            this.grdSettlementTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSettlementTab.Location = new System.Drawing.Point(8, 72);
            this.grdSettlementTab.MainView = this.gridViewSettlementTab;
            this.grdSettlementTab.Name = "grdSettlementTab";
            this.grdSettlementTab.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.SettlementTabCaseHyperLink,
            this.cmbValueCodeSettlementTabGrid,
            this.btnPostToValravikSettlementTab});
            this.grdSettlementTab.Size = new System.Drawing.Size(1069, 448);
            this.grdSettlementTab.TabIndex = 13;
            this.grdSettlementTab.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSettlementTab});
            // 
            // gridViewSettlementTab
            // 
            this.gridViewSettlementTab.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridCaseNumberColumnSettlementTab,
            this.gridColumnTxnDateSettlementTab,
            this.gridValueCodeColumnSettlementTab,
            this.gridProviderColumnSettlementTab,
            this.gridPartyColumnSettlementTab,
            this.gridAmountColumnSettlementTab,
            this.gridColumnMemoSettlementTab,
            this.gridColumnPostToValravikSettlementTab});
            this.gridViewSettlementTab.GridControl = this.grdSettlementTab;
            this.gridViewSettlementTab.Name = "gridViewSettlementTab";
            this.gridViewSettlementTab.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewSettlementTab.OptionsView.ShowGroupPanel = false;
            this.gridViewSettlementTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridViewSettlementTab_MouseDown);
            // 
            // gridCaseNumberColumnSettlementTab
            // 
            this.gridCaseNumberColumnSettlementTab.Caption = "Case #";
            this.gridCaseNumberColumnSettlementTab.ColumnEdit = this.SettlementTabCaseHyperLink;
            this.gridCaseNumberColumnSettlementTab.FieldName = "Case.CaseNumber";
            this.gridCaseNumberColumnSettlementTab.Name = "gridCaseNumberColumnSettlementTab";
            this.gridCaseNumberColumnSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridCaseNumberColumnSettlementTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridCaseNumberColumnSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridCaseNumberColumnSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridCaseNumberColumnSettlementTab.Visible = true;
            this.gridCaseNumberColumnSettlementTab.VisibleIndex = 0;
            this.gridCaseNumberColumnSettlementTab.Width = 86;
            // 
            // SettlementTabCaseHyperLink
            // 
            this.SettlementTabCaseHyperLink.AutoHeight = false;
            this.SettlementTabCaseHyperLink.Name = "SettlementTabCaseHyperLink";
            this.SettlementTabCaseHyperLink.Click += new System.EventHandler(this.CaseHyperLink_Click);
            // 
            // gridColumnTxnDateSettlementTab
            // 
            this.gridColumnTxnDateSettlementTab.Caption = "Date";
            this.gridColumnTxnDateSettlementTab.FieldName = "Date";
            this.gridColumnTxnDateSettlementTab.Name = "gridColumnTxnDateSettlementTab";
            this.gridColumnTxnDateSettlementTab.OptionsColumn.AllowEdit = false;
            this.gridColumnTxnDateSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnTxnDateSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnTxnDateSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridColumnTxnDateSettlementTab.Visible = true;
            this.gridColumnTxnDateSettlementTab.VisibleIndex = 1;
            this.gridColumnTxnDateSettlementTab.Width = 86;
            // 
            // gridValueCodeColumnSettlementTab
            // 
            this.gridValueCodeColumnSettlementTab.Caption = "Value Code";
            this.gridValueCodeColumnSettlementTab.ColumnEdit = this.cmbValueCodeSettlementTabGrid;
            this.gridValueCodeColumnSettlementTab.FieldName = "ValueCode";
            this.gridValueCodeColumnSettlementTab.Name = "gridValueCodeColumnSettlementTab";
            this.gridValueCodeColumnSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridValueCodeColumnSettlementTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridValueCodeColumnSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridValueCodeColumnSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridValueCodeColumnSettlementTab.Visible = true;
            this.gridValueCodeColumnSettlementTab.VisibleIndex = 2;
            this.gridValueCodeColumnSettlementTab.Width = 86;
            // 
            // cmbValueCodeSettlementTabGrid
            // 
            this.cmbValueCodeSettlementTabGrid.AutoHeight = false;
            this.cmbValueCodeSettlementTabGrid.Name = "cmbValueCodeSettlementTabGrid";
            this.cmbValueCodeSettlementTabGrid.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // gridProviderColumnSettlementTab
            // 
            this.gridProviderColumnSettlementTab.Caption = "Provider";
            this.gridProviderColumnSettlementTab.FieldName = "Provider.FullName";
            this.gridProviderColumnSettlementTab.Name = "gridProviderColumnSettlementTab";
            this.gridProviderColumnSettlementTab.OptionsColumn.AllowEdit = false;
            this.gridProviderColumnSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridProviderColumnSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridProviderColumnSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridProviderColumnSettlementTab.Visible = true;
            this.gridProviderColumnSettlementTab.VisibleIndex = 3;
            this.gridProviderColumnSettlementTab.Width = 86;
            // 
            // gridPartyColumnSettlementTab
            // 
            this.gridPartyColumnSettlementTab.Caption = "Party";
            this.gridPartyColumnSettlementTab.FieldName = "Party.FullName";
            this.gridPartyColumnSettlementTab.Name = "gridPartyColumnSettlementTab";
            this.gridPartyColumnSettlementTab.OptionsColumn.AllowEdit = false;
            this.gridPartyColumnSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridPartyColumnSettlementTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridPartyColumnSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridPartyColumnSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridPartyColumnSettlementTab.Visible = true;
            this.gridPartyColumnSettlementTab.VisibleIndex = 4;
            this.gridPartyColumnSettlementTab.Width = 86;
            // 
            // gridAmountColumnSettlementTab
            // 
            this.gridAmountColumnSettlementTab.Caption = "Amount";
            this.gridAmountColumnSettlementTab.DisplayFormat.FormatString = "C";
            this.gridAmountColumnSettlementTab.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridAmountColumnSettlementTab.FieldName = "Amount";
            this.gridAmountColumnSettlementTab.Name = "gridAmountColumnSettlementTab";
            this.gridAmountColumnSettlementTab.OptionsColumn.AllowEdit = false;
            this.gridAmountColumnSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridAmountColumnSettlementTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridAmountColumnSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridAmountColumnSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridAmountColumnSettlementTab.Visible = true;
            this.gridAmountColumnSettlementTab.VisibleIndex = 5;
            this.gridAmountColumnSettlementTab.Width = 86;
            // 
            // gridColumnMemoSettlementTab
            // 
            this.gridColumnMemoSettlementTab.Caption = "Memo";
            this.gridColumnMemoSettlementTab.FieldName = "Memo";
            this.gridColumnMemoSettlementTab.Name = "gridColumnMemoSettlementTab";
            this.gridColumnMemoSettlementTab.OptionsColumn.AllowEdit = false;
            this.gridColumnMemoSettlementTab.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMemoSettlementTab.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMemoSettlementTab.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnMemoSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridColumnMemoSettlementTab.Visible = true;
            this.gridColumnMemoSettlementTab.VisibleIndex = 6;
            this.gridColumnMemoSettlementTab.Width = 86;
            // 
            // gridColumnPostToValravikSettlementTab
            // 
            this.gridColumnPostToValravikSettlementTab.ColumnEdit = this.btnPostToValravikSettlementTab;
            this.gridColumnPostToValravikSettlementTab.Name = "gridColumnPostToValravikSettlementTab";
            this.gridColumnPostToValravikSettlementTab.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridColumnPostToValravikSettlementTab.OptionsFilter.AllowFilter = false;
            this.gridColumnPostToValravikSettlementTab.Visible = true;
            this.gridColumnPostToValravikSettlementTab.VisibleIndex = 9;
            this.gridColumnPostToValravikSettlementTab.Width = 86;
            // 
            // btnPostToValravikSettlementTab
            // 
            this.btnPostToValravikSettlementTab.AutoHeight = false;
            this.btnPostToValravikSettlementTab.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnPostToValravikSettlementTab.Name = "btnPostToValravikSettlementTab";
            this.btnPostToValravikSettlementTab.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnPostToValravikSettlementTab.Buttons[0].ToolTip = "Post to Valravik";
            this.btnPostToValravikSettlementTab.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnSettlementPost_ButtonClick);
            // 
            // tbPgValues
            // 
            this.tbPgValues.Controls.Add(this.btnValuesPrev);
            this.tbPgValues.Controls.Add(this.btnValuesNext);
            this.tbPgValues.Controls.Add(this.grdValues);
            this.tbPgValues.Controls.Add(this.lblValuesTotal);
            this.tbPgValues.Location = new System.Drawing.Point(4, 28);
            this.tbPgValues.Name = "tbPgValues";
            this.tbPgValues.Padding = new System.Windows.Forms.Padding(3);
            this.tbPgValues.Size = new System.Drawing.Size(1004, 444);
            this.tbPgValues.TabIndex = 5;
            this.tbPgValues.Text = "Values";
            this.tbPgValues.UseVisualStyleBackColor = true;
            // 
            // btnValuesPrev
            // 
            this.btnValuesPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValuesPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnValuesPrev.BackgroundImage = global::QBIntegrator.Properties.Resources.Previous_32;
            this.btnValuesPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValuesPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnValuesPrev.Enabled = false;
            this.btnValuesPrev.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnValuesPrev.FlatAppearance.BorderSize = 0;
            this.btnValuesPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(194)))), ((int)(((byte)(216)))));
            this.btnValuesPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValuesPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnValuesPrev.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnValuesPrev.Location = new System.Drawing.Point(944, 3);
            this.btnValuesPrev.Name = "btnValuesPrev";
            this.btnValuesPrev.Size = new System.Drawing.Size(24, 24);
            this.btnValuesPrev.TabIndex = 111;
            this.toolTip1.SetToolTip(this.btnValuesPrev, "Previous Records");
            this.btnValuesPrev.UseVisualStyleBackColor = false;
            this.btnValuesPrev.Click += new System.EventHandler(this.btnValuesPrev_Click);
            // 
            // btnValuesNext
            // 
            this.btnValuesNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValuesNext.BackColor = System.Drawing.Color.Transparent;
            this.btnValuesNext.BackgroundImage = global::QBIntegrator.Properties.Resources.Next_32;
            this.btnValuesNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnValuesNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnValuesNext.Enabled = false;
            this.btnValuesNext.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnValuesNext.FlatAppearance.BorderSize = 0;
            this.btnValuesNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(194)))), ((int)(((byte)(216)))));
            this.btnValuesNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValuesNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnValuesNext.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnValuesNext.Location = new System.Drawing.Point(972, 3);
            this.btnValuesNext.Name = "btnValuesNext";
            this.btnValuesNext.Size = new System.Drawing.Size(24, 24);
            this.btnValuesNext.TabIndex = 110;
            this.btnValuesNext.UseVisualStyleBackColor = false;
            this.btnValuesNext.Click += new System.EventHandler(this.btnValuesNext_Click);
            // 
            // grdValues
            // 
            this.grdValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdValues.Location = new System.Drawing.Point(8, 30);
            this.grdValues.MainView = this.gridViewValues;
            this.grdValues.Name = "grdValues";
            this.grdValues.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit3,
            this.repositoryItemButtonEdit4});
            this.grdValues.Size = new System.Drawing.Size(988, 409);
            this.grdValues.TabIndex = 108;
            this.grdValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewValues});
            // 
            // gridViewValues
            // 
            this.gridViewValues.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnValuesStartDate,
            this.gridColumnValuesCaseNumber,
            this.gridColumnValuesValueCode,
            this.gridColumnValuesParty,
            this.gridColumnValuesProvider,
            this.gridColumnValuesBillTo,
            this.gridColumnValuesAmount,
            this.gridColumnValuesDue,
            this.gridColumnValuesBillableTime,
            this.gridColumnValuesStatus});
            this.gridViewValues.GridControl = this.grdValues;
            this.gridViewValues.Name = "gridViewValues";
            this.gridViewValues.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            this.gridViewValues.OptionsSelection.CheckBoxSelectorField = "IsSelected";
            this.gridViewValues.OptionsSelection.MultiSelect = true;
            this.gridViewValues.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewValues.OptionsView.ColumnAutoWidth = false;
            // 
            // gridColumnValuesStartDate
            // 
            this.gridColumnValuesStartDate.Caption = "Date (Start Date)";
            this.gridColumnValuesStartDate.FieldName = "StartDate";
            this.gridColumnValuesStartDate.Name = "gridColumnValuesStartDate";
            this.gridColumnValuesStartDate.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesStartDate.Visible = true;
            this.gridColumnValuesStartDate.VisibleIndex = 1;
            this.gridColumnValuesStartDate.Width = 120;
            // 
            // gridColumnValuesCaseNumber
            // 
            this.gridColumnValuesCaseNumber.Caption = "Case#";
            this.gridColumnValuesCaseNumber.FieldName = "CaseNumber";
            this.gridColumnValuesCaseNumber.Name = "gridColumnValuesCaseNumber";
            this.gridColumnValuesCaseNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesCaseNumber.Visible = true;
            this.gridColumnValuesCaseNumber.VisibleIndex = 2;
            this.gridColumnValuesCaseNumber.Width = 74;
            // 
            // gridColumnValuesValueCode
            // 
            this.gridColumnValuesValueCode.Caption = "Value Code";
            this.gridColumnValuesValueCode.FieldName = "ValueCode";
            this.gridColumnValuesValueCode.Name = "gridColumnValuesValueCode";
            this.gridColumnValuesValueCode.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesValueCode.Visible = true;
            this.gridColumnValuesValueCode.VisibleIndex = 3;
            this.gridColumnValuesValueCode.Width = 80;
            // 
            // gridColumnValuesParty
            // 
            this.gridColumnValuesParty.Caption = "Party";
            this.gridColumnValuesParty.FieldName = "Party";
            this.gridColumnValuesParty.Name = "gridColumnValuesParty";
            this.gridColumnValuesParty.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesParty.Visible = true;
            this.gridColumnValuesParty.VisibleIndex = 4;
            this.gridColumnValuesParty.Width = 100;
            // 
            // gridColumnValuesProvider
            // 
            this.gridColumnValuesProvider.Caption = "Provider";
            this.gridColumnValuesProvider.FieldName = "Provider";
            this.gridColumnValuesProvider.Name = "gridColumnValuesProvider";
            this.gridColumnValuesProvider.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesProvider.Visible = true;
            this.gridColumnValuesProvider.VisibleIndex = 5;
            this.gridColumnValuesProvider.Width = 100;
            // 
            // gridColumnValuesBillTo
            // 
            this.gridColumnValuesBillTo.Caption = "Bill To";
            this.gridColumnValuesBillTo.FieldName = "BillTo";
            this.gridColumnValuesBillTo.Name = "gridColumnValuesBillTo";
            this.gridColumnValuesBillTo.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesBillTo.Visible = true;
            this.gridColumnValuesBillTo.VisibleIndex = 6;
            this.gridColumnValuesBillTo.Width = 100;
            // 
            // gridColumnValuesAmount
            // 
            this.gridColumnValuesAmount.Caption = "Amount";
            this.gridColumnValuesAmount.FieldName = "Amount";
            this.gridColumnValuesAmount.Name = "gridColumnValuesAmount";
            this.gridColumnValuesAmount.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesAmount.Visible = true;
            this.gridColumnValuesAmount.VisibleIndex = 7;
            this.gridColumnValuesAmount.Width = 85;
            // 
            // gridColumnValuesDue
            // 
            this.gridColumnValuesDue.Caption = "Due";
            this.gridColumnValuesDue.FieldName = "Due";
            this.gridColumnValuesDue.Name = "gridColumnValuesDue";
            this.gridColumnValuesDue.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesDue.Visible = true;
            this.gridColumnValuesDue.VisibleIndex = 8;
            this.gridColumnValuesDue.Width = 85;
            // 
            // gridColumnValuesBillableTime
            // 
            this.gridColumnValuesBillableTime.Caption = "Billable Time";
            this.gridColumnValuesBillableTime.FieldName = "BillableTime";
            this.gridColumnValuesBillableTime.Name = "gridColumnValuesBillableTime";
            this.gridColumnValuesBillableTime.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesBillableTime.Visible = true;
            this.gridColumnValuesBillableTime.VisibleIndex = 9;
            this.gridColumnValuesBillableTime.Width = 100;
            // 
            // gridColumnValuesStatus
            // 
            this.gridColumnValuesStatus.Caption = "Status";
            this.gridColumnValuesStatus.FieldName = "Status";
            this.gridColumnValuesStatus.Name = "gridColumnValuesStatus";
            this.gridColumnValuesStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnValuesStatus.Visible = true;
            this.gridColumnValuesStatus.VisibleIndex = 10;
            this.gridColumnValuesStatus.Width = 80;
            // 
            // lblValuesTotal
            // 
            this.lblValuesTotal.AutoSize = true;
            this.lblValuesTotal.Location = new System.Drawing.Point(10, 6);
            this.lblValuesTotal.Name = "lblValuesTotal";
            this.lblValuesTotal.Size = new System.Drawing.Size(89, 13);
            this.lblValuesTotal.TabIndex = 112;
            this.lblValuesTotal.Text = "Total Records : 0";
            // 
            // bgWorkerQBPost
            // 
            this.bgWorkerQBPost.WorkerReportsProgress = true;
            this.bgWorkerQBPost.WorkerSupportsCancellation = true;
            this.bgWorkerQBPost.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerQBPost_DoWork);
            this.bgWorkerQBPost.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerQBPost_ProgressChanged);
            this.bgWorkerQBPost.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerQBPost_RunWorkerCompleted);
            // 
            // tsMain
            // 
            this.tsMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSettings,
            this.tsbtnClose,
            this.tsBtnPost,
            this.toolStripSeparator6,
            this.toolStripSeparator2,
            this.tsBtnRefresh,
            this.tsBtnLink});
            this.tsMain.Location = new System.Drawing.Point(0, 55);
            this.tsMain.Name = "tsMain";
            this.tsMain.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tsMain.Size = new System.Drawing.Size(1093, 31);
            this.tsMain.TabIndex = 104;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsBtnSettings
            // 
            this.tsBtnSettings.Image = global::QBIntegrator.Properties.Resources.Settings_red_32;
            this.tsBtnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSettings.Name = "tsBtnSettings";
            this.tsBtnSettings.Size = new System.Drawing.Size(77, 28);
            this.tsBtnSettings.Text = "Settings";
            this.tsBtnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tsBtnSettings.Click += new System.EventHandler(this.tsBtnSettings_Click);
            // 
            // tsbtnClose
            // 
            this.tsbtnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsbtnClose.Image = global::QBIntegrator.Properties.Resources.Cross;
            this.tsbtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnClose.Name = "tsbtnClose";
            this.tsbtnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tsbtnClose.Size = new System.Drawing.Size(64, 28);
            this.tsbtnClose.Text = "Close";
            this.tsbtnClose.Visible = false;
            this.tsbtnClose.Click += new System.EventHandler(this.tsbtnClose_Click);
            // 
            // tsBtnPost
            // 
            this.tsBtnPost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnPost.Image = global::QBIntegrator.Properties.Resources.Export_32;
            this.tsBtnPost.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnPost.Name = "tsBtnPost";
            this.tsBtnPost.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tsBtnPost.Size = new System.Drawing.Size(138, 28);
            this.tsBtnPost.Text = "Post to QuickBooks";
            this.tsBtnPost.Click += new System.EventHandler(this.tsBtnPost_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // tsBtnRefresh
            // 
            this.tsBtnRefresh.Image = global::QBIntegrator.Properties.Resources.Reset;
            this.tsBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnRefresh.Name = "tsBtnRefresh";
            this.tsBtnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tsBtnRefresh.Size = new System.Drawing.Size(74, 28);
            this.tsBtnRefresh.Text = "Refresh";
            this.tsBtnRefresh.Click += new System.EventHandler(this.tsBtnRefresh_Click);
            // 
            // tsBtnLink
            // 
            this.tsBtnLink.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnLink.Image = global::QBIntegrator.Properties.Resources.Link_red_32;
            this.tsBtnLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnLink.Name = "tsBtnLink";
            this.tsBtnLink.Size = new System.Drawing.Size(144, 28);
            this.tsBtnLink.Text = "Add New Name/Link";
            this.tsBtnLink.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tsBtnLink.Click += new System.EventHandler(this.tsBtnLink_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(93, 26);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipText = "Sync Needles Data with QuickBooks";
            this.notifyIcon1.BalloonTipTitle = "QuickBooks Data Sync Utility is Still Running";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Sync Needles Data with QuickBooks";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // bgWorkerTimer
            // 
            this.bgWorkerTimer.WorkerReportsProgress = true;
            this.bgWorkerTimer.WorkerSupportsCancellation = true;
            this.bgWorkerTimer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorkerTimer_DoWork);
            this.bgWorkerTimer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgWorkerTimer_ProgressChanged);
            this.bgWorkerTimer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorkerTimer_RunWorkerCompleted);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerReportsProgress = true;
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            // 
            // toolStripSyncOption
            // 
            this.toolStripSyncOption.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSyncOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelValravikQB,
            this.toolStripSeparator1,
            this.toolStripLabelQBValravik});
            this.toolStripSyncOption.Location = new System.Drawing.Point(0, 86);
            this.toolStripSyncOption.Name = "toolStripSyncOption";
            this.toolStripSyncOption.Size = new System.Drawing.Size(1093, 25);
            this.toolStripSyncOption.TabIndex = 105;
            this.toolStripSyncOption.Text = "toolStripSyncOption";
            // 
            // toolStripLabelValravikQB
            // 
            this.toolStripLabelValravikQB.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabelValravikQB.Margin = new System.Windows.Forms.Padding(15, 1, 22, 2);
            this.toolStripLabelValravikQB.Name = "toolStripLabelValravikQB";
            this.toolStripLabelValravikQB.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabelValravikQB.Text = "Valravik → QB";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelQBValravik
            // 
            this.toolStripLabelQBValravik.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabelQBValravik.Margin = new System.Windows.Forms.Padding(10, 1, 35, 2);
            this.toolStripLabelQBValravik.Name = "toolStripLabelQBValravik";
            this.toolStripLabelQBValravik.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabelQBValravik.Text = "QB → Valravik";
            // 
            // frmPendingTransaction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1093, 677);
            this.Controls.Add(this.toolStripSyncOption);
            this.Controls.Add(this.tsMain);
            this.Controls.Add(this.tbMain);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPendingTransaction";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pending List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPendingTransaction_FormClosing);
            this.Load += new System.EventHandler(this.frmPendingTransaction_Load);
            this.Resize += new System.EventHandler(this.frmPendingTransaction_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.tbMain.ResumeLayout(false);
            this.tbPgChecks.ResumeLayout(false);
            this.tbPgChecks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCaseHyperLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkCreditAcct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkDebitAcct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnChkDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectItemCheckEdit)).EndInit();
            this.tabPageDeposits.ResumeLayout(false);
            this.tabPageDeposits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDepositsTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDepositsTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DepositsTabCaseHyperLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDepositDebitAcct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDepositCreditAcct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.depositsTabSelectItemCheckEdit)).EndInit();
            this.tabPageCaseExpenses.ResumeLayout(false);
            this.tabPageCaseExpenses.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCaseExpenseTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCaseExpenseTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CaseExpenseTabCaseHyperLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueCodeCaseExpenseGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPostToValravikCaseExpenseTab)).EndInit();
            this.tabPageSettlementDeposits.ResumeLayout(false);
            this.tabPageSettlementDeposits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSettlementTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSettlementTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SettlementTabCaseHyperLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValueCodeSettlementTabGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPostToValravikSettlementTab)).EndInit();
            this.tbPgValues.ResumeLayout(false);
            this.tbPgValues.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewValues)).EndInit();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStripSyncOption.ResumeLayout(false);
            this.toolStripSyncOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
