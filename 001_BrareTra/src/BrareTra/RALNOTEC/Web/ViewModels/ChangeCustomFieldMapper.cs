/*
 * Copies a CustomFieldValue into the view model used to change one custom field, including that
 * field's selectable values sorted for display.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels {
	using System;
	using System.Linq;
	using BrareTra.RALNOTEC.DataLayer;
	using BrareTra.RALNOTEC.Common;
	using BrareTra.RALNOTEC.Models;

	public class ChangeCustomFieldMapper : BaseModelMapper<ChangeCustomFieldViewModel, CustomFieldValue> {
		private ICustomFieldService m_fieldService;

		public ChangeCustomFieldMapper ( ICustomFieldService fieldService ) {
			m_fieldService = fieldService;
		}

		/// <summary>
		/// Fills existingModel from domainModel, throwing ArgumentNullException if either is null.
		/// </summary>
		public override void MapToModel ( ChangeCustomFieldViewModel existingModel, CustomFieldValue domainModel ) {
			if ( existingModel == null ) throw new ArgumentNullException( "existingModel" );
			if ( domainModel == null ) throw new ArgumentNullException( "domainModel" );

			existingModel.FieldId = domainModel.FieldId;
			existingModel.FieldType = domainModel.FieldType;
			existingModel.Caption = domainModel.Caption;
			// Nullable ids are copied only when set, so a null leaves the view model's current
			// value (0 on a new instance) unchanged.
			if ( domainModel.ParentValueId != null ) existingModel.ParentValueId = (int)domainModel.ParentValueId;
			if ( domainModel.SelectedValueId != null ) existingModel.SelectedValueId = (int)domainModel.SelectedValueId;
			// Each value becomes a new ChangeFieldValueViewModel, sorted by Description, and the
			// result replaces any list already on the view model.
			existingModel.ValuesList = domainModel.ValuesList
				.Select( v => new ChangeFieldValueViewModel {
					ParentValueId = v.ParentValueId,
					ValueId = v.ValueId,
					Code = v.Code,
					Description = v.Description,
					Modifier = v.Modifier
				} )
				.OrderBy( f => f.Description )
				.ToList();
		}

	}
}
