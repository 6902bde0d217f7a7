using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    abstract class BaseEvaluator
    {
        protected RuleResults _results;
        protected RuleCriteria _criteria;

        public BaseEvaluator(RuleResults results, RuleCriteria criteria)
        {
            _results = results;
            _criteria = criteria;
        }

        public abstract void EvaluateAll(RuleProcessingMode mode = RuleProcessingMode.Full);
        public abstract void EvaluateCustomFields();
        public abstract void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full);

        public PATrackOption CurrentTrackOption
        {
            get
            {
                return _criteria.TrackOption;
            }
            // First value wins: once TrackOption leaves Unspecified, later sets are ignored, so a
            // later rule cannot override an earlier one.
            set
            {
                if (_criteria.TrackOption == PATrackOption.Unspecified)
                    _criteria.TrackOption = value;
            }
        }

        /// <summary>
        /// Unspecified counts as tracked, so only an explicit non-Yes option (such as No) returns
        /// false.
        /// </summary>
        public bool IsJobTracked()
        {
            //if tracked, don't set anything
            if (CurrentTrackOption == PATrackOption.Yes)
                return true;
            //if it's not set return means no specified action, track=unclassified
            if (CurrentTrackOption == PATrackOption.Unspecified)
                return true;

            return false;
        }

        //Called if a rule condition sets the 'Don't track this job' action
        public void SetJobCancelled(PAJobCancellationReason reason)
        {
            //treat it like any other policy restriction, regardless if trusted client or not. 
            //Note: cancellation could be due to various reasons: import error, rule condition or action

            _criteria.CurrentStatus = PAJobProcessingStatus.Cancelled;
            // Status is written to both the criteria and the results so both stay in step; the
            // reason is kept only on the criteria.
            _criteria.CancelReason = reason;
            _results.JobStatus = PAJobProcessingStatus.Cancelled;
        }
    }
}
