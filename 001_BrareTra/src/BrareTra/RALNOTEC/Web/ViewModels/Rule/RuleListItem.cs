namespace BrareTra.RALNOTEC.Web.ViewModels.Rule
{
    using System.Collections.Generic;

    using BrareTra.RALNOTEC.Models;

    public class RuleListItem
    {
        public int RuleID { get; set; }

        /// <summary>RuleID under the name the rule screen (RuleController.ListContains) gives it.</summary>
        public int Id { get { return RuleID; } }

        public string Name { get; set; }

        /// <summary>
        /// Every rule type on offer, carried with each row so the list can show the rule's own
        /// RuleType among them.
        /// </summary>
        public IEnumerable<RuleType> RuleTypes { get; set; }

        public int RuleType { get; set; }

        public int Order { get; set; }

        public bool Enabled { get; set; }

        public bool StopProcessing { get; set; }

        public bool IsCompletedRule { get; set; }

        /// <summary>What follows the rule: the next rule, or no further processing (RuleController.RuleOptions).</summary>
        public List<System.Web.Mvc.SelectListItem> PostActionDropDown { get; set; }

        /// <summary>What follows the row below's rule; of the last row, what becomes of the job (the post actions).</summary>
        public IEnumerable<System.Web.Mvc.SelectListItem> SecondPostActionDropDown { get; set; }
    }
}
