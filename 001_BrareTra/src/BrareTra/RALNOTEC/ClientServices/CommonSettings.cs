/*
 * Holds the client settings shared across the application, in a form that XmlSerializer can read
 * and write. The two enum-valued settings are skipped by the serializer. Each one is instead
 * written as an integer through a hidden companion property whose element keeps the enum's own
 * name. On reading, the companion setter converts the number back to the enum and drops any number
 * that is not a defined member.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using BrareTra.RALNOTEC.Models;
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Xml.Serialization;

	[Serializable]
	public class CommonSettings
	{
		private short _numberDecimalPlaces;

		private string _systemLocale;

		public bool AllowAnonymousRelease
		{
			get;
			set;
		}

		public DateTimePreference DefaultTimePrefs
		{
			get;
			set;
		}

		public string PINLabel
		{
			get;
			set;
		}

		public string PINPasswordLabel
		{
			get;
			set;
		}

		[XmlIgnore]
		public PAPercentageModifierOption PercentageModifierOption
		{
			get;
			set;
		}

		/// <summary>
		/// Hidden from designers and IntelliSense, so callers use the enum property while the XML
		/// shows a number.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("PercentageModifierOption")]
		public int PercentageModifierOptionSerialize
		{
			get
			{
				return (int)this.PercentageModifierOption;
			}
			set
			{
				// An undefined number, such as 99 when no member has that value, is ignored. The
				// property keeps its previous value, which is the default on a fresh instance.
				if (Enum.IsDefined(typeof(PAPercentageModifierOption), value))
				{
					this.PercentageModifierOption = (PAPercentageModifierOption)value;
				}
			}
		}

		[XmlIgnore]
		public PANetworkType NetworkType { get; set; }

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[XmlElement("NetworkType")]
		public int NetworkTypeSerialize
		{
			get
			{
				return (int)this.NetworkType;
			}
			set
			{
				// Follows the same rule as PercentageModifierOptionSerialize: a number not defined
				// in PANetworkType leaves NetworkType unchanged.
				if (Enum.IsDefined(typeof(PANetworkType), value))
				{
					this.NetworkType = (PANetworkType)value;
				}
			}
		}

		public short NumberDecimalPlaces
		{
			get
			{
				return this._numberDecimalPlaces;
			}
			set
			{
				this._numberDecimalPlaces = value;
			}
		}

		public string SystemLocale
		{
			get
			{
				return this._systemLocale;
			}
			set
			{
				this._systemLocale = value;
			}
		}

		public bool UseReleaseCodes
		{
			get;
			set;
		}

		/// <summary>
		/// XmlSerializer requires a public parameterless constructor.
		/// </summary>
		public CommonSettings()
		{
		}
	}
}
