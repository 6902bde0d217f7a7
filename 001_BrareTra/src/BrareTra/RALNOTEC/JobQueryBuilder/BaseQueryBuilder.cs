/*
 * Holds the shared clause lists and turns them into SQL text plus a parameter dictionary.
 * Subclasses fill the protected lists, and Build then renders each list as a fragment and
 * concatenates them in the order columns, table, joins, where, group-by, order-by. The parameters
 * come from the restrictions alone. The table, join and order-by fragments add no separators of
 * their own, so the items' Build text must carry its own spacing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.DBAccess;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class BaseQueryBuilder : IQueryBuilder
    {

        #region Protected Constructor

        /// <summary>
        /// All six lists start empty, and each fragment builder has an output for the empty case,
        /// so a builder with nothing added still produces text.
        /// </summary>
        protected BaseQueryBuilder()
        {
            this._froms = new List<IFrom>();
            this._groupBys = new List<IGroupBy>();
            this._joins = new List<IJoin>();
            this._selects = new List<ISelect>();
            this._orderBys = new List<IOrderBy>();
            this._restrictions = new List<IRestriction>();
       }
        #endregion

        private static readonly char[] ListSeparators = new char[] { ',', ' ' };

        #region Protected Variables

        protected readonly List<IFrom> _froms;
        protected readonly List<IGroupBy> _groupBys;
        protected readonly List<IJoin> _joins;
        protected readonly List<ISelect> _selects;
        protected readonly List<IOrderBy> _orderBys;
        protected readonly List<IRestriction> _restrictions;

        protected Table _mainTable;

        /// <summary>
        /// Passed to every select's Build when the column list is rendered; the job builder sets it
        /// on each query.
        /// </summary>
        protected int _maxRecordCount;

        #endregion

        #region Abstract Functions

        #endregion

        #region Private Virtual Functions

        #endregion

        #region Public Methods

        public QueryBuilderResult Build()
        {
            var queryString = this.BuildQueryString();

            var parameters = this.BuildParametersDictionary();

            var result = new QueryBuilderResult(200, queryString, parameters);

            return result;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// No FROM keyword is written here, so the main-table fragment's text follows the column
        /// list directly.
        /// </summary>
        protected virtual string BuildQueryString()
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(string.Format("SELECT {0} ", this.BuildColumnsFragment()));

            stringBuilder.Append(this.BuildMainTableFragment());

            stringBuilder.Append(this.BuildJoinFragment());

            stringBuilder.Append(this.BuildWhereFragment());

            stringBuilder.Append(this.BuildGroupByFragment());

            stringBuilder.Append(this.BuildOrderByFragment());

            var value = stringBuilder.ToString();

            return value;
        }

        protected Dictionary<string, object> BuildParametersDictionary()
        {
            var value = new Dictionary<string, object>();

            // Parameters are flattened in restriction order, and Dictionary.Add throws
            // ArgumentException if two restrictions yield the same name.
            foreach (var pair in from r in this._restrictions from p in r.GetParameters() select p)
            {
                value.Add(pair.Key, pair.Value);
            }

            return value;
        }

        protected string BuildColumnsFragment()
        {
            var stringBuilder = new StringBuilder();
            var strArray = this._selects.Select(s => s.Build(_maxRecordCount)).ToArray();
            // Columns are joined with a comma and space, and an empty select list renders as NULL,
            // giving SELECT NULL.
            stringBuilder.Append(strArray.Length != 0 ? strArray.Aggregate((a, b) => string.Format("{0}, {1}", a, b)) : "NULL");
            return stringBuilder.ToString();
        }

        protected string BuildGroupByFragment()
        {
            var stringBuilder = new StringBuilder();
            // GROUP BY and its comma-joined entries are written only when at least one group-by
            // exists.
            if (this._groupBys.Any())
            {
                stringBuilder.Append(" GROUP BY ");
                stringBuilder.Append(this._groupBys.Select(g => g.Build()).Aggregate((a, b) => string.Format("{0}, {1}", a, b)));
            }
            return stringBuilder.ToString();
        }

        protected string BuildJoinFragment()
        {
            var stringBuilder = new StringBuilder();
            // Join texts are concatenated with nothing between them.
            foreach (var str in this._joins.Select(a => a.Build()))
            {
                stringBuilder.Append(str);
            }
            return stringBuilder.ToString();
        }

        protected string BuildMainTableFragment()
        {
            // Picks the first from whose TableType equals _mainTable and falls back to the last
            // from added. With no froms at all it renders NULL. For example, froms [Jobs,
            // JobGroups] with main table Jobs yields the Jobs from's text.
            var table = this._froms.FirstOrDefault(t => t.TableType == this._mainTable) ?? this._froms.LastOrDefault();

            var stringBuilder = new StringBuilder();

            var str = table != null ? table.Build() : "NULL";

            stringBuilder.Append(str);

            return stringBuilder.ToString();
        }

        protected string BuildOrderByFragment()
        {
            var stringBuilder = new StringBuilder();

            // Writes only the comma-joined entries, with no ORDER BY keyword. With no entries it
            // falls back to the first select that has a column definition, ascending, and to an
            // empty string if there is none.
            if (this._orderBys.Any())
            {
                stringBuilder.Append(this._orderBys.Select(b => b.Build()).Aggregate((a, b) => string.Format("{0}, {1}", a, b)));
            }
            else
            {
                var firstSelect = this._selects.FirstOrDefault(s => s.ColumnDefinition != null);
                if (firstSelect != null)
                {
                    stringBuilder.Append(string.Format("{0} ASC", firstSelect.ColumnDefinition.QueryColumnName));
                }
            }
            return stringBuilder.ToString();
        }

        protected string BuildWhereFragment()
        {
            var strArray = this._restrictions.Select(r => r.Build()).ToArray();

            var stringBuilder = new StringBuilder();

            // Restrictions are AND-joined after a WHERE keyword; with no restrictions the fragment
            // is empty and no WHERE is written.
            if (strArray.Any())
            {
                stringBuilder.Append(" WHERE ");
                stringBuilder.Append(strArray.Length != 0 ? strArray.Aggregate((a, b) => string.Format("{0} AND {1}", a, b)) : "1=1");
            }
            return stringBuilder.ToString();
        }
        #endregion

        #region Private Methods

        #endregion
    }
}
