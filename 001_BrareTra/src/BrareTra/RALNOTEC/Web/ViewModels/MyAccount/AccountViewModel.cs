/*
 * Carries the data for the account settings page: the primary email, linked Google accounts, PIN
 * or card details, remaining black-and-white and color balances, the allowance type, and date and
 * time display preferences. Both email fields are checked by validation attributes whose error
 * messages come from the Index resource class.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.RALNOTEC.WebResources.Account;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web.WebPages;

namespace BrareTra.RALNOTEC.Web.ViewModels.MyAccount
{
	public class AccountViewModel
	{
		[EmailAddressPA(ErrorMessageResourceType = typeof(Index), ErrorMessageResourceName = nameof(Index.EmailAddressError))]
		public string PrimaryEmail { get; set; }

        /// <summary>
        /// Holds several addresses in one string, so it is checked as a list by EmailAddressList
        /// rather than by the single-address EmailAddressPA check.
        /// </summary>
        [EmailAddressList(ErrorMessageResourceType = typeof(Index), ErrorMessageResourceName = nameof(Index.EmailAddressListError))]
        public string GoogleAccounts { get; set; }
        
        public bool HasPINOrCard { get; set; }

        public string PINPasswordLabel { get; set; }

        public string PINLabel { get; set; }

        public string PIN { get; set; }

		public decimal RemainingBWBalance { get; set; }

		public decimal RemainingColorBalance { get; set; }

        public PAAllowanceType AllowanceType { get; set; }
        
        public bool UseDefaultDateTime { get; set; }

        public string DateFormat { get; set; }

        public List<string> DateFormatList { get; set; }

        public bool Use24HourClock { get; set; }

        public bool Supports12HourClock { get; set; }

	    /// <summary>
	    /// Parsed with InvariantCulture so the month-first order is fixed whatever the server
	    /// culture is; the value is always January 20, 2017 at 14:45.
	    /// </summary>
	    public DateTime TestDate => DateTime.Parse("1/20/2017 2:45 PM", CultureInfo.InvariantCulture);




	}
}
