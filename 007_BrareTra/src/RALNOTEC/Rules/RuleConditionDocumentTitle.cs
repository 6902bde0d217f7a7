/*
 * Matches the rule's string value against a document title. The title comes from the browser when
 * the criteria carry one, and otherwise from the job's DocumentTitle property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BrareTra.RALNOTEC.Core;
using BrareTra.RALNOTEC.Evaluation;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    public class RuleConditionDocumentTitle : RuleConditionImplString
    {
        #region [ Implementation : RuleSupplier ]

        internal override bool Evaluate(RuleCriteria criteria)
        {
            // A blank configured string fails the condition before any title is looked at.
            if (criteria == null || string.IsNullOrWhiteSpace(this.StringValue)) return false;

	        if (criteria.Browser == null)
	        {
		        if (criteria.DocumentProperties == null || criteria.DocumentProperties.Count == 0)
		        {
			        // With no document properties at all, the check runs against an empty title
			        // instead of failing.
			        return this.EvaluateValue(string.Empty);
		        }

		        var documentTitle = criteria.DocumentProperties.FirstOrDefault(d => d.Key == PAJobProperty.DocumentTitle);
		        
		        // When no DocumentTitle entry exists, FirstOrDefault returns the default pair, and
		        // the condition fails without comparing anything.
		        return !documentTitle.Equals(default(KeyValuePair<PAJobProperty, string>)) && this.EvaluateValue(documentTitle.Value);
	        }

	        // A browser with a null title is evaluated as an empty string.
	        var title = criteria.Browser?.Title ?? string.Empty;
	        return this.EvaluateValue(title);

		}
		#endregion [ Implementation : RuleSupplier ]
	}
}
