using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// The workflows a rule action can hand a job to, by id (BaseRuleActionMapper names the action after its workflow).
    /// This version has no workflows, so the cache holds none and no id is found.
    /// </summary>
    public class WorkflowCache
    {
        private static readonly WorkflowCache Cache = new WorkflowCache();
        private readonly Dictionary<int, Workflow> _workflows = new Dictionary<int, Workflow>();

        public static WorkflowCache Get()
        {
            return Cache;
        }

        public Workflow GetWorkflowById(int id)
        {
            Workflow workflow;
            return _workflows.TryGetValue(id, out workflow) ? workflow : null;
        }
    }

    public class Workflow
    {
        public string WorkflowName { get; set; }
    }
}
