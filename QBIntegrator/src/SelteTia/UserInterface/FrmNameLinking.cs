using QBIntegrator.Models.Interfaces.Helpers;
using QBIntegrator.Models.Valravik.Names;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    /// <summary>
    /// Searches names, or the parties of cases, and shows each with its QuickBooks link. "Link" or
    /// "View Link" opens the link of the name; "Add" creates the name in QuickBooks.
    /// </summary>
    public class FrmNameLinking : Form
    {
        private readonly INameHelper _nameHelper;
        private readonly IFormFactory _formFactory;
        private readonly List<NameLinkGridVm> _names = new List<NameLinkGridVm>();
        private string _continuationToken;
        private ComboBox cmbSearchType;
        private TextBox txtSearch;
        private Button btnSearch;
        private DataGridView grdNames;
        private Button btnMore;
        private Button btnClose;

        public FrmNameLinking(INameHelper nameHelper, IFormFactory formFactory)
        {
            _nameHelper = nameHelper;
            _formFactory = formFactory;
            InitializeComponent();
            Text = Common.ApplicationName;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtSearch.Text))
            {
                MessageBox.Show("Enter a name or case to search for.", Common.ApplicationName);
                return;
            }

            _names.Clear();
            _continuationToken = null;
            LoadPage();
        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            LoadPage();
        }

        private void LoadPage()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                var searchType = cmbSearchType.SelectedIndex == 1 ? "case" : "name";
                var page = _nameHelper.SearchNames(string.Empty, searchType, txtSearch.Text.Trim(), _continuationToken);
                _names.AddRange(page.Results);
                _continuationToken = page.ContinuationToken;
                grdNames.DataSource = null;
                grdNames.DataSource = new List<NameLinkGridVm>(_names);
                btnMore.Enabled = !string.IsNullOrEmpty(_continuationToken);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The search failed: " + ex.Message, Common.ApplicationName);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void grdNames_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || !(grdNames.Rows[e.RowIndex].DataBoundItem is NameLinkGridVm name))
                return;

            Form detail;
            var column = grdNames.Columns[e.ColumnIndex].Name;
            if (column == "colLink")
            {
                var linkDetail = _formFactory.CreateForm<FrmNameLinkDetail>();
                linkDetail.NameLink = name;
                detail = linkDetail;
            }
            else if (column == "colAddLink" && !string.IsNullOrEmpty(name.AddLink))
            {
                var createDetail = _formFactory.CreateForm<FrmNameCreateDetail>();
                createDetail.NameLink = name;
                detail = createDetail;
            }
            else
            {
                return;
            }

            // A saved link changes the labels, so the search is run again.
            if (detail.ShowDialog(this) == DialogResult.OK)
            {
                _names.Clear();
                _continuationToken = null;
                LoadPage();
            }
        }

        private void InitializeComponent()
        {
            cmbSearchType = new ComboBox { Location = new Point(12, 12), Size = new Size(90, 21), Name = "cmbSearchType", DropDownStyle = ComboBoxStyle.DropDownList };
            cmbSearchType.Items.AddRange(new object[] { "Name", "Case" });
            cmbSearchType.SelectedIndex = 0;
            txtSearch = new TextBox { Location = new Point(108, 12), Size = new Size(400, 20), Name = "txtSearch" };
            btnSearch = new Button { Location = new Point(514, 11), Size = new Size(76, 23), Text = "&Search", Name = "btnSearch" };
            grdNames = new DataGridView
            {
                Location = new Point(12, 42),
                Size = new Size(760, 380),
                Name = "grdNames",
                AutoGenerateColumns = false,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            grdNames.Columns.AddRange(new DataGridViewColumn[]
            {
                new DataGridViewTextBoxColumn { Name = "colFullName", DataPropertyName = "FullName", HeaderText = "Name", Width = 220 },
                new DataGridViewTextBoxColumn { Name = "colPhone", DataPropertyName = "Phone", HeaderText = "Phone", Width = 110 },
                new DataGridViewTextBoxColumn { Name = "colEmail", DataPropertyName = "Email", HeaderText = "Email", Width = 170 },
                new DataGridViewTextBoxColumn { Name = "colType", DataPropertyName = "Type", HeaderText = "Type", Width = 100 },
                new DataGridViewLinkColumn { Name = "colLink", DataPropertyName = "Link", HeaderText = "Link", Width = 75 },
                new DataGridViewLinkColumn { Name = "colAddLink", DataPropertyName = "AddLink", HeaderText = "Add", Width = 60 }
            });
            btnMore = new Button { Location = new Point(12, 430), Size = new Size(90, 24), Text = "&More", Name = "btnMore", Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnClose = new Button { Location = new Point(696, 430), Size = new Size(76, 24), Text = "&Close", Name = "btnClose", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnSearch.Click += btnSearch_Click;
            btnMore.Click += btnMore_Click;
            grdNames.CellContentClick += grdNames_CellContentClick;
            ClientSize = new Size(784, 466);
            Controls.AddRange(new Control[] { cmbSearchType, txtSearch, btnSearch, grdNames, btnMore, btnClose });
            AcceptButton = btnSearch;
            CancelButton = btnClose;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FrmNameLinking";
        }
    }
}
