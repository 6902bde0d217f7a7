/*
 * Carries a device's network settings for a form. MAC and IP formats are checked by custom
 * attributes and both timeouts are bounded. The side-pulse choices are produced from a fixed
 * resource set on every read rather than being stored.
 */
using BrareTra.RALNOTEC.CopyAuditModels.Resources;
using BrareTra.Web.Infrastructure;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class NCASettingsViewModel
    {
        [MACAddress(ErrorMessageResourceType = typeof(NCAActivity), ErrorMessageResourceName = "ValidMACAddress")]
        public string MACAddress { get; set; }
        [IPAddress(ErrorMessageResourceType = typeof(NCAActivity), ErrorMessageResourceName = "ValidIPAddress")]
        public string IPAddress { get; set; }
        /// <summary>
        /// Range bounds are inclusive: 1 and 60 pass, 0 or 61 fail.
        /// </summary>
        [Range(1, 60, ErrorMessageResourceType = typeof(NCAActivity), ErrorMessageResourceName = "ValidCommTimeout")]
        public int CommTimeout { get; set; }
        [Range(1, 1800, ErrorMessageResourceType = typeof(NCAActivity), ErrorMessageResourceName = "ValidInactivityTimeout")]
        public int InactivityTimeout { get; set; }
        /// <summary>
        /// Holds the selected key, which should match a Value in SidePulsesList.
        /// </summary>
        public string SidePulses { get; set; }
        /// <summary>
        /// Rebuilt on each read by projecting every side-pulse resource to its Description as text
        /// and its Key as value. It has no setter, so nothing posted back lands here.
        /// </summary>
        public List<SelectListItem> SidePulsesList
        {
            get
            {
                return RALNOTEC.CopyAuditModels.SidePulse.AllSidePulseResources.Select(s => new SelectListItem
                {
                    Text = s.Description,
                    Value = s.Key
                }).ToList();
            }
        }
        public bool HideUserBalance { get; set; }
    }
}
