/*
 * Carries one row of the application list: the id, process name, track option, BW and color cost
 * modifiers, and a modifier string. These are plain get/set properties that ListItemMapper fills.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Application
{
    public class ListItemViewModel
    {
        #region Private Variables

        private int applicationId;
        private string processName;
        private PATrackOption trackOption;
        /// <summary>
        /// When filled by ListItemMapper, this is 0 unless the BW price option is Fixed and a price
        /// is stored.
        /// </summary>
        private decimal bwModifier;
        private decimal colorModifier;
        private string modifier;

        #endregion //Private Variables

        #region Public Properties

        public int ApplicationId
        {
            get { return applicationId; }
            set { applicationId = value; }
        }

        public string ProcessName
        {
            get { return processName; }
            set { processName = value; }
        }

        public PATrackOption TrackOption
        {
            get { return trackOption; }
            set { trackOption = value; }
        }

        /// <summary>
        /// UIHint("Cost") tells ASP.NET MVC to render this value with the template named "Cost"
        /// rather than the default decimal one.
        /// </summary>
        [UIHint("Cost")]
        public decimal BWModifier
        {
            get { return bwModifier; }
            set { bwModifier = value; }
        }

        [UIHint("Cost")]
        public decimal ColorModifier
        {
            get { return colorModifier; }
            set { colorModifier = value; }
        }

        public string Modifier
        {
            get { return modifier; }
            set { modifier = value; }
        }

        #endregion //Public Properties
        
    }
}
