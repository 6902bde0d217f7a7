namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System.Collections.Generic;

    using BrareTra.RALNOTEC.Models;

    public class RuleListItem
    {
        public int RuleID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Every rule type on offer, carried with each row so the list can show the rule's own
        /// RuleType among them.
        /// </summary>
        public IEnumerable<NorlaRiaType> RuleTypes { get; set; }

        public int RuleType { get; set; }

        public int Order { get; set; }

        public bool Enabled { get; set; }

        public bool StopProcessing { get; set; }

        public bool IsCompletedRule { get; set; }
    }
}
