/*
 * View model for a selectable parameter that keeps the Selected flag on its list items in step
 * with SelectedOption. Either property can be set first: each setter re-marks the items, so the
 * flags end up matching whatever was assigned last.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterSelectableViewModel : BaseReportParameterViewModel
    {

        private string _selectedOption;
        private List<SelectListItem> _selectableOptions;

        public string SelectedOption
        {
            get
            {
                return _selectedOption;
            }
            set
            {
                _selectedOption = value;
                // Options may not be set yet, so a null list is skipped here and marked later by
                // the other setter.
                SelectableOptions?.ForEach(x => x.Selected = x.Value == value);
            }
        }

        public string SelectedOptionLocalized
        {
            get
            {
                // Gives an empty string when there is no list, but null when the list has no item
                // matching SelectedOption.
                return SelectableOptions == null ? "" : SelectableOptions.FirstOrDefault(x => x.Value == SelectedOption)?.Text;
            }
        }

        public List<SelectListItem> SelectableOptions
        {
            get
            {
                return _selectableOptions;
            }
            set
            {
                _selectableOptions = value;
                // Marks the item whose Value equals the current SelectedOption, for when the
                // selection was set before the list.
                _selectableOptions?.ForEach(x => x.Selected = x.Value == SelectedOption);
            }
        }

        public override ReportParameterKind ParameterType
        {
            get
            {
                return ReportParameterKind.Selectable;
            }
        }
    }
}
