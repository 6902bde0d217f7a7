/*
 * Summarises a user's balances for display by copying them from a User.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.Shared {
	using System;
	using BrareTra.RALNOTEC.Models;

	/// <summary>
	/// Represents balance information in a view model.
	/// </summary>
	public class BalanceViewModel {

		/// <summary>
		/// A null user leaves every property at its default; UseBalances is true only when
		/// TotalBalance is above zero, so a balance of 0 gives false.
		/// </summary>
		public void MapFrom ( User user ) {
			if ( user != null ) {
				this.UseBalances = user.TotalBalance > 0m;
				this.AllowanceType = user.AllowanceType;
				this.TotalBWBalance = user.TotalBWBalance(true);
				this.TotalColorBalance = user.TotalColorBalance(true);
			}
		}

		public Boolean UseBalances { get; set; }
		public PAAllowanceType AllowanceType { get; set; }
		public Decimal TotalBWBalance { get; set; }
		public Decimal TotalColorBalance { get; set; }

	}
}
