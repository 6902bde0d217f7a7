/*
 * Defines a postal activity that only fixes the activity type and job type to Postal, inheriting
 * everything else from Activity.
 */
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.Data;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utility;
using BrareTra.RALNOTEC.Validation;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    public class PostalActivity : Activity
    {
        public override ActivityTypes ActivityType
        {
            get
            {
                return ActivityTypes.Postal;
            }
        }

        public override PAJobType JobType
        {
            get
            {
                return PAJobType.Postal;
            }
        }
    }

}
