using System.Collections.Generic;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// Provides the functionality to create SQL WHERE clause expressions as IRestriction objects.
    /// </summary>
    internal abstract class RestrictionFactory
    {
        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when both expressions are TRUE.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static IRestriction And(IRestriction left, IRestriction right)
        {
            // The left restriction goes first and the right second, since Conjunction renders
            // items in list order.
            List<IRestriction> items = new List<IRestriction>()
            {
                { left },
                { right }
            };

            // The result is rendered as (left AND right). It collects the parameters and required
            // columns of both sides.
            return new Conjunction(items, Conjunction.ConjunctionType.And);
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when either expression is TRUE.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static IRestriction Or(IRestriction left, IRestriction right)
        {
            List<IRestriction> items = new List<IRestriction>()
            {
                { left },
                { right }
            };

            // The result is rendered as (left OR right), using the same two-item order as And.
            return new Conjunction(items, Conjunction.ConjunctionType.Or);
        }

        /// <summary>
        /// Create a new WHERE clause, which evalutes to TRUE when column contains value as a substring.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction Like(Column column, object value)
        {
            // The value is bound as a named parameter and not placed in the SQL text.
            return new Like(column, value);
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when column contains any of the list of values.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public static IRestriction In(Column column, List<object> values)
        {
            return null;
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when the column is equal to the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction Equals(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when the column is not equal to the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction NotEquals(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when the column is greater than the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction GreaterThan(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new WHERE clause, which evaluates to TRUE when the column is greater than or equal to the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction GreaterThanOrEqual(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new where clause, which evaluates to TRUE when the column is less than the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction LessThan(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new where clause, which evaluates to TRUE when the column is less than or equal to the value.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IRestriction LessThanOrEqual(Column column, object value)
        {
            return null;
        }

        /// <summary>
        /// Create a new where clause, which evaluates to TRUE when the column is inbetween the range start and end is values.
        /// </summary>
        /// <param name="column"></param>
        /// <param name="rangeStart"></param>
        /// <param name="rangeEnd"></param>
        /// <returns></returns>
        public static IRestriction Between(Column column, object rangeStart, object rangeEnd)
        {
            return null;
        }

        /// <summary>
        /// Create a new where clause, which evaluates to TRUE when the printer group id matches the named relationship group id defined in Tag data.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static IRestriction InPrinterGroup(int groupId)
        {
            return null;
        }

        /// <summary>
        /// Create a new where clause, which evaluates to TRUE when the user group id matches the named relationship group id defined in Tag data.
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static IRestriction InUserGroup(int groupId)
        {
            return null;
        }
    }
}
