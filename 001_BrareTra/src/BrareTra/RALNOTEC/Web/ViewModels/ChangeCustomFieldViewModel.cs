namespace BrareTra.RALNOTEC.Web.ViewModels {
	using System;
	using System.Collections.Generic;
	using BrareTra.RALNOTEC.Models;

	public class ChangeCustomFieldViewModel {

		/// <summary>
		/// ValuesList starts empty so a field with no values can still be enumerated.
		/// </summary>
		public ChangeCustomFieldViewModel () {
			ValuesList = new List<ChangeFieldValueViewModel>();
		}

		public int FieldId { get; set; }
		public int LinkParentId { get; set; }
		public int LinkChildId { get; set; }
		public PACustomFieldType FieldType { get; set; }
		public String Caption { get; set; }
		/// <summary>
		/// Zero means no id was copied, because the mapper skips null ids.
		/// </summary>
		public Int32 ParentValueId { get; set; }
		public Int32 SelectedValueId { get; set; }
		public Int32 NewValueId => SelectedValueId;
		public String NonValidatedValue { get; set; }
		public String Code { get; set; }
		/// <summary>
		/// The field's place among the job's fields and the name of the value chosen, as the job's
		/// custom field edit (JobController.CommitCustomFields) posts them with the value's id.
		/// </summary>
		public Int32 Position { get; set; }
		public String Name { get; set; }

		public List<ChangeFieldValueViewModel> ValuesList { get; set; }

		/// <summary>The field as the held job editor posts it (FieldId).</summary>
		public Models.CustomField.CustomFieldIds CustomFieldId {
			get { return (Models.CustomField.CustomFieldIds)FieldId; }
			set { FieldId = (int)value; }
		}

		/// <summary>The value typed for the field (NonValidatedValue).</summary>
		public String Value {
			get { return NonValidatedValue; }
			set { NonValidatedValue = value; }
		}

	}
}
