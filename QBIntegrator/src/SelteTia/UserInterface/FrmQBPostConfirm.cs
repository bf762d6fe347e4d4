/*
 * Runs a modal confirmation dialog that the caller shows before posting transactions. Before
 * showing it, the caller sets TotalAmount, TransactionCount, IsCheckDeposit and IsNameRecord, and
 * may set OrderBy. The Load handler reads these to fill the labels and to decide which controls
 * appear. Yes saves the combine-payee setting for check deposits, maps the chosen sort text to a
 * field name through ReplaceField, copies the override flag and returns DialogResult.Yes, while No
 * returns Cancel. The two account buttons open lookup dialogs made by the injected factory and
 * store the chosen full names, which unchecking the override box clears.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    /// <summary>
    /// Confirms posting and collects the post order and the check-deposit options for the caller.
    /// </summary>
    public class FrmQBPostConfirm : Form
    {
        /// <summary>
        /// Builds the lookup dialogs for both account buttons. It is set once in the constructor.
        /// </summary>
        private readonly IFormFactory _formFactory;
        private IContainer components;
        private Button btnYes;
        private Button btnNo;
        private Label label10;
        private Label lblTransactionCount;
        private Label lblTotalAmount;
        private CheckBox chkCombinePayee;
        private CheckBox chkOverrideAccount;
        private Label lblCredit;
        private Label lblDebit;
        private TextBox txtCreditAccount;
        private TextBox txtDebitAccount;
        private Button btnDebitAccount;
        private Button btnCreditAccount;
        private ComboBox cmbSortBy;
        private Label lblPostOrder;

        /// <summary>
        /// The caller must set this before the dialog is shown. Zero hides the total label.
        /// </summary>
        public double TotalAmount { get; set; }

        public int TransactionCount { get; set; }

        /// <summary>
        /// Controls whether the combine-payee and override checkboxes are visible and whether the
        /// combine-payee setting is saved. It also decides whether "Payee" maps to "Payee" or
        /// "Payor".
        /// </summary>
        public bool IsCheckDeposit { get; set; }

        public bool OverrideAccount { get; set; }

        /// <summary>
        /// Only the credit lookup or unchecking the override box changes this. Otherwise it keeps
        /// the caller's value, which is null by default.
        /// </summary>
        public string CreditAccount { get; set; }

        public string DebitAccount { get; set; }

        /// <summary>
        /// Holds the field name that ReplaceField produces from the sort selection, not the text
        /// shown in the combo box.
        /// </summary>
        public string OrderBy { get; set; }

        /// <summary>
        /// True hides the post-order label and the sort combo box.
        /// </summary>
        public bool IsNameRecord { get; set; }

        public FrmQBPostConfirm(IFormFactory formFactory)
        {
            InitializeComponent();
            // Must run after InitializeComponent, which sets Text to "Settings".
            Text = Common.ApplicationName;
            _formFactory = formFactory;
        }

        /// <summary>
        /// The finally block restores the default cursor even if filling the labels throws.
        /// </summary>
        private void frmQBPostConfirm_Load(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                lblTotalAmount.Visible = TotalAmount != 0d;
                // "###0.00" always gives two decimals and no group separator, e.g. 1234.5 shows
                // "1234.50". A zero total is hidden by the line above.
                lblTotalAmount.Text = "Total Amount: $" + TotalAmount.ToString("###0.00");
                lblTransactionCount.Text = TransactionCount + " Transaction(s)";
                chkCombinePayee.Visible = IsCheckDeposit;
                // Seeded from the saved setting. It is written back only when posting check
                // deposits.
                chkCombinePayee.Checked = Common.Settings.QBTransactionCombinePayee;
                chkOverrideAccount.Visible = IsCheckDeposit;

                // For name records no order is offered, so OrderBy is left as the caller set it.
                lblPostOrder.Visible = !IsNameRecord;
                cmbSortBy.Visible = !IsNameRecord;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnYes_Click(object sender,EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (IsCheckDeposit)
                {
                    Common.Settings.QBTransactionCombinePayee = chkCombinePayee.Checked;
                    AppSettings.SaveSettings();
                }

                if (cmbSortBy.SelectedIndex > -1)
                {
                    // Turns the shown text into a field name. Items with no mapping ("Amount",
                    // "Memo", "Party") pass through unchanged. With nothing selected, OrderBy
                    // keeps whatever the caller set.
                    OrderBy = ReplaceField(Convert.ToString(cmbSortBy.SelectedItem));
                }

                // When the dialog is not for check deposits, the override box is hidden and starts
                // unchecked, so this yields false.
                OverrideAccount = chkOverrideAccount.Checked;
                // Closes the modal dialog. The caller reads OrderBy, OverrideAccount and the
                // account names afterwards.
                DialogResult = DialogResult.Yes;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The six credit and debit controls are shown or hidden together, so the account pickers
        /// are available only while the override is checked.
        /// </summary>
        private void chkOverrideAccount_CheckedChanged(object sender,EventArgs e)
        {
            if (chkOverrideAccount.Checked)
            {
                lblCredit.Visible = true;
                lblDebit.Visible = true;
                txtCreditAccount.Visible = true;
                txtDebitAccount.Visible = true;
                btnCreditAccount.Visible = true;
                btnDebitAccount.Visible = true;
            }
            else
            {
                lblCredit.Visible = false;
                lblDebit.Visible = false;
                txtCreditAccount.Visible = false;
                txtDebitAccount.Visible = false;
                btnCreditAccount.Visible = false;
                btnDebitAccount.Visible = false;
                txtCreditAccount.Text = "";
                txtDebitAccount.Text = "";
                // Unchecking clears the chosen accounts, so re-checking starts empty rather than
                // reusing earlier picks.
                CreditAccount = "";
                DebitAccount = "";
            }
        }

        private void btnCreditAccount_Click(object sender,EventArgs e)
        {
            FrmQBEntityLookup formQBEntityLookup = _formFactory.CreateForm<FrmQBEntityLookup>();
            formQBEntityLookup.QBType = 3;
            formQBEntityLookup.SearchWord = string.Empty;
            // Only the credit lookup is limited to "atBank". The debit lookup sets no search type.
            formQBEntityLookup.SearchType = "atBank";
            // A cancelled lookup, or an OK with no selected record, leaves the text box and
            // CreditAccount unchanged.
            if (formQBEntityLookup.ShowDialog() == DialogResult.OK && formQBEntityLookup.SelectedRecord != null)
            {
                txtCreditAccount.Text = formQBEntityLookup.SelectedRecord.FullName;
                CreditAccount = formQBEntityLookup.SelectedRecord.FullName;
            }
            // The designer gives this button DialogResult.Cancel, which would close the
            // confirmation dialog. Resetting to None keeps it open after the lookup.
            DialogResult = DialogResult.None;
        }

        private void btnDebitAccount_Click(object sender,EventArgs e)
        {
            FrmQBEntityLookup formQBEntityLookup = _formFactory.CreateForm<FrmQBEntityLookup>();
            formQBEntityLookup.QBType = 3;
            formQBEntityLookup.SearchWord = string.Empty;
            // As with the credit lookup, nothing changes unless the lookup returns OK with a
            // record.
            if (formQBEntityLookup.ShowDialog() == DialogResult.OK && formQBEntityLookup.SelectedRecord != null)
            {
                txtDebitAccount.Text = formQBEntityLookup.SelectedRecord.FullName;
                DebitAccount = formQBEntityLookup.SelectedRecord.FullName;
            }
            // Same as the credit button: undo the Cancel result the button set, so the dialog
            // stays open.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Compares the text exactly and case-sensitively. For example, "Req Date" becomes
        /// "RequestDate" and "Staff Name" becomes "StaffCode". With IsCheckDeposit false, "Payee"
        /// becomes "Payor".
        /// </summary>
        private string ReplaceField(string strInput)
        {
            string strReturn = strInput;
            if (strInput == "Case #")
                strReturn = "CaseNumber";
            else if (strInput == "Credit Account")
                strReturn = "CreditAccount";
            else if (strInput == "Debit Account")
                strReturn = "DebitAccount";
            else if (strInput == "Req Date")
                strReturn = "RequestDate";
            else if (strInput == "Staff Name")
                strReturn = "StaffCode";
            else if (strInput == "Value Code")
                strReturn = "ValueCode";
            else if (strInput == "Payee")
                strReturn = IsCheckDeposit ? "Payee" : "Payor";
            return strReturn;
        }

        /// <summary>
        /// Disposes the components container only on an explicit Dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size layout. Enter triggers Yes as AcceptButton, and Esc triggers No as
        /// CancelButton; No's own DialogResult of Cancel closes the dialog. The sort combo starts
        /// with no selection, so SelectedIndex stays -1 until the user picks an item.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmQBPostConfirm));
            btnYes = new Button();
            btnNo = new Button();
            label10 = new Label();
            lblTransactionCount = new Label();
            lblTotalAmount = new Label();
            chkCombinePayee = new CheckBox();
            chkOverrideAccount = new CheckBox();
            lblCredit = new Label();
            lblDebit = new Label();
            txtCreditAccount = new TextBox();
            txtDebitAccount = new TextBox();
            btnDebitAccount = new Button();
            btnCreditAccount = new Button();
            cmbSortBy = new ComboBox();
            lblPostOrder = new Label();
            SuspendLayout();

            btnYes.Location = new Point(380, 192);
            btnYes.Name = "btnYes";
            btnYes.Size = new Size(76, 24);
            btnYes.TabIndex = 4;
            btnYes.Text = "&Yes";
            btnYes.UseVisualStyleBackColor = true;
            btnYes.Click += btnYes_Click;

            btnNo.DialogResult = DialogResult.Cancel;
            btnNo.Location = new Point(461, 192);
            btnNo.Name = "btnNo";
            btnNo.Size = new Size(76, 24);
            btnNo.TabIndex = 3;
            btnNo.Text = "&No";
            btnNo.UseVisualStyleBackColor = true;
            btnNo.Click += btnClose_Click;

            label10.AutoSize = true;
            label10.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label10.Location = new Point(31, 24);
            label10.Name = "label10";
            label10.Size = new Size(467, 23);
            label10.TabIndex = 51;
            label10.Text = "Do you want to Post selected transaction(s) to QuickBooks?";

            lblTransactionCount.AutoSize = true;
            lblTransactionCount.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTransactionCount.Location = new Point(60, 61);
            lblTransactionCount.Name = "lblTransactionCount";
            lblTransactionCount.Size = new Size(128, 23);
            lblTransactionCount.TabIndex = 52;
            lblTransactionCount.Text = "0 Transaction(s)";

            lblTotalAmount.AutoSize = true;
            lblTotalAmount.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTotalAmount.Location = new Point(60, 82);
            lblTotalAmount.Name = "lblTotalAmount";
            lblTotalAmount.Size = new Size(131, 23);
            lblTotalAmount.TabIndex = 53;
            lblTotalAmount.Text = "Total Amount: 0";
            lblTotalAmount.Visible = false;

            chkCombinePayee.AutoSize = true;
            chkCombinePayee.Location = new Point(63, 192);
            chkCombinePayee.Name = "chkCombinePayee";
            chkCombinePayee.Size = new Size(196, 23);
            chkCombinePayee.TabIndex = 54;
            chkCombinePayee.Text = "Write one Check per payee";
            chkCombinePayee.UseVisualStyleBackColor = true;
            chkCombinePayee.Visible = false;

            chkOverrideAccount.AutoSize = true;
            chkOverrideAccount.Location = new Point(63, 159);
            chkOverrideAccount.Name = "chkOverrideAccount";
            chkOverrideAccount.Size = new Size(159, 23);
            chkOverrideAccount.TabIndex = 55;
            chkOverrideAccount.Text = "Override all accounts";
            chkOverrideAccount.UseVisualStyleBackColor = true;
            chkOverrideAccount.CheckedChanged += chkOverrideAccount_CheckedChanged;

            lblCredit.AutoSize = true;
            lblCredit.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCredit.Location = new Point(241, 137);
            lblCredit.Name = "lblCredit";
            lblCredit.Size = new Size(56, 23);
            lblCredit.TabIndex = 58;
            lblCredit.Text = "Credit";
            lblCredit.Visible = false;

            lblDebit.AutoSize = true;
            lblDebit.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDebit.Location = new Point(393, 137);
            lblDebit.Name = "lblDebit";
            lblDebit.Size = new Size(51, 23);
            lblDebit.TabIndex = 59;
            lblDebit.Text = "Debit";
            lblDebit.Visible = false;

            txtCreditAccount.BackColor = Color.White;
            txtCreditAccount.Location = new Point(244, 154);
            txtCreditAccount.Name = "txtCreditAccount";
            txtCreditAccount.ReadOnly = true;
            txtCreditAccount.Size = new Size(124, 26);
            txtCreditAccount.TabIndex = 60;
            txtCreditAccount.Visible = false;

            txtDebitAccount.BackColor = Color.White;
            txtDebitAccount.Location = new Point(396, 154);
            txtDebitAccount.Name = "txtDebitAccount";
            txtDebitAccount.ReadOnly = true;
            txtDebitAccount.Size = new Size(124, 26);
            txtDebitAccount.TabIndex = 61;
            txtDebitAccount.Visible = false;

            btnDebitAccount.DialogResult = DialogResult.Cancel;
            btnDebitAccount.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnDebitAccount.Location = new Point(521, 153);
            btnDebitAccount.Name = "btnDebitAccount";
            btnDebitAccount.Size = new Size(24, 24);
            btnDebitAccount.TabIndex = 62;
            btnDebitAccount.Text = "...";
            btnDebitAccount.UseVisualStyleBackColor = true;
            btnDebitAccount.Visible = false;
            btnDebitAccount.Click += btnDebitAccount_Click;

            btnCreditAccount.DialogResult = DialogResult.Cancel;
            btnCreditAccount.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnCreditAccount.Location = new Point(368, 153);
            btnCreditAccount.Name = "btnCreditAccount";
            btnCreditAccount.Size = new Size(24, 24);
            btnCreditAccount.TabIndex = 63;
            btnCreditAccount.Text = "...";
            btnCreditAccount.UseVisualStyleBackColor = true;
            btnCreditAccount.Visible = false;
            btnCreditAccount.Click += btnCreditAccount_Click;

            cmbSortBy.FormattingEnabled = true;
            cmbSortBy.Items.AddRange(new object[]
            {
                "Amount",
                "Case #",
                "Credit Account",
                "Debit Account",
                "Memo",
                "Payee",
                "Party",
                "Req Date",
                "Staff Name",
                "Value Code"
            });
            cmbSortBy.Location = new Point(244, 107);
            cmbSortBy.Name = "cmbSortBy";
            cmbSortBy.Size = new Size(148, 27);
            cmbSortBy.TabIndex = 64;

            lblPostOrder.AutoSize = true;
            lblPostOrder.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPostOrder.Location = new Point(60, 107);
            lblPostOrder.Name = "lblPostOrder";
            lblPostOrder.Size = new Size(228, 23);
            lblPostOrder.TabIndex = 65;
            lblPostOrder.Text = "Post to QuickBooks Order by";

            AcceptButton = btnYes;
            AutoScaleDimensions = new SizeF(8f, 19f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            CancelButton = btnNo;
            ClientSize = new Size(549, 227);
            Controls.Add(lblPostOrder);
            Controls.Add(cmbSortBy);
            Controls.Add(btnCreditAccount);
            Controls.Add(btnDebitAccount);
            Controls.Add(txtDebitAccount);
            Controls.Add(txtCreditAccount);
            Controls.Add(lblDebit);
            Controls.Add(lblCredit);
            Controls.Add(chkOverrideAccount);
            Controls.Add(chkCombinePayee);
            Controls.Add(lblTotalAmount);
            Controls.Add(lblTransactionCount);
            Controls.Add(btnYes);
            Controls.Add(btnNo);
            Controls.Add(label10);
            Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmQBPostConfirm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Settings";
            Load += frmQBPostConfirm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
