using System;
using System.Web;
using BrareTra.RALNOTEC.BusinessRules.BusinessLogic;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using System.Web.Mvc.Html;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Common.Security;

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
