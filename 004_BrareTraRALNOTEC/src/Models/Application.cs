using System;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Data model of an application used by printers in BrareTra.
    /// </summary>
    public class Application : BasicRulesOwner, IModelValidate
    {
        int _applicationId = 0;
        string _processName = String.Empty;
        string _description = String.Empty;
        /// <summary>
        /// Defaults to None, so a new application tracks nothing until a track option is set.
        /// </summary>
        PATrackOption _trackOption = PATrackOption.None;
        PAAppBehaviorFlags _behaviors = PAAppBehaviorFlags.None;
        /// <summary>
        /// Null is meaningful here: it marks an application with no cost modification.
        /// </summary>
        CostModifier _costModifier = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public Application() : base()
        {
        }

        /// <summary>
        /// The Application Id (defined by the developer)
        /// </summary>
        public int ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }

        /// <summary>
        /// The process name (defined by the user)
        /// </summary>
        public string ProcessName
        {
            set { _processName = value; }
            get { return _processName; }
        }

        /// <summary>
        /// A description of the application (user-defined)
        /// </summary>
        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }

        /// <summary>
        /// Defines what should be tracked for the application. 
        /// </summary>
        public PATrackOption TrackOption
        {
            set { _trackOption = value; }
            get { return _trackOption; }
        }

        /// <summary>
        /// Behaviour flags for the application; None by default, so no behaviour is set until flags
        /// are assigned.
        /// </summary>
        public PAAppBehaviorFlags BehaviorFlags
        {
            set { _behaviors = value; }
            get { return _behaviors; }
        }

        /// <summary>
        /// The <see cref=CostModifier/> for this Applcication. null if no cost modification is configured. (Read-only, admin only.)
        /// </summary>
        public CostModifier CostModifier
        {
            // The setter is internal, so only this assembly can assign or clear the cost modifier.
            internal set { _costModifier = value; }
            get { return _costModifier; }
        }

        /// <summary>
        /// Validate this object's properties. Returns list of validation rules considered invalid.
        /// </summary>
        /// <returns></returns>
        public ValidateResult Validate()
        {
            // No rules are checked yet; every application validates with an empty result.
            return new ValidateResult();
        }
    }
}
