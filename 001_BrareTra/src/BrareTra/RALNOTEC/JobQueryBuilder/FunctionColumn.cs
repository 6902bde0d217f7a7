using System.Data.SqlClient;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
	internal abstract partial class FunctionColumn : Column, IFunction
	{
		protected string _functionCall;
		protected string _alias;

		public override string ResultKey { get { return null; } }
		public string FunctionCall { get { return null; } }

		/// <summary>
		/// Always true for every function column, whatever _functionCall holds.
		/// </summary>
		public bool FunctionSet { get { return true; } }

		/// <summary>
		/// The column the function's group-by and order-by name: this one.
		/// </summary>
		public Column Column => this;
	}

	internal abstract class FunctionColumn<T> : FunctionColumn
	{
		/// <summary>
		/// Configures the column from a parameter object of type T and returns a column, so calls
		/// can be chained.
		/// </summary>
		public abstract FunctionColumn<T> Define(T parameters);
	}
}
