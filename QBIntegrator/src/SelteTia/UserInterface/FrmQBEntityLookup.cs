using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Models.Quickbooks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelteTia.UserInterface
{
    /// <summary>
    /// Picks a QuickBooks account: lists the accounts of SearchType (an account type name such as
    /// "atBank", or empty for all), filtered by the search text.
    /// </summary>
    public class FrmQBEntityLookup : Form
    {
        private readonly IAccountRepository _accountRepository;
        private List<QBAccount> _accounts = new List<QBAccount>();
        private TextBox txtSearch;
        private ListBox lstRecords;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// 3 is the account list, the only kind the callers ask for.
        /// </summary>
        public int QBType { get; set; }

        public string SearchWord { get; set; }

        public string SearchType { get; set; }

        public QBEntityLookupRecord SelectedRecord { get; private set; }

        public FrmQBEntityLookup(IAccountRepository accountRepository)
        {
            _accountRepository = accountRepository;
            InitializeComponent();
            Text = Common.ApplicationName;
        }

        private void FrmQBEntityLookup_Load(object sender, EventArgs e)
        {
            _accounts = string.IsNullOrEmpty(SearchType) ? _accountRepository.GetAccounts() : _accountRepository.GetAccountByType(SearchType);
            txtSearch.Text = SearchWord ?? string.Empty;
            FillList();
        }

        private void FillList()
        {
            lstRecords.DataSource = _accounts
                .Where(a => a.FullName != null && a.FullName.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(a => new QBEntityLookupRecord { ListId = a.ListID, FullName = a.FullName })
                .ToList();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SelectedRecord = lstRecords.SelectedItem as QBEntityLookupRecord;
            if (SelectedRecord == null)
            {
                MessageBox.Show("Select a record.", Common.ApplicationName);
                return;
            }

            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            txtSearch = new TextBox { Location = new Point(12, 12), Size = new Size(360, 20), Name = "txtSearch" };
            lstRecords = new ListBox { Location = new Point(12, 40), Size = new Size(360, 260), Name = "lstRecords", DisplayMember = "FullName" };
            btnOk = new Button { Location = new Point(216, 310), Size = new Size(76, 24), Text = "&OK", Name = "btnOk" };
            btnCancel = new Button { Location = new Point(296, 310), Size = new Size(76, 24), Text = "&Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel };
            txtSearch.TextChanged += (s, e) => FillList();
            lstRecords.DoubleClick += btnOk_Click;
            btnOk.Click += btnOk_Click;
            ClientSize = new Size(384, 346);
            Controls.AddRange(new Control[] { txtSearch, lstRecords, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Name = "FrmQBEntityLookup";
            Load += FrmQBEntityLookup_Load;
        }
    }

    /// <summary>
    /// The record picked in FrmQBEntityLookup.
    /// </summary>
    public class QBEntityLookupRecord
    {
        public string ListId { get; set; }
        public string FullName { get; set; }
    }
}
