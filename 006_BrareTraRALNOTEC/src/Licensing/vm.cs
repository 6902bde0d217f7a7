/*
 * Keeps one license's details and maps licensing connector keys to copier types in both
 * directions. A single static dictionary serves both lookups: key to type through a direct lookup,
 * type to key through a scan of its entries. Instance properties hold the license fields, and most
 * of them can only be set from inside the assembly.
 */
namespace BrareTra.RALNOTEC.Licensing
{
	using System;
	using System.DirectoryServices.AccountManagement;
	using System.Linq;
	using System.Net.NetworkInformation;
	using System.Xml.Linq;
	using NI = System.Net.NetworkInformation;
	using System.Collections.Generic;
	using BrareTra.RALNOTEC.Models;

	internal sealed class vm
    {
		#region Licensed Features Mapping (Connectors to LicensedFeatures)
		/// <summary>
		/// The static constructor runs before any static member is first used, so both lookup
		/// methods always see the filled dictionary.
		/// </summary>
		static vm()
		{
			connectorKeyToCopierType = new Dictionary<string, PACopierType>
			{
				[PALicenseConnectors.KONICAEMBEDDED] =  PACopierType.KonicaEmbedded,
				[PALicenseConnectors.HPEMBEDDED] = PACopierType.HPEmbedded,
				[PALicenseConnectors.LEXMARKEMBEDDED] = PACopierType.LexmarkEmbedded,
				[PALicenseConnectors.RICOHEMBEDDED] = PACopierType.RicohEmbedded,
				[PALicenseConnectors.SHARPEMBEDDED] = PACopierType.SharpEmbedded,
				[PALicenseConnectors.XEROXEMBEDDED] = PACopierType.XeroxEmbedded,
                [PALicenseConnectors.KYOCERAEMBEDDED] = PACopierType.KyoceraEmbedded,
                [PALicenseConnectors.COPYAUDITTOUCH] = PACopierType.CopyAuditTouch
			};
		}
		/// <summary>
		/// A key that is not in the map returns default(PACopierType), which is the enum's zero
		/// value. A null key makes ContainsKey throw ArgumentNullException.
		/// </summary>
		public static PACopierType ConnectorKeyToCopierType(string key)
		{
			if (connectorKeyToCopierType.ContainsKey(key))
			{
				return connectorKeyToCopierType[key];
			}

			return default(PACopierType);
		}

		/// <summary>
		/// The scan takes the first entry whose value matches. When no entry matches,
		/// FirstOrDefault returns a default KeyValuePair whose Key is null, so an unmapped type
		/// gives null.
		/// </summary>
		public static string CopierTypeToConnectorKey(PACopierType copierType)
		{
			var copierTypeKeyPair = connectorKeyToCopierType.Where(k => k.Value == copierType).FirstOrDefault();
			return copierTypeKeyPair.Key;
		}

		#endregion

		public static string UnlicensedKey => null;

		public string LicenseKey { get; internal set; }

		public string Company { get; internal set; }

		public string Reseller { get; internal set; }

		public string MACAddress { get; internal set; }

		public string HostName { get; internal set; }

		public PALicenseFeatures Features { get; internal set; }

		public int NumberOfUsers { get; internal set; }

		public List<vl> Connectors { get; internal set; }

		public DateTime? DateExpires { get; internal set; }

		public DateTime DateIssued { get; internal set; }

		public int LicensedDays { get; internal set; }

		public DateTime LastNotified { get; set; }

		/// <summary>
		/// InvalidHost starts as true and stays true until internal code sets it.
		/// </summary>
		public bool InvalidHost { get; internal set; } = true;
       
        public bool SupportsEmbedded => true;

		public int DaysToFix => 0;

		public int DaysInvalid => 0;

		public int DaysRemaining => 0;

		public bool IsUnlicensed => true;

		public bool IsOffline => true;

		public bool IsOnline => true;

		public bool IsTrial => true;

		public bool UnlimitedUsers => true;

		public bool LicenseInvalid => true;

		public int UsersActivated { get; internal set; }

		public DateTime? DateActivated { get; internal set; }

		public DateTime? DateLastValidated { get; internal set; }

		public bool AnyUsersRemaining => true;

		public int GetConnectorSeatCount(PACopierType copierType)
		{
			return 0;
		}

		public bool FromXml(string licenseXml, string licenseInfoXml)
		{
			return true;
		}

		public XDocument InfoToXml()
		{
			return null;
		}

		public vk Validate(bool validateHost = false)
		{
			return null;
		}

		#region Define License

		List<vl> GetConnectors()
		{
			return null;
		}

		int NumUsers()
		{
			return 0;
		}

		bool IsIPAddress(string s)
		{
			return true;
		}

		void AddIpsFromString(string s)
		{ }

		void AddConnectorsFromFeatureString(string featuresString)
		{ }

		#endregion

		/// <summary>
		/// The static constructor fills this field, and the two lookup methods only read it.
		/// </summary>
		private static Dictionary<string, PACopierType> connectorKeyToCopierType;

	}
}
