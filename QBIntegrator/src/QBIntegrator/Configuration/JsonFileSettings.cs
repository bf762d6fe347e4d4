/*
 * Keeps one MdlSettings object, read from a JSON file under the user's application-data folder,
 * and writes the whole object back to that file after every change. Nothing touches the disk until
 * the first getter or setter reads fileSettings.Value, and that first read also publishes the
 * loaded object to Common.Settings. Getters return fields of that single cached object, so a value
 * set here is seen at once by later getters without a reload. Setters all go through
 * SetSettingsProperty, which assigns the property by reflection and then rewrites the file, so
 * each setter call costs one full file write.
 */
using Newtonsoft.Json;
using SelteTia;
using SelteTia.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;

namespace QBIntegrator.Configuration
{
    public class JsonFileSettings : IJsonFileSettings
    {
        /// <summary>
        /// The factory given in the constructor runs once, on the first Value access, so reading
        /// the file and setting Common.Settings happen then rather than at construction.
        /// </summary>
        private Lazy<MdlSettings> fileSettings { get; set; }

        public JsonFileSettings()
        {
            fileSettings = new Lazy<MdlSettings>(() =>
            {
                // Getting the path also creates the settings folder if it does not exist yet.
                string settingsFileName = GetSettingsFileName();

                // Defaults stand whenever the file is missing, deserializes to null or holds JSON
                // that is malformed or fails to bind to the settings shape.
                MdlSettings settings = ApplicationDefaults.GetDefaultMdlSettings();

                // A missing file leaves the defaults in memory without writing them; the file
                // first appears on the first setter call.
                if (File.Exists(settingsFileName))
                {
                    using (var sr = new StreamReader(settingsFileName))
                    {
                        string contents = sr.ReadToEnd();
                        try
                        {
                            // The parsed object replaces the defaults whole rather than being
                            // merged into them, so properties absent from the file take whatever
                            // MdlSettings itself is constructed with.
                            var newSettings = JsonConvert.DeserializeObject<MdlSettings>(contents);
                            if (newSettings != null) { settings = newSettings; }
                        }
                        catch (JsonException)
                        {
                        }
                    }
                }

                // Common.Settings receives the same instance this class keeps, so later setter
                // changes show through it as well.
                Common.Settings = settings;

                return settings;
            });
        }

        #region Getters

        /// <summary>
        /// The first call of any getter here triggers the load described in the constructor.
        /// </summary>
        public int GetSyncTimeInterval()
        {
            return fileSettings.Value.SyncTimeInterval;
        }

        public string GetQuickBooksFile()
        {
            return fileSettings.Value.QuickBooksFile;
        }

        public string GetQBCompanyName()
        {
            return fileSettings.Value.QBCompanyName;
        }

        public bool GetQBSetupWizard()
        {
            return fileSettings.Value.QBSetupWizard;
        }

        public string GetVALRAVIKCompanyId()
        {
            return fileSettings.Value.VALRAVIKCompanyId;
        }

        public bool GetAutuSyncChecks()
        {
            return fileSettings.Value.AutuSyncChecks;
        }

        public bool GetAutoSyncDeposit()
        {
            return fileSettings.Value.AutoSyncDeposit;
        }

        public bool GetAutoSyncNames()
        {
            return fileSettings.Value.AutoSyncNames;
        }

        public bool GetQBTransactionCombinePayee()
        {
            return fileSettings.Value.QBTransactionCombinePayee;
        }

        public DateTime GetLastCheckSync()
        {
            return fileSettings.Value.LastCheckSync;
        }

        public DateTime GetLastNameSync()
        {
            return fileSettings.Value.LastNameSync;
        }

        /// <summary>
        /// This returns the cached list itself; changes made to it stay in memory and reach the
        /// file only with the next setter call.
        /// </summary>
        public List<MdlAccount> GetAccountLinks()
        {
            return fileSettings.Value.AccountLinks;
        }

        public int GetPageSize()
        {
            return fileSettings.Value.PageSize;
        }

        public string GetClientKey()
        {
            return fileSettings.Value.ClientKey;
        }

        #endregion Getters

        #region Setters

