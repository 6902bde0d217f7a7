/*
 * Holds the single TrackOnlyListed flag for the application index view.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Application
{
    public class IndexViewModel
    {
        #region Private Properties

        /// <summary>
        /// Starts as true, so a new instance reports true until something sets it.
        /// </summary>
        private bool trackOnlyListed = true;

        #endregion //Private Properties

        #region Public Properties

        public bool TrackOnlyListed
        {
            get { return trackOnlyListed; }
            set { trackOnlyListed = value; }
        }

        #endregion //Public Properties
    }
}
