using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels;
using NLog;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Gives pending jobs the custom field values chosen for them, which saves them as jobs: all of
    /// them (no search filter is kept between requests) or those listed.
    /// </summary>
    public class ParameterUpdateManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ICustomFieldService _repository;

        private readonly IJobService _jobService = new JobService();

        public ParameterUpdateManager()
            : this(new CustomFieldService())
        {
        }

        public ParameterUpdateManager(ICustomFieldService repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// All pending jobs; fields is left as the fields that were given a value.
        /// </summary>
        public ValidateResult BatchUpdateJobsBySearchFilter(ref List<ChangeCustomFieldViewModel> fields)
        {
            return _jobService.CommitAllPendingJobs(ToValues(ref fields));
        }

        /// <summary>
        /// The pending jobs listed; fields is left as the fields that were given a value.
        /// </summary>
        public ValidateResult BatchUpdateJobsByCriteriaIDList(List<int> pendingJobIds, ref List<ChangeCustomFieldViewModel> fields)
        {
            return _jobService.BulkCreateJobFromPending(pendingJobIds, ToValues(ref fields));
        }

        /// <summary>
        /// The outcome, with the fields set, is told in the log under the user who asked for it.
        /// </summary>
        public void BroadcastJobUpdateResults(ValidateResult result, List<ChangeCustomFieldViewModel> fields, User user)
        {
            Logger.Info("{0} set {1} on pending jobs: {2}", user == null ? "?" : user.NetworkName,
                string.Join(", ", fields.Select(f => f.FieldId + "=" + (f.Code ?? f.NonValidatedValue))),
                result.Success ? "saved" : result.ToString());
        }

        /// <summary>
        /// A chosen lookup value (SelectedValueId) is read from the field's values, else the typed
        /// value is taken as the code.
        /// </summary>
        private List<CustomFieldValue> ToValues(ref List<ChangeCustomFieldViewModel> fields)
        {
            fields = (fields ?? new List<ChangeCustomFieldViewModel>()).Where(f => f.SelectedValueId > 0 || !string.IsNullOrEmpty(f.NonValidatedValue)).ToList();
            var values = new List<CustomFieldValue>();
            foreach (var field in fields)
            {
                var value = field.SelectedValueId > 0 ? _repository.GetFieldValue(field.SelectedValueId) : new CustomFieldValue { FieldId = field.FieldId, Code = field.NonValidatedValue };
                field.Code = value.Code;
                values.Add(value);
            }
            return values;
        }
    }
}
