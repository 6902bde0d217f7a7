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

		/// <summary>
		/// Writes user data to the export file
		/// </summary>
		protected override void Write (User user, StreamWriter writer) {
			List<String> currencyInfo = new List<String> ();
			List<String> customDataInfo = new List<String> ();
			currencyInfo.Add (user.CurrencyBalance1.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance2.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance3.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			currencyInfo.Add (user.CurrencyBalance4.ToString ("N", CurrencyUtils.Currency.NumberFormat));
			// When CustomData is null the custom columns are left out entirely, so that row has
			// fewer tab-separated fields than rows that have custom data.
			if (user.CustomData != null) {
				for (int i = 0; i < Users.NumberOfIdentificationCodes; i++) {
					// CustomData must hold at least Users.NumberOfIdentificationCodes entries or
					// this indexing fails.
					customDataInfo.Add (user.CustomData[i]);
				}
			}

			// The nested joins flatten into one tab-separated line: five identity fields, four
			// balances, then the codes. Tabs inside a field would shift the columns.
			writer.WriteLine (String.Join ("\t", new String[] {
				user.UserNumber,
				user.Username,
				user.Pin,
				user.CardNumber,
				user.AccessIdNumber,
				String.Join("\t", currencyInfo),
				String.Join("\t", customDataInfo),
			}));
		}
	}
}
