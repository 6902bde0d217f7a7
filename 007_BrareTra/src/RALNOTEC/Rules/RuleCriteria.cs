using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// holds a bunch of info that the rule engine needs to make decisions about how a job will be treated
    /// </summary>
    internal class RuleCriteria
    {
        private Models.Job job;
        private bool securingJob;
        private bool suppressPopup;
        private Models.Application app;
        private Models.SystemSettings settings;
        private Models.Computer computer;
        private Models.PAJobProcessingStage stage;
        private List<Models.Group> printerGroups;
        private List<Models.Group> userGroups;
        private List<Models.Rule> customRules;
        /// <summary>
        /// holds a reference to a single instance of the Rule Criteria, which future instances of the class
        /// can refer to
        /// </summary>
        internal static RuleCriteria defaultInstance;
        /// <summary>
        /// The job being operated on
        /// </summary>
        public Models.Job Job
        {
            // NoInlining keeps this accessor as its own call that the JIT never folds into the
            // caller. The same attribute is on every member of this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// determines if the service is currently monitoring this job's progress through the stages
        /// </summary>
        public bool SecuringJob
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// determines if the send to user popup is displayed
        /// </summary>
        public bool SuppressPopup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the application the print job is printed from
        /// </summary>
        public Models.Application App
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// holds a reference to the system settings
        /// </summary>
        public Models.SystemSettings Settings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the computer that is running this job
        /// </summary>
        public Models.Computer Computer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the processing stage of this print job
        /// </summary>
        public Models.PAJobProcessingStage Stage
        {
            // Stage reads as default(Models.PAJobProcessingStage) and never as null, so callers
            // cannot use null to tell whether a stage was set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Models.PAJobProcessingStage);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the list of printer groups that the printer is a member of
        /// </summary>
        public List<Models.Group> PrinterGroups
        {
            // PrinterGroups, UserGroups and CustomRules can read as null, so callers should check
            // for null before they enumerate them or call Count.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the list of user groups that the user is a member of
        /// </summary>
        public List<Models.Group> UserGroups
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// the list of custom rules that are defined at the system level
        /// </summary>
        public List<Models.Rule> CustomRules
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// Constructs a new instance of rule criteria
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuleCriteria()
        {
        }
        /// <summary>
        /// IsAllowed is static and takes no arguments, so its answer never depends on any one job's
        /// criteria.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAllowed()
        {
            return true;
        }
        /// <summary>
        /// Create can return null, so callers must check the result before they read any property
        /// on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuleCriteria Create()
        {
            return null;
        }
        /// <summary>
        /// Reset is static and shares scope with defaultInstance, so it acts on state that every
        /// caller shares and not on one set of criteria.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Reset()
        {
        }
    }
}
