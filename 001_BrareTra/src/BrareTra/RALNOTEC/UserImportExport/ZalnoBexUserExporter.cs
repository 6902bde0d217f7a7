using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.IO;
using BrareTra.RALNOTEC.Utilities;

namespace BrareTra.RALNOTEC.UserImportExport {
	/// <summary>
	/// Basic ZalnoBex User Export
	/// </summary>
	public class ZalnoBexUserExporter : BaseUserExporter {

		public ZalnoBexUserExporter () { }

		public ZalnoBexUserExporter (DataLayer.IUserService userService) : base (userService) { }

		/// <summary>
		/// Writes user data to the export file
		/// </summary>
		protected override void Write (User user, StreamWriter writer) {
			List<String> currencyInfo = new List<String> ();
			currencyInfo.Add (user.CurrencyBalance1.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance2.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance3.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance4.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			// The nested joins flatten into one tab-separated line: five identity fields, then four
			// balances. Tabs inside a field would shift the columns.
			writer.WriteLine (String.Join ("\t", new String[] {
				user.UserNumber,
				user.Username,
				user.Pin,
				user.CardNumber,
				user.AccessIdNumber,
				String.Join("\t", currencyInfo),
			}));
		}
	}
}
