/*
 * Immutable pairing of a report column key with its column type. Both values are set once in the
 * constructor through private setters, and Clone copies them into a new, equal instance.
 */
using System.Runtime.CompilerServices;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.Reporting
{
    public class ReportQueryColumnMetadata
    {
        private PAColumnType columnType;
        private string reportColumnKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportQueryColumnMetadata(string reportColumnKey, PAColumnType columnType)
        {
            this.ReportColumnKey = reportColumnKey;
            this.ColumnType = columnType;
        }

        public PAColumnType ColumnType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.columnType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.columnType = value;
            }
        }

        public string ReportColumnKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.reportColumnKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.reportColumnKey = value;
            }
        }

        /// <summary>
        /// The key is an immutable string and the type is an enum value. Sharing them leaves the
        /// clone fully independent: neither object can change the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportQueryColumnMetadata Clone()
        {
            return new ReportQueryColumnMetadata(this.ReportColumnKey, this.ColumnType);
        }
    }
}
