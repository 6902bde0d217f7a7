/*
 * Holds the auto-update settings stored through SettingsBlob: an on/off flag, a version, a
 * download address with optional custom credentials, and an hour window. Validate checks that both
 * window bounds are valid hours of the day.
 */
using System;
using BrareTra.RALNOTEC.GlobalResources;
namespace BrareTra.RALNOTEC.Models
{
    public class AutoUpdateSettings : SettingsBlob<AutoUpdateSettings>
    {
        #region Propetries

        public bool Enabled { get; set; }

        public string Version { get; set; }

        public int FromHours { get; set; }

        public int ToHours { get; set; }

        public string DownloadUrl { get; set; }

        public bool UseCustomUrl { get; set; }

        public string CustomUrlUserName { get; set; }

        public string CustomUrlPassword { get; set; }

        #endregion // Propetries

        #region Validate Settings

        public override ValidateResult Validate()
        {
            ValidateResult result = new ValidateResult();

            // Each bound is checked on its own, so both can add the same 0 to 23 range error, and
            // values such as 24 or -1 fail.
            if (FromHours < 0 || FromHours > 23)
            {
                result.AddError(String.Format(ValidationRuleStrings.ErrorInvalidRange, 0, 23));
            }

            if (ToHours < 0 || ToHours > 23)
            {
                result.AddError(String.Format(ValidationRuleStrings.ErrorInvalidRange, 0, 23));
            }

            return result;
        }

        #endregion // Validate Settings
    }
}
