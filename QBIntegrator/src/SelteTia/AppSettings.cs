/*
 * Persists settings as JSON files. The static AppSettings class ties the MdlSettings model to a
 * fixed per-user path: it loads that file into Common.Settings and saves Common.Settings back to
 * it. The generic AppSettings<T> base does the file work, serializing either itself or a given
 * object. It falls back to a new T() when the file is missing or malformed.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace SelteTia
{
	public static class AppSettings
	{

		public static void SaveSettings()
		{
			// StopAutoSync is cleared on every call, even when Settings is null and nothing is
			// written.
			Common.StopAutoSync = false;
			var fileName = AppSettings<MdlSettings>.GetFileName();
			if (Common.Settings != null)
			{
				Common.Settings.Save(fileName);
			}

		}

		public static void GetSettings()
		{

			var fileName = AppSettings<MdlSettings>.GetFileName();
			Common.Settings = AppSettings<MdlSettings>.Load(fileName);
		}


	}

	public class AppSettings<T> where T : new()
	{
		private const string DEFAULT_FILENAME = "settings.json";

		/// <summary>
		/// Serializes the runtime object, so on an MdlSettings instance all its properties are
		/// written, not only those of this base.
		/// </summary>
		public void Save(string fileName = DEFAULT_FILENAME)
		{
			File.WriteAllText(fileName, JsonConvert.SerializeObject(this));
		}

		public static void Save(T pSettings, string fileName = DEFAULT_FILENAME)
		{
			File.WriteAllText(fileName, JsonConvert.SerializeObject(pSettings));
		}

		public static T Load(string fileName = DEFAULT_FILENAME)
		{
			T settings = new T();
			if (File.Exists(fileName))
			{
				// If the file holds the JSON literal null, this can return null rather than the
				// defaults. A malformed file, as a stopped write leaves it, keeps the defaults.
				try
				{
					settings = JsonConvert.DeserializeObject<T>(File.ReadAllText(fileName));
				}
				catch (JsonException)
				{
				}
			}
			return settings;
		}

		public static string GetFileName()
		{
			var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Valravik");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, "SelteTia.json");
		}
	}
}
