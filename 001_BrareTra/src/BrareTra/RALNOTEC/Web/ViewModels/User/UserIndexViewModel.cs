using System;
using System.Web;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using System.Web.Mvc.Html;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// The view model for the user index
    /// </summary>
    public class UserIndexViewModel
    {
        /// <summary>
        /// The network type.
        /// </summary>
        public Int32 NetworkType;
    }
}
