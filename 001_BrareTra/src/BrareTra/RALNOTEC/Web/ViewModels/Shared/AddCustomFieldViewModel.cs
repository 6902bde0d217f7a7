using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    /// <summary>
    /// The custom fields, with their lookup values, to choose for pending jobs before they are saved
    /// as jobs (the pending job screen's update all).
    /// </summary>
    public class AddCustomFieldViewModel
    {
        public AddCustomFieldViewModel(ICustomFieldService repository)
        {
            Fields = repository.GetAllFields().Select(f => new ChangeCustomFieldViewModel
            {
                FieldId = f.FieldId,
                FieldType = f.FieldType,
                Caption = f.Caption,
                ValuesList = repository.GetFieldValues(f.FieldId, 0)
                    .Select(v => new ChangeFieldValueViewModel { ValueId = v.ValueId, ParentValueId = v.ParentValueId, Code = v.Code, Description = v.Description }).ToList()
            }).ToList();
        }

        public List<ChangeCustomFieldViewModel> Fields { get; set; }
    }
}
