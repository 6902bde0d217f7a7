using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Rule;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The rules screen's enable toggle and order change (issue 9).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>A rule made on the screen: jobs from the computer are not held.</summary>
        private int RuleForComputer(string name, string computer, int order = 1)
        {
            Controller<RuleController>().Create(new RuleViewModel
            {
                Name = name, RuleOrder = order, Enabled = true,
                Conditions = new List<RuleConditionViewModel> { new RuleConditionViewModel { ConditionType = NorlaRiaConditionType.ComputerName, Operator = NorlaRiaOperatorType.Is, StringToMatch = computer } },
                Actions = new List<RuleActionViewModel> { new RuleActionViewModel { ActionType = NorlaRiaActionType.DoNotHold } }
            });
            return _kernel.Get<IRuleService>().GetRules().Single(r => r.Name == name).CustomRuleId;
        }

        private bool NotHeld(string computer)
        {
            return _kernel.Get<IRuleService>().ProcessRulesForJob(new JobSubmission { ComputerName = computer },
                PAJobProcessingStage.JobInitialization, PAJobProcessingStage.JobSave).IgnoreSecureHold;
        }

        [Fact]
        public void RuleDisabledOnTheRulesScreenNoLongerApplies()
        {
            int id = RuleForComputer("Lab", "LAB-PC");

            var listed = (List<RuleListItem>)((PartialViewResult)Controller<RuleController>().UpdateEnabledStatus(id, false)).Model;
            Assert.False(listed.Single().Enabled);
            Assert.False(NotHeld("LAB-PC"));

            Controller<RuleController>().UpdateEnabledStatus(id, true);
            Assert.True(NotHeld("LAB-PC"));
        }

        [Fact]
        public void RuleIsMovedUpOnTheRulesScreen()
        {
            RuleForComputer("Lab", "LAB-PC");
            int office = RuleForComputer("Office", "DESK-1", 2);

            Controller<RuleController>().ChangeOrder(office, "up");

            var listed = (List<RuleListItem>)((PartialViewResult)Controller<RuleController>().RuleList(new PagingInfo())).Model;
            Assert.Equal(new[] { "Office", "Lab" }, listed.Select(r => r.Name));
        }
    }
}
