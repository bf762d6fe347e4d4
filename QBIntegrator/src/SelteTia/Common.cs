/*
 * Static facade over application configuration and shared helpers. Each property reads or writes
 * through to Configuration.AppConfig, using its Instance for read-only values. The settable state
 * (Settings, StopAutoSync, NeedleNamePrefixes, NeedleApiUser, PublicClientApp) lives in
 * AppConfig's static members, so every caller sees the same process-wide values. The remaining
 * methods forward unchanged to extension methods or helper classes and add no logic of their own.
 */
using Microsoft.Identity.Client;
using Newtonsoft.Json.Linq;
using QBIntegrator.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Configuration;

namespace SelteTia
{
	public class Common
	{
		#region Static Configuration
		/// <summary>
		/// This field is held directly in this class rather than in AppConfig. NeedleRestAPI turns
		/// it into the base address of every request, so it must hold an absolute URL before the
		/// first call or the Uri constructor throws.
		/// </summary>
		[Obsolete("Use Application Configuration Instead")]
		public static string NeedleApiBaseUrl;

		/// <summary>
		/// StatusCode of a QuickBooks response that succeeded.
		/// </summary>
		public const int StatusCodeOK = 0;
		
		#endregion Static Configuration

		#region Static Values from Configuration/Settings
		public static string ApplicationName => Configuration.AppConfig.Instance.ApplicationName;

		public static string QuickBookVersion => Configuration.AppConfig.Instance.QuickBookVersion;

		public static string XMLEncoding => Configuration.AppConfig.Instance.XMLEncoding;

		/// <summary>
		/// AppSettings.GetSettings assigns this and AppSettings.SaveSettings writes it to disk,
		/// skipping the write while it is null.
		/// </summary>
		public static MdlSettings Settings { get => Configuration.AppConfig.Settings; set => Configuration.AppConfig.Settings = value; }

		/// <summary>
		/// AppSettings.SaveSettings sets this back to false each time it runs.
		/// </summary>
		public static bool StopAutoSync { get => Configuration.AppConfig.StopAutoSync; set => Configuration.AppConfig.StopAutoSync = value; }

		public static List<Needles.MdlPrefix> NeedleNamePrefixes { get => Configuration.AppConfig.NeedleNamePrefixes; set => Configuration.AppConfig.NeedleNamePrefixes = value; }
		/// <summary>
		/// ValravikApiNameTransaction reads AccessToken from this on every call, so it must be
		/// assigned before any of those calls.
		/// </summary>
		public static QBIntegrator.Models.Valravik.Login.MdlLogin NeedleApiUser { get => Configuration.AppConfig.NeedleApiUser; set => Configuration.AppConfig.NeedleApiUser = value; }
		public static IPublicClientApplication PublicClientApp { get => Configuration.AppConfig.PublicClientApp; set => Configuration.AppConfig.PublicClientApp = value; }

		public static string CurrentVersion => Configuration.AppConfig.Instance.CurrentVersion;

		public static string SignInProxy => Configuration.AppConfig.Instance.SignInProxy;

		public static string IntegrationId => Configuration.AppConfig.Instance.IntegrationId;
		#endregion Static Values from Configuration/Settings


		/// <summary>
		/// Writes a QuickBooks or system message to the application log; severity "Error" and
		/// "System Error" log as errors.
		/// </summary>
		public static void ApplicationLog(string message, string detail, string severity)
		{
			// The severity test is an exact, case-sensitive match, so "error" or "Error " logs at
			// Info level. The message and detail are joined with one space, so an empty detail
			// leaves a trailing space.
			var log = log4net.LogManager.GetLogger(typeof(Common));
			if (severity == "Error" || severity == "System Error")
				log.Error(message + " " + detail);
			else
				log.Info(message + " " + detail);
		}

		#region Moved to StringExtensions
		/// <summary>
		/// Because of extension syntax, a null source is passed on to the extension rather than
		/// failing here; the same holds for the other forwarders below.
		/// </summary>
		public static string Truncate(string source, int length)
		{
			return source.Truncate(length);
		}

		public static string FormatPartyName(string name, int referenceID)
		{
			return name.FormatPartyName(referenceID);
		}

		public static string FormatPartyNameAddTwice(string name, int referenceID)
		{
			return name.FormatPartyNameAddTwice(referenceID);
		}

		public static string GetValidFIN(string source)
		{
			return source.GetValidFIN();
		}
		#endregion Moved to StringExtensions

		#region Moved to JsonExtensions

		/// <summary>
		/// The extension is spelled TryParseJson; jObject receives whatever that extension assigns.
		/// </summary>
		public static bool TryParseJSON(string json, out JObject jObject)
		{
			return json.TryParseJson(out jObject);
		}

		#endregion Moved to JsonExtensions

		#region Moved to ValidationHelper
		public static Boolean IsNumeric(char pch, String strControlText, bool scale)
		{
			return Helpers.ValidationHelper.IsNumeric(pch, strControlText, scale);
		}
		#endregion Moved to ValidationHelper

		#region Moved to SecurityHelper

		public static string EncryptString(string Message)
		{
			return Message.EncryptString();
		}

		public static string DecryptString(string Message)
		{
			return Message.DecryptString();
		}

		public static string Base64Encode(string plainText)
		{
			return plainText.Base64Encode();
		}

		public static string Base64Decode(string base64EncodedData)
		{
			return base64EncodedData.Base64Decode();
		}

		#endregion Moved to SecurityHelper

		#region Moved to PhoneHelper
		public static string GetFaxNumber(List<Needles.MdlPhone> phones)
		{
			return Helpers.PhoneHelper.GetFaxNumber(phones);
		}

		public static string GetMobileNumber(List<Needles.MdlPhone> phones)
		{
			return Helpers.PhoneHelper.GetMobileNumber(phones);
		}

		public static string GetFirstNumber(bool IsPerson, List<Needles.MdlPhone> phones)
		{
			return Helpers.PhoneHelper.GetFirstNumber(IsPerson, phones);
		}

		public static string GetSecondNumber(bool IsPerson, List<Needles.MdlPhone> phones)
		{
			return Helpers.PhoneHelper.GetSecondNumber(IsPerson, phones);
		}
		#endregion Moved to PhoneHelper
	}


}
