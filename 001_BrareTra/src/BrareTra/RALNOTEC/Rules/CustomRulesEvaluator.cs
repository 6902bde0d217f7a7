using System.Collections.Generic;
using System.Data.Entity;
using BrareTra.RALNOTEC.BL;
using BrareTra.RALNOTEC.Logging;
using BrareTra.RALNOTEC.Data;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Services;
using BrareTra.RALNOTEC.ReportingCalculator;
using System.Runtime.CompilerServices;
#if NETFRAMEWORK
using BrareTra.NGXSlimClient;
#endif

namespace BrareTra.RALNOTEC.Rules
{
    internal class CustomRulesEvaluator : BaseEvaluator
    {
        private List<Models.Rule> rules;

        public override void EvaluateCustomFields()
        {
        }

        public override void EvaluateCosting(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
        }

        public override void EvaluateAll(RuleProcessingMode mode = RuleProcessingMode.Full)
        {
        }
    }
}
