/*
 * Renders an ORDER BY item that sorts on an aggregate of a column. GetOrderBy takes the expression
 * from HandleAggregationTypes and appends a space and the sort direction's description. CountValue
 * and SumValue wrap one of two things: the table and alias fields written as table.alias, or, for
 * discriminator columns, the base class's order-by text as a bracketed name. Other aggregation
 * types pass the base text through.
 */
using System.Text;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal class AggregateOrderBy : OrderBy
    {
        public PAAggregationType AggregationType { get; private set; }

        private readonly string _aggTypeClosing;
        private readonly string _colAlias;
        private readonly string _colTable;

        public override StringBuilder GetOrderBy()
        {
            return new StringBuilder(string.Format("{0} {1}",
                                                    HandleAggregationTypes(),
                                                    this._sortOrder.GetDescription()));
        }

        private string HandleAggregationTypes()
        {
            string customColumn;

            switch (this.AggregationType)
            {
                case PAAggregationType.CountValue:
                    {
                        // Example: table t and alias c give COUNT(t.c), while a discriminator
                        // whose base text is x gives COUNT([x]).
                        if (!this._column.IsDiscriminators)
                        {
                            customColumn = string.Format("COUNT({0}.{1})", this._colTable, this._colAlias);
                        }
                        else
                        {
                            customColumn = string.Format("COUNT([{0}]) ",
                                                            base.GetOrderBy());
                        }
                        break;
                    }

                case PAAggregationType.SumValue:
                    {
                        if (!this._column.IsDiscriminators)
                        {
                            customColumn = string.Format("SUM({0}.{1})", this._colTable, this._colAlias);
                        }
                        else
                        {
                            customColumn = string.Format("SUM([{0}])", base.GetOrderBy());
                        }
                        break;
                    }

                default:
                    {
                        // Without a recognised aggregate no function is added, and the base text
                        // is used as it is.
                        customColumn = base.GetOrderBy().ToString();
                        break;
                    }
            }
            return customColumn;
        }
    }
}
