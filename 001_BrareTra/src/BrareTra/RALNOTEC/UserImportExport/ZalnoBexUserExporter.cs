using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using System.IO;
using System.Globalization;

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
			currencyInfo.Add (user.BWAllowanceBalance.ToString ("N", CultureInfo.CurrentCulture.NumberFormat));
			currencyInfo.Add (user.ColorAllowanceBalance.ToString ("N", CultureInfo.CurrentCulture.NumberFormat));
			currencyInfo.Add (user.BWAdditionalBalance.ToString ("N", CultureInfo.CurrentCulture.NumberFormat));
			currencyInfo.Add (user.ColorAdditionalBalance.ToString ("N", CultureInfo.CurrentCulture.NumberFormat));
			// The nested joins flatten into one tab-separated line: five identity fields, then four
			// balances. Tabs inside a field would shift the columns.
			writer.WriteLine (String.Join ("\t", new String[] {
				user.UniqueKey,
				user.UserName,
				user.PIN,
				user.CardData,
				user.AccountNo,
				String.Join("\t", currencyInfo),
			}));
		}
	}
}
