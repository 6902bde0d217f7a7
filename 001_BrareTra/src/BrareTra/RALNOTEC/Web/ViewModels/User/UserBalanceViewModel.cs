using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    /// <summary>
    /// One row of a user's balances (the edit page's Balances tab): what it is, its amount and when
    /// the user was last changed.
    /// </summary>
    public class UserBalanceViewModel
    {
        /// <summary>Standard for a balance the profile's allowance grants; None for an additional one.</summary>
        public PAAllowanceType AllowanceType { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
        public DateTime DateModified { get; set; }

        /// <summary>
        /// The user's four balances: black and white and colour, each of the allowance and additional.
        /// </summary>
        public static List<UserBalanceViewModel> ListFor(Models.User user)
        {
            var balances = new List<UserBalanceViewModel>();
            Action<PAAllowanceType, string, decimal> add = (type, description, value) =>
                balances.Add(new UserBalanceViewModel { AllowanceType = type, Description = description, Value = value, DateModified = user.DateModified });
            add(PAAllowanceType.Standard, "Black and white allowance", user.BWAllowanceBalance);
            add(PAAllowanceType.Standard, "Colour allowance", user.ColorAllowanceBalance);
            add(PAAllowanceType.None, "Black and white additional", user.BWAdditionalBalance);
            add(PAAllowanceType.None, "Colour additional", user.ColorAdditionalBalance);
            return balances;
        }
    }
}
