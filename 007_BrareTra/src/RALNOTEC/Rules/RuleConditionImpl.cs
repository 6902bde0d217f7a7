/*
 * Abstract base for rule conditions, marked NotMapped so Entity Framework does not map it, plus an
 * object-match variant. Each concrete condition declares its allowed operators and implements an
 * internal Evaluate against RuleCriteria. The base constructor sets CustomFieldID to zero. The
 * object variant builds one static list of operators, Is and IsNot, in its static constructor.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Rules
{
    [NotMapped]
    public abstract class RuleConditionImpl : RuleCondition
    {
        private RuleConditionType mConditionType;

        public abstract IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get;
        }

        public virtual string ConditionName
        {
            get
            {
                return null;
            }
        }

        protected RuleConditionImpl()
        {
            base.CustomFieldID = 0;
        }

        public override ValidateResult Validate()
        {
            return null;
        }

        internal abstract bool Evaluate(RuleCriteria criteria);
    }

    public abstract class RuleConditionImplObject : RuleConditionImpl
    {
        /// <summary>
        /// Shared by all object conditions and filled once by the static constructor, before the
        /// first instance or static access.
        /// </summary>
        private static List<RuleOperatorType> validOperators;

        public override IReadOnlyList<RuleOperatorType> ValidOperators
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The getter returns zero and the setter ignores its value.
        /// </summary>
        public int MatchToObjectId
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        protected RuleConditionImplObject()
        {
        }

        public override ValidateResult Validate()
        {
            return null;
        }

        static RuleConditionImplObject()
        {
            RuleConditionImplObject.validOperators = new List<RuleOperatorType>
			{
				RuleOperatorType.Is,
				RuleOperatorType.IsNot
			};
        }
    }
}
