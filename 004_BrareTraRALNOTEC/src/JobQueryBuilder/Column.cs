/*
 * Describes one column a job query can select: the table it belongs to, a query key, a value type,
 * attribute flags and a priority. Its properties can be read by anyone but set only from derived
 * classes.
 */
using System.Diagnostics.CodeAnalysis;

using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal class Column
	{
		private string _queryKey;

		private PAColumnType _columnType;

		private PAJobColumnAttributes _attributes;

		private int _priority;

		private Table _table;

		public Column(Table table, string queryKey, PAColumnType columnType, PAJobColumnAttributes attributes = PAJobColumnAttributes.None)
		{
		}

		/// <summary>
		/// Same as the other constructor but also takes an explicit priority. Attributes defaults
		/// to None in both constructors.
		/// </summary>
		public Column(Table table, string queryKey, PAColumnType columnType, int priority, PAJobColumnAttributes attributes = PAJobColumnAttributes.None)
		{
		}

		/// <summary>
		/// Virtual so that derived columns such as CustomFieldColumn can supply their own result
		/// key in place of the base one.
		/// </summary>
		public virtual string ResultKey
		{
			get
			{
				return null;
			}
		}

		public string QueryKey
		{
			get
			{
				return null;
			}
			protected set
			{
			}
		}

		public bool IsAggregable { get { return true; } }

		public PAColumnType ColumnType
		{
			get
			{
				return default(PAColumnType);
			}
			protected set
			{
			}
		}

		public PAJobColumnAttributes Attributes
		{
			get
			{
				return default(PAJobColumnAttributes);
			}
			protected set
			{
			}
		}

		public int Priority
		{
			get
			{
				return 0;
			}
			protected set
			{
			}
		}

		public Table Table
		{
			get
			{
				return null;
			}
			protected set
			{
			}
		}

		public override bool Equals(object obj)
		{
			return true;
		}

		public bool Equals(Column other)
		{
			return true;
		}

		public override int GetHashCode()
		{
			return 0;
		}
	}
}
