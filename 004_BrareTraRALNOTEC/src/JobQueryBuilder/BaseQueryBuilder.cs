/*
 * Assembles a SELECT statement and its named parameter values from lists of parts that derived
 * builders fill. Build renders the text, then the parameter dictionary, and pairs them in a
 * QueryBuilderResult. Clauses appear in a fixed order: optional TOP and the column list, main
 * table and alias, joins, WHERE, GROUP BY, ORDER BY. Each clause after FROM appears only when its
 * list has entries. A parameter name used by more than one restriction gets a counter suffix
 * twice, once for the values and once in the WHERE text. Both passes walk the restrictions in list
 * order, so the suffixes agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal abstract class BaseQueryBuilder : IQueryBuilder
    {
        private static readonly char[] _parameterSeperators = new[] { ',', ' ' };

        /// <summary>
        /// Each list feeds one clause, and its items are written in list order.
        /// </summary>
        protected readonly List<IFrom> _froms;
        protected readonly List<IGroupBy> _groupBys;
        protected readonly List<IJoin> _joins;
        protected readonly List<IOrderBy> _orderBys;
        protected readonly List<IRestriction> _restrictions;
        // the job builders' selected columns, each also among the froms that the SELECT list writes
        protected readonly List<ISelect> _selects = new List<ISelect>();

        /// <summary>
        /// Must be set before Build, since the FROM clause reads its Name and Alias directly.
        /// </summary>
        protected Table _mainTable;
        /// <summary>
        /// Zero or less leaves out TOP, while a positive n writes TOP(n) ahead of the columns.
        /// </summary>
        protected int _maxRecordCount;

        protected BaseQueryBuilder()
        {
            this._froms = new List<IFrom>();
            this._groupBys = new List<IGroupBy>();
            this._joins = new List<IJoin>();
            this._orderBys = new List<IOrderBy>();
            this._restrictions = new List<IRestriction>();
        }

        /// <summary>
        /// Builds the query.
        /// </summary>
        /// <returns>QueryBuilderResult.</returns>
        public QueryBuilderResult Build()
        {
            return new QueryBuilderResult(BuildQueryString(), BuildParametersDictionary());
        }

        /// <summary>
        ///     Builds the query string.
        /// </summary>
        /// <returns>System.String.</returns>
        protected virtual string BuildQueryString()
        {
            var queryString = new StringBuilder();
            // Every clause starts with a newline, so the text has one clause per line, and an
            // empty clause adds nothing.
            queryString.Append("\nSELECT ");
            queryString.Append(BuildColumnsFragment());
            queryString.Append("\nFROM ");
            queryString.Append(BuildMainTableFragment());
            queryString.Append(BuildJoinFragment());
            queryString.Append(BuildWhereFragment());
            queryString.Append(BuildGroupByFragment());
            queryString.Append(BuildOrderByFragment());

            return queryString.ToString();
        }

        protected Dictionary<string, object> BuildParametersDictionary()
        {
            var parameterDictionary = new Dictionary<string, object>();
            // Restrictions without parameters are skipped here, and they add no name to the set in
            // BuildWhereFragment either, so numbering stays aligned.
            var withParameterRestrictions = this._restrictions
                                                    .Where(r => r.NamedParameters.Count > 0);
            if (withParameterRestrictions.Any())
            {
                foreach (var pair in withParameterRestrictions.SelectMany(r => r.NamedParameters))
                {
                    var key = pair.Key;
                    var counter = 0;

                    // A clashing name gets a counter suffix, for example "Id", "Id1", "Id2". Arrays,
                    // empty or not, are renamed the same way. BuildWhereFragment renames the name in
                    // the restriction's text alike.
                    while (parameterDictionary.ContainsKey(key))
                    {
                        // Example: restrictions using Id, Id and Id1 give Id, Id1 and then Id11,
                        // because Id1 is already taken when the third is added.
                        key = pair.Key + ++counter;
                    }
                    parameterDictionary.Add(key, pair.Value);
                }
            }

            return parameterDictionary;
        }

        /// <summary>
        ///     Builds the columns fragment.
        /// </summary>
        /// <returns>System.String.</returns>
        protected string BuildColumnsFragment()
        {
            var columnsFrag = new StringBuilder();

            if (this._maxRecordCount > 0) columnsFrag.AppendFormat("TOP({0}) ", this._maxRecordCount);
            columnsFrag.Append(string.Join(", ", from from0 in this._froms select from0.GetFrom()));

            return columnsFrag.ToString();
        }

        /// <summary>
        ///     Builds the group by fragment.
        /// </summary>
        /// <returns>System.String.</returns>
        protected string BuildGroupByFragment()
        {
            var groupByFrag = new StringBuilder();

            if (this._groupBys.Count > 0)
            {
                groupByFrag.Append("\nGROUP BY ");
                groupByFrag.Append(string.Join(", ", from grp in this._groupBys select grp.GetGroupBy()));
            }

            return groupByFrag.ToString();
        }

        /// <summary>
        ///     Builds the join fragment.
        /// </summary>
        /// <returns>System.String.</returns>
        protected string BuildJoinFragment()
        {
            var joinFrag = new StringBuilder();

            // build join fragment
            if (this._joins.Count > 0)
            {
                joinFrag.Append("\n");
                // Joins are separated by single spaces, so all joins share one line.
                joinFrag.Append(string.Join(" ", from j in this._joins select j.GetJoin()));
            }
            return joinFrag.ToString();
        }

        protected string BuildMainTableFragment()
        {
            return this._mainTable.Name + " " + this._mainTable.Alias;
        }

        /// <summary>
        ///     Builds the order by fragment.
        /// </summary>
        /// <returns>System.String.</returns>
        protected string BuildOrderByFragment()
        {
            var orderByFrag = new StringBuilder();
            if (this._orderBys.Count > 0)
            {
                orderByFrag.Append("\nORDER BY ");
                orderByFrag.Append(string.Join(", ", from s in this._orderBys select s.GetOrderBy()));
            }
            return orderByFrag.ToString();
        }

        /// <summary>
        ///     Builds the where fragment.
        /// </summary>
        /// <returns>System.String.</returns>
        protected string BuildWhereFragment()
        {
            var whereFrag = new StringBuilder();

            if (this._restrictions.Count > 0)
            {
                whereFrag.Append("\nWHERE ");
                // The set is new on each call, so numbering restarts per build just as the
                // parameter dictionary does.
                var names = new HashSet<string>();
                // Restrictions are combined with AND, with no extra parentheses added around each
                // one.
                whereFrag.Append(string.Join(" AND ", from r in this._restrictions select RenameClashingParameters(r, names)));
            }
            return whereFrag.ToString();
        }

        /// <summary>
        /// The restriction's text with each parameter name that an earlier restriction already
        /// uses given the suffix BuildParametersDictionary gives its value.
        /// </summary>
        private static string RenameClashingParameters(IRestriction restriction, HashSet<string> names)
        {
            var renames = new Dictionary<string, string>();
            foreach (var name in restriction.NamedParameters.Keys)
            {
                var key = name;
                var counter = 0;
                // HashSet.Add returns false for a name already taken, so the loop tries name1,
                // name2 and so on.
                while (!names.Add(key))
                {
                    key = name + ++counter;
                }
                // Keys lose their leading @ or : because the regex below matches only the word
                // after that sign.
                renames[name.TrimStart('@', ':')] = key.TrimStart('@', ':');
            }
            // Example: a second restriction using @Id has text x = @Id rewritten to x = @Id1, and
            // words not in the map are kept as they are.
            return Regex.Replace(restriction.GetRestriction().ToString(), @"(?<=[@:])\w+", m => renames.TryGetValue(m.Value, out var renamed) ? renamed : m.Value);
        }
    }
}
