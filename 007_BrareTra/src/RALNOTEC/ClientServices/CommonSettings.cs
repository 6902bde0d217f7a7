/*
 * Holds settings shared by clients in a serializable object. Its two enum properties are ignored
 * by XmlSerializer and are written instead as integer elements under their own names, through
 * hidden companion properties.
 */
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;
using System.ComponentModel;
using System;

namespace BrareTra.RALNOTEC.ClientServices
{
    [Serializable]
    public class CommonSettings
    {
        private static CommonSettings _settings;
         
        public string PINLabel { get; set; }
        public string PINPasswordLabel { get; set; }
        public short NumberDecimalPlaces { get; set; }
        public string SystemLocale { get; set; }
        public DateTimePreference DefaultTimePrefs { get; set; }
        [XmlIgnore]
        public PAPercentageModifierOption PercentageModifierOption { get; set; }
        
        /// <summary>
        /// The int casts let any integer from the XML through, including values that no member of
        /// the enum defines.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlElement("PercentageModifierOption")]
        public int PercentageModifierOptionSerialize
        {
            get { return (int)PercentageModifierOption; }
            set { PercentageModifierOption = (PAPercentageModifierOption)value; }
        }

        [XmlIgnore]
        public PANetworkType NetworkType { get; set; }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlElement("NetworkType")]
        public int NetworkTypeSerialize
        {
            get { return (int)NetworkType; }
            set { NetworkType = (PANetworkType)value; }
        }
        public bool UseReleaseCodes { get; set; }
        public bool AllowAnonymousRelease { get; set; }

        /// <summary>
        /// XmlSerializer calls this constructor before it reads any elements, so both release flags
        /// stay true unless the XML supplies them.
        /// </summary>
        public CommonSettings()
        {
            UseReleaseCodes = true;
            AllowAnonymousRelease = true;
        }
    }
}
