/*
 * Describes one selectable custom field value, with its parent value link and cost modifier.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels {
	using System;
	using BrareTra.RALNOTEC.Models;

	public class ChangeFieldValueViewModel {

		public Int32 ParentValueId { get; set; }
		public Int32 ValueId { get; set; }
		public String Code { get; set; }
		public String Description { get; set; }
		public CostModifier Modifier { get; set; }
		
		/// <summary>
		/// ConstrainedText fields show the value's Code; every other field type shows its
		/// Description.
		/// </summary>
		public String Display ( PACustomFieldType fieldType ) {
			if ( fieldType == PACustomFieldType.ConstrainedText ) return Code;
			else return Description;
		}

		public ChangeFieldValueViewModel () {

		}

	}
}
