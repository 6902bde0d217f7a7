/*
 * Collects one owner's custom field change entries; CustomFields starts as an empty list rather
 * than null.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels {
	using System.Collections.Generic;
	using BrareTra.RALNOTEC.Models;

	public class ChangeCustomFieldsViewModel {

		public ChangeCustomFieldsViewModel () {
			CustomFields = new List<ChangeCustomFieldViewModel>();
		}

		public int OwnerId { get; set; }
		public List<ChangeCustomFieldViewModel> CustomFields { get; set; }

	}
}
