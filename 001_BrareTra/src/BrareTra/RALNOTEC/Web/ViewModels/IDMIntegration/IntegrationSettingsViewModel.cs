/*
 * Carries a task's integration switch and upload schedule settings, of which only the upload
 * frequency is validated.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models.Resources;

namespace BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration
{
    public class IntegrationSettingsViewModel
    {
        public int TaskId { get; set; }

        public bool IntegrationEnabled { get; set; }

        public bool UploadEnabled { get; set; }

        public string UploadDestination { get; set; }

        /// <summary>
        /// Accepted values run from 60 to 2880 (60 * 24 * 2) inclusive; outside that range, the
        /// error message comes from the InvalidUploadFrequency resource.
        /// </summary>
        [Range(60, 60 * 24 * 2, ErrorMessageResourceName = "InvalidUploadFrequency", ErrorMessageResourceType = typeof(IDMIntegrationSettings))]
        public int UploadFrequency { get; set; }

        public DateTime NextUploadAttempt { get; set; }

        public DateTime LastUploadAttempt { get; set; }

        public string DeviceFilter { get; set; }
    }
}
