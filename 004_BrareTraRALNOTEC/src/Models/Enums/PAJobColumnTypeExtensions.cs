/*
 * Maps each column type to the CLR type its values hold, and marks which column types need
 * translation before display. Both methods switch over the enum and throw
 * ArgumentOutOfRangeException for any value they do not list.
 */
using System;

namespace BrareTra.RALNOTEC.Models.Enums
{
    /// <summary>
    /// Extension methods for PAColumnType
    /// </summary>
    public static class PAJobColumnTypeExtensions
    {
        /// <summary>
        /// Convert an enum type to the corresponding system type
        /// </summary>
        /// <param name="type">This</param>
        /// <returns></returns>
        public static Type GetSystemType(this PAColumnType type)
        {
            // CLR_TYPE has no case here, so it falls to the default and throws
            // ArgumentOutOfRangeException, whereas INTERNAL throws InvalidOperationException. COPY
            // and DUPLEX both map to bool, and INTEGER and NUMERIC both map to Int32.
            switch (type)
            {
                case PAColumnType.COPY: return typeof(bool);
                case PAColumnType.DATE: return typeof(DateTime);
                case PAColumnType.DUPLEX: return typeof(bool);
                case PAColumnType.ENUM: return typeof(System.Enum);
                case PAColumnType.FILE_SIZE: return typeof(long);
                case PAColumnType.IMAGE: return typeof(byte[]);
                case PAColumnType.INTEGER: return typeof(Int32);
                case PAColumnType.MONEY: return typeof(decimal);
                case PAColumnType.INTERNAL: throw new InvalidOperationException();
                case PAColumnType.NUMERIC: return typeof(Int32);
                case PAColumnType.PAGE_PERCENT: return typeof(Double);
                case PAColumnType.STRING: return typeof(String);
                case PAColumnType.TIME: return typeof(TimeSpan);
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Check to see if a value needs to be translated before display
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsEnumType(this PAColumnType type)
        {
            // Only ENUM and NUMERIC return true, so NUMERIC values count as needing translation
            // even though GetSystemType gives them Int32. Unlike GetSystemType, this method
            // handles CLR_TYPE and INTERNAL and returns false for them.
            switch (type)
            {
                case PAColumnType.CLR_TYPE: return false;
                case PAColumnType.COPY: return false;
                case PAColumnType.DATE: return false;
                case PAColumnType.DUPLEX: return false;
                case PAColumnType.ENUM: return true;
                case PAColumnType.FILE_SIZE: return false;
                case PAColumnType.IMAGE: return false;
                case PAColumnType.INTEGER: return false;
                case PAColumnType.INTERNAL: return false;
                case PAColumnType.MONEY: return false;
                case PAColumnType.NUMERIC: return true;
                case PAColumnType.PAGE_PERCENT: return false;
                case PAColumnType.STRING: return false;
                case PAColumnType.TIME: return false;
                default: throw new ArgumentOutOfRangeException("type");
            }
        }

        #region CONSTRUCTORS
        #endregion
    }
}
