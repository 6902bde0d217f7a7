/*
 * Holds view models for searching and editing secure jobs, plus the mapper between the edit form
 * and the SecureJob record. The mapper registers its member maps once, in a static constructor, so
 * they exist before any instance maps anything. Each mapper instance holds the settings, the
 * queue, custom-field and user services, and the admin flag its caller supplies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using SecureJobResource = BrareTra.RALNOTEC.Models.Resources.SecureJob;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.Web.ViewModels.SecureJobs
{
    public class JobSearchCriteriaViewModel
    {
        /// <summary>
        /// Backing field that starts at true, so a newly built criteria object searches only
        /// releasable jobs unless a caller clears it.
        /// </summary>
        private bool _releasableOnly = true;
        public int SubmittedByUserId { get; set; }
        public int SubmittedToQueueId { get; set; }
        public bool ReleasableOnly
        {
            get { return _releasableOnly; }
            set { _releasableOnly = value; }
        }
        public PADateRangeType RangeType { get; set; }
        public DateTime CustomFromDate { get; set; }
        public DateTime CustomToDate { get; set; }
        public int ReleaseQueueId { get; set; }
    }

    public class EditViewModel
    {
        public int SecureJobId { get; set; }
        public string DocumentName { get; set; }
        public int ReleaseCount { get; set; }
        public int MaxReleaseCount { get; set; }
        public bool IsUniversal { get; set; }
        public bool CanEditReleaseOptions { get; set; }
        public bool UseReleaseCodes { get; set; }

        /// <summary>
        /// A release code longer than 50 characters fails validation, with its message taken from
        /// the ValidReleaseCode entry of the SecureJob resources.
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "ValidReleaseCode", ErrorMessageResourceType = typeof(SecureJobResource))]
        public string ReleaseCode { get; set; }
        
        public string SubmittedTo { get; set; }
        public bool ShowServerInfo { get; set; }
        public string QueueServerName { get; set; }
        public string PayloadPath { get; set; }
        public string SubmittedFrom { get; set; }
        public DateTime DateSubmitted { get; set; }
        public DateTime DateExpires { get; set; }
        public JobSubmission JobDetails { get; set; }

        public NavigationHeaders TopMenu { get; set; }

        public ChangeCustomFieldsViewModel CustomFieldsEdit { get; set; }
    }


    public class SecureJobEditMapper : BaseModelMapper<EditViewModel, SecureJob>
    {
        private readonly Models.SecureSettings _settings;
        private readonly IQueueService _queueService;
        private readonly ICustomFieldService _customFieldService;
        private readonly IUserService _userService;
        /// <summary>
        /// Whether the current user is an administrator, fixed when the mapper is constructed.
        /// </summary>
        private readonly bool _isAdmin;

        /// <summary>
        /// Runs once, before the type is first used, so both map registrations happen a single time
        /// however many mappers are created.
        /// </summary>
        static SecureJobEditMapper()
        {
            SafeMapper.CreateMap<SecureJob, EditViewModel>();

            // JobDetails is excluded when an edited form is mapped back onto a SecureJob, so the
            // job's submission details are left as they are.
            SafeMapper.CreateMap<EditViewModel, SecureJob>()
                .ForMember(m => m.JobDetails, opt => opt.Ignore());
        }

        public SecureJobEditMapper(Models.SecureSettings settings, IQueueService queueService, ICustomFieldService fieldService, IUserService userService, bool isAdmin)
        {
            _settings = settings;
            _queueService = queueService;
            _customFieldService = fieldService;
            _userService = userService;
            _isAdmin = isAdmin;
        }

        public override void MapToModel(EditViewModel existingModel, SecureJob domainModel)
        {
            // A null record leaves the existing model untouched.
            if (domainModel == null)
            {
                return;
            }
        }
    }
}