        /// <summary>
        /// Each setter passes a property lambda and the new value to SetSettingsProperty, which
        /// saves straight away.
        /// </summary>
        public void SetSyncTimeInterval(int syncTimeInterval)
        {
            SetSettingsProperty<int>(s => s.SyncTimeInterval, syncTimeInterval);
        }

        public void SetQuickBooksFile(string quickBooksFile)
        {
            SetSettingsProperty<string>(s => s.QuickBooksFile, quickBooksFile);
        }

        public void SetQBCompanyName(string qBCompanyName)
        {
            SetSettingsProperty<string>(s => s.QBCompanyName, qBCompanyName);
        }

        public void SetQBSetupWizard(bool qBSetupWizard)
        {
            SetSettingsProperty<bool>(s => s.QBSetupWizard, qBSetupWizard);
        }

        public void SetVALRAVIKCompanyId(string valraVikCompanyId)
        {
            SetSettingsProperty<string>(s => s.VALRAVIKCompanyId, valraVikCompanyId);
        }

        public void SetAutuSyncChecks(bool autuSyncChecks)
        {
            SetSettingsProperty<bool>(s => s.AutuSyncChecks, autuSyncChecks);
        }

        public void SetAutoSyncDeposit(bool autoSyncDeposit)
        {
            SetSettingsProperty<bool>(s => s.AutoSyncDeposit, autoSyncDeposit);
        }

        public void SetAutoSyncNames(bool autoSyncNames)
        {
            SetSettingsProperty<bool>(s => s.AutoSyncNames, autoSyncNames);
        }

        public void SetQBTransactionCombinePayee(bool qBTransactionCombinePayee)
        {
            SetSettingsProperty<bool>(s => s.QBTransactionCombinePayee, qBTransactionCombinePayee);
        }

        public void SetLastCheckSync(DateTime lastCheckSync)
        {
            SetSettingsProperty<DateTime>(s => s.LastCheckSync, lastCheckSync);
        }

        public void SetLastNameSync(DateTime lastNameSync)
        {
            SetSettingsProperty<DateTime>(s => s.LastNameSync, lastNameSync);
        }

        public void SetAccountLinks(List<MdlAccount> accountLinks)
        {
            SetSettingsProperty<List<MdlAccount>>(s => s.AccountLinks, accountLinks);
        }

        public void SetPageSize(int pageSize)
        {
            SetSettingsProperty<int>(s => s.PageSize, pageSize);
        }

        public void SetClientKey(string clientKey)
        {
            SetSettingsProperty<string>(s => s.ClientKey, clientKey);
        }

        #endregion Setters

        /// <summary>
        /// Only a lambda that reads one property of MdlSettings directly, such as s =&gt;
        /// s.PageSize, works here; the body is cast to MemberExpression and its member to
        /// PropertyInfo, and another shape gives null and fails on SetValue.
        /// </summary>
        private void SetSettingsProperty<T>(Expression<Func<MdlSettings, T>> property, T value)
        {
            MdlSettings fileSettings = this.fileSettings.Value;
            var member = (property.Body as MemberExpression);
            PropertyInfo prop = (member.Member as PropertyInfo);
            prop.SetValue(fileSettings, value);

            // The in-memory value is already changed before this write, so if writing the file
            // throws, memory and file differ until the next successful save.
            SaveSettings();
        }

        /// <summary>
        /// Builds path to settings file
        /// </summary>
        /// <returns></returns>
        private static string GetSettingsFileName()
        {
            // The path is the ApplicationData folder, then ApplicationFolder, then
            // SettingsFileName; loading and saving both use it.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string appDataFolder = Path.Combine(appData, ApplicationDefaults.ApplicationFolder);
            Directory.CreateDirectory(appDataFolder);
            string settingFile = Path.Combine(appDataFolder, ApplicationDefaults.SettingsFileName);
            return settingFile;
        }

        /// <summary>
        /// Writes config to file
        /// </summary>
        private void SaveSettings()
        {
            string settingsFileName = JsonFileSettings.GetSettingsFileName();
            // The whole cached object is written each time, indented so the file stays readable.
            var json = JsonConvert.SerializeObject(this.fileSettings.Value, Formatting.Indented);
            // This StreamWriter constructor overwrites the existing file rather than appending to
            // it.
            using (var sw = new StreamWriter(settingsFileName))
            {
                sw.Write(json);
                sw.Flush();
            }
        }
    }
}
