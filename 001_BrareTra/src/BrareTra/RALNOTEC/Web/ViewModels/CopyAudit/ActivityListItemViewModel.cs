/*
 * List row for one copy-audit activity, holding its type, name, page cost and authentication type.
 * It turns these into the text shown in the pricing column.
 */
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.Web.Code.Extensions;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class ActivityListItemViewModel
    {
        ActivityTypes activityType;
        string name;
        decimal bwPageCost;
        AuthentTypes authentType;

        public ActivityTypes ActivityType
        {
            get => activityType;
            set => activityType = value;
        }

        public string Name
        {
            get => name;
            set => name = value;
        }

        public decimal BWPageCost
        {
            get => bwPageCost;
            set => bwPageCost = value;
        }

        public AuthentTypes AuthentType
        {
            get => authentType;
            set => authentType = value;
        }

        public string Pricing
        {
            get
            {
                // && binds tighter than ||, so "Configure" is shown when the cost is zero, or when
                // there is no authentication and the type is scan or fax.
                if (this.BWPageCost == 0 || this.AuthentType == AuthentTypes.None && this.ActivityType.IsScanOrFax())
                    return "Configure";
                else
                {
                    // "C4" gives a currency with four decimals in the current culture. Under
                    // en-US, a cost of 0.0125 with AuthentType None gives "$0.0125 | Default".
                    if (this.AuthentType == AuthentTypes.None)
                        return $"{BWPageCost.ToString("C4")} | Default";
                    return $"{BWPageCost.ToString("C4")}";
                }
            }
        }

        public ActivityListItemViewModel()
        {
        }
    }
}
