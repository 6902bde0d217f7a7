using BrareTra.RALNOTEC.Models;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
		/// <summary>
		/// View model class for entering and displaying the job custom field search criteria.
		/// </summary>
		public class JobCustomFieldSearchCriteriaViewModel
		{
				/// <summary>
				/// The custom fields caption.
				/// </summary>
				public string FieldCaption { get; set; }

				/// <summary>
				/// The custom field identifier.
				/// </summary>
				public int FieldId { get; set; }

				/// <summary>
				/// The unique identifier of the field value selected in the search criteria.
				/// </summary>
				public int? SelectedValueId { get; set; }

				/// <summary>
				/// A copy of custom field value selected, excluding the parent field value prefix text,
				/// in the search criteria.
				/// </summary>
				public string SelectedValueCaption { get; set; }

				/// <summary>
				/// The text to search by for field values.
				/// </summary>
				public string ValueSearchText { get; set; }

				/// <summary>
				/// The custom fields child caption.
				/// </summary>
				public string ChildFieldCaption { get; set; }

				/// <summary>
				/// The custom child field identifier.
				/// </summary>
				public int ChildFieldId { get; set; }

				/// <summary>
				/// The unique identifier of the child field value selected in the search criteria.
				/// </summary>
				public int? SelectedChildValueId { get; set; }

				/// <summary>
				/// A copy of the child field value selected, excluding the parent field value prefix text,
				/// in the search criteria.
				/// </summary>
				public string SelectedChildValueCaption { get; set; }

				/// <summary>
				/// The text to search by for child field values.
				/// </summary>
				public string ChildValueSearchText { get; set; }

				/// <summary>
				/// Returns true if the field has criteria.
				/// </summary>
				public bool HasCriteria
				{
						// SelectedValueId is nullable, so a null id compares as false and does not
						// count as criteria. An empty search string is not null and does count.
						// With FieldId 0 the result is always false.
						get { return FieldId > 0 && (SelectedValueId > 0 || ValueSearchText != null); }
				}


				/// <summary>
				/// Returns true if the child field has criteria.
				/// </summary>
				public bool HasChildCriteria
				{
						// This applies the same rule as HasCriteria to the child field. It does
						// not depend on the parent field, so a child criterion can count on its
						// own even when the parent has none.
						get { return ChildFieldId > 0 && (SelectedChildValueId > 0 || ChildValueSearchText != null); }
				}
		}
}
