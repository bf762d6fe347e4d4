/*
 * Settings model saved and loaded through its AppSettings<MdlSettings> base. The constructor's
 * values are what Load returns when no readable file exists, and they stay in place for properties
 * absent from the file.
 */
using System;
using System.Collections.Generic;

namespace SelteTia
{
	public class MdlSettings : AppSettings<MdlSettings>
	{
		public MdlSettings()
		{
			SyncTimeInterval = 30;
			QBSetupWizard = false;
			QuickBooksFile = "";
			QBCompanyName = "";
			// Both sync marks default to seven days before construction, in local time.
			LastCheckSync = DateTime.Now.AddDays(-7);
			LastNameSync = DateTime.Now.AddDays(-7);
			AccountLinks = new List<MdlAccount>();
			PageSize = 25;
		}

		public int SyncTimeInterval { get; set; }

		public string QuickBooksFile { get; set; }

		public string QBCompanyName { get; set; }

		public bool QBSetupWizard { get; set; }

		public string VALRAVIKCompanyId { get; set; }

		/// <summary>
		/// The JSON key follows this spelling, so renaming the property drops the value saved in
		/// existing files.
		/// </summary>
		public bool AutuSyncChecks { get; set; }

		public bool AutoSyncDeposit { get; set; }

		public bool AutoSyncNames { get; set; }

		public bool QBTransactionCombinePayee { get; set; }

		public DateTime LastCheckSync { get; set; }

		public DateTime LastNameSync { get; set; }

		public List<MdlAccount> AccountLinks { get; set; }

		public int PageSize { get; set; }

		public string ClientKey { get; set; }
	}

	public class MdlAccount
	{
		public string ValueCode { get; set; }

		public string CreditAccount { get; set; }

		public string DebitAccount { get; set; }
	}
}
