/*
 * Holds the auto-update settings that a page edits: whether updates are on, a version, a from/to
 * time window and the download source, which may be a custom URL with its own user name and
 * password.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.Web.Infrastructure;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    public class AutoUpdateSettingsViewModel
    {
        #region Properties

        public bool Enabled { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// FromDate and ToDate carry the same hint: no UTC conversion and the hours-only format
        /// option.
        /// </summary>
        [DateTimeHint(ConvertUTC = false, Option = PADateTimeFormatOption.HoursOnly)]
        public DateTime FromDate { get; set; }

        [DateTimeHint(ConvertUTC = false, Option = PADateTimeFormatOption.HoursOnly)]
        public DateTime ToDate { get; set; }

        public string DownloadUrl { get; set; }

        public bool UseCustomUrl { get; set; }

        public string CustomUrlUserName { get; set; }

        public EncryptedPasswordViewModel CustomUrlPassword { get; set; }

        /// <summary>
        /// Nullable, so it can hold no result at all besides true or false.
        /// </summary>
        public bool? DetectResult { get; set; }

        #endregion
    }
}
