/*
 * Rebuilds a job search model's custom field search entries from the fields the custom field
 * service returns, keeping the values already posted. PopulateModel swaps the model's list for a
 * fresh one built in PopulateCustomFieldSearches. It needs the five-argument constructor, since
 * only that one sets customFieldService.
 */
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Hardwired;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class JobSearchCriteriaHelper
    {
        private readonly IUserService userService;
        private readonly IPrinterService printerService;
        private readonly IGroupService groupService;
        private readonly ICustomFieldService customFieldService;
        private readonly ICompanyService companyService;

        public JobSearchCriteriaHelper() { }

        public JobSearchCriteriaHelper(IUserService userService, IPrinterService printerService, IGroupService groupService, ICustomFieldService customFieldService, ICompanyService companyService)
        {
            this.userService = userService;
            this.printerService = printerService;
            this.groupService = groupService;
            this.customFieldService = customFieldService;
            this.companyService = companyService;
        }

        /// <summary>
        /// model.CustomFieldSearches must not be null, as it is searched directly. An empty list
        /// keeps only fields that have a list of values.
        /// </summary>
        public void PopulateModel(JobSearchCriteriaViewModel model)
        {
            model.CustomFieldSearches = PopulateCustomFieldSearches(model.CustomFieldSearches);
        }

        private List<JobCustomFieldSearchCriteriaViewModel> PopulateCustomFieldSearches(List<JobCustomFieldSearchCriteriaViewModel> customFieldSearches)
        {
            var model = new List<JobCustomFieldSearchCriteriaViewModel>();
            var fields = this.customFieldService.GetCustomFields(false, false);
            // CustomField and CustomGroup usages pass both filters, so such a field is listed
            // once, under users, and skipped under printers.
            var userFields = fields.Where(c => CustomFieldUsage.CustomField.IsRelatedTo(c.RefersTo) || CustomFieldUsage.CustomUser.IsRelatedTo(c.RefersTo) || CustomFieldUsage.CustomGroup.IsRelatedTo(c.RefersTo));
            var printerFields = fields.Where(c => CustomFieldUsage.CustomField.IsRelatedTo(c.RefersTo) || CustomFieldUsage.CustomPrinter.IsRelatedTo(c.RefersTo) || CustomFieldUsage.CustomGroup.IsRelatedTo(c.RefersTo));

            foreach (var field in userFields.Where(c => c.PAInternalQueryField == null))
            {
                // Matching is by the field's id, as a posted entry holds a field object of its own.
                var selectedField = customFieldSearches.FirstOrDefault(c => c.CustomField?.FieldId == field.FieldId);
                // A field gets an entry if it was posted or has a list of values. A posted field
                // keeps its SearchValue; an unposted list field starts with null. For example, an
                // unposted free-text field is dropped.
                if (selectedField != null || field.HasListOfValues)
                    model.Add(new JobCustomFieldSearchCriteriaViewModel(field) { SearchValue = selectedField != null ? selectedField.SearchValue : null });
            }

            // Contains compares field objects, so the duplicate check holds because both queries
            // filter the same fields list.
            foreach (var field in printerFields.Where(c => c.PAInternalQueryField == null && !userFields.Contains(c)))
            {
                var selectedField = customFieldSearches.FirstOrDefault(c => c.CustomField?.FieldId == field.FieldId);
                if (selectedField != null || field.HasListOfValues)
                    model.Add(new JobCustomFieldSearchCriteriaViewModel(field) { SearchValue = selectedField != null ? selectedField.SearchValue : null });
            }

            // Entries come in the order of fields, all user-related fields first, then
            // printer-only ones.
            return model;
        }
    }
}
