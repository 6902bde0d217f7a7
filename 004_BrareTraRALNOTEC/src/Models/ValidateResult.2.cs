using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
	public class ValidateResult
	{
		protected List<ValidationError> _errorList;

		/// <summary>
		/// Both Merge overloads are virtual and return a ValidateResult, so derived results can
		/// change how merging combines errors.
		/// </summary>
		public virtual ValidateResult Merge(ValidateResult toMerge)
		{
			return null;
		}

		public virtual ValidateResult Merge(IEnumerable<ValidationError> toMerge)
		{
			return null;
		}

		/// <summary>
		/// Omitted arguments give an empty field name and the General error type.
		/// </summary>
		public void AddError(string message, string field = "", ValidationErrorType errorType = ValidationErrorType.General)
		{
		}

		public void Clear()
		{
		}

		public bool FieldHasErrors(string fieldName)
		{
			return true;
		}

		public override string ToString()
		{
			return null;
		}

		public virtual bool Success
		{
			get
			{
				return true;
			}
		}

		public bool SecurityViolation
		{
			get
			{
				return true;
			}
		}

		public ReadOnlyCollection<ValidationError> Errors
		{
			get
			{
				return null;
			}
		}
	}
}
