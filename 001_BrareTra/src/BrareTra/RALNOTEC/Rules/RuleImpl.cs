using System.ComponentModel.DataAnnotations.Schema;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// NotMapped keeps Entity Framework from treating this subclass as its own stored type.
    /// </summary>
    [NotMapped]
    public class RuleImpl : Rule
    {
        /// <summary>
        /// Every rule counts as met and executable, and Execute reports success without acting;
        /// typeOnly does not change the result.
        /// </summary>
        internal bool ConditionsAreMet(RuleCriteria criteria)
        {
            return true;
        }

        internal bool ShouldExecute(RuleCriteria criteria)
        {
            return true;
        }

        internal bool Execute(RuleResults results, RuleCriteria criteria, NorlaRiaActionType? typeOnly = null)
        {
            return true;
        }
    }
}
