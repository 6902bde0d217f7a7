/*
 * Builds every restriction type from simple arguments, so callers can compose queries without
 * calling the concrete constructors. It is abstract and has only static members, so it is never
 * instantiated.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    abstract class RestrictionFactory
    {
        /// <summary>
        /// And and Or always build a two-item Conjunction, so the empty-list check never fires.
        /// Nesting And(And(a, b), c) yields ((a) AND (b)) AND (c).
        /// </summary>
        public static IRestriction And(IRestriction left, IRestriction right) => new Conjunction(new List<IRestriction> { left, right }, Conjunction.ConjunctionType.And);
        public static IRestriction Or(IRestriction left, IRestriction right) => new Conjunction(new List<IRestriction> { left, right }, Conjunction.ConjunctionType.Or);

        /// <summary>
        /// Like throws ArgumentNullException for a null column or a null value.
        /// </summary>
        public static IRestriction Like(Column column, object value) => new Like(column, value);

        public static IRestriction In(Column column, List<object> values) => new In(column, values);

        /// <summary>
        /// This Equals takes a Column, so it is an overload rather than object.Equals. The
        /// comparison helpers differ only in the BinaryOperand they pass.
        /// </summary>
        public static IRestriction Equals(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.Equal);
        public static IRestriction NotEquals(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.NotEqual);

        public static IRestriction GreaterThan(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.GreaterThan);
        public static IRestriction GreaterThanOrEqual(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.GreaterThanOrEqual);

        public static IRestriction LessThan(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.LessThan);
        public static IRestriction LessThanOrEqual(Column column, object value) => new BinaryRestriction(column, value, BinaryOperand.LessThanOrEqual);

        public static IRestriction Between(Column column, object rangeStart, object rangeEnd) => new Between(column, rangeStart, rangeEnd);
        /// <summary>
        /// Both group helpers pass true as the first constructor argument, along with the group id.
        /// </summary>
        public static IRestriction InPrinterGroup(int groupId) => new PrinterGroup(true, groupId);
        public static IRestriction InUserGroup(int groupId) => new UserGroup(true, groupId);
    }
}
