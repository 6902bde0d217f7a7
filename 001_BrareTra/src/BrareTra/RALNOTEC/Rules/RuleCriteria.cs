using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using System.Data.Entity;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Carries the inputs the rules are checked against: the job, where it came from, the current
    /// processing stage, the group memberships of the printer and user, and the custom rules to
    /// apply.
    /// </summary>
    class RuleCriteria
    {
        Job job;
        public Job Job { get { return job; } set { job = value; } }
        /// <summary>
        /// The job's counted pages, units and costs (all zero until the job has been priced).
        /// </summary>
        public JobCalculations Calculations { get; set; }
        bool securing_job;
        public bool SecuringJob { get { return securing_job; } set { securing_job = value; } }
        bool suppress_popup;
        public bool SuppressPopup { get { return suppress_popup; } set { suppress_popup = value; } }
        Application app;
        public Application App { get { return app; } set { app = value; } }
        SystemSettings settings;
        public SystemSettings Settings { get { return settings; } set { settings = value; } }
        Computer computer;
        public Computer Computer { get { return computer; } set { computer = value; } }
        PAJobProcessingStage stage;
        /// <summary>
        /// Stage at which the rules are being run. RuleResults.ProcessedToStage only records how
        /// far processing has got.
        /// </summary>
        public PAJobProcessingStage Stage { get { return stage; } set { stage = value; } }
        List<Group> usgrp;
        public List<Group> PrinterGroups { get { return usgrp; } set { usgrp = value; } }
        List<Group> ugrp;
        public List<Group> UserGroups { get { return ugrp; } set { ugrp = value; } }
        List<Rule> ruls;
        public List<Rule> CustomRules { get { return ruls; } set { ruls = value; } }
        /// <summary>
        /// When the rules started running; the time and day-of-week conditions compare against it.
        /// </summary>
        public System.DateTime RulesStarted { get; set; }
        /// <summary>
        /// The time the day-of-week condition checks: when the rules started.
        /// </summary>
        public System.DateTime CheckTime { get { return RulesStarted; } }

        /// <summary>
        /// Whether the job's user is among the ids (isIn) or not among them (!isIn).
        /// </summary>
        internal bool CheckUserValid(List<int> userIds, bool isIn)
        {
            return userIds.Contains(job.UserId) == isIn;
        }
    }
}
