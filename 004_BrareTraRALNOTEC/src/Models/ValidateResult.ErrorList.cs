using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
	public partial class ValidateResult
	{
		protected List<ValidationError> _errorList = new List<ValidationError>();

		public ValidateResult()
		{
		}

		/// <summary>
		/// A result of the given kind for the given field: valid gives a result without errors,
		/// any other kind one error on the field.
		/// </summary>
		public ValidateResult(ValidateResultType resultType, string field = "")
		{
			if (resultType != ValidateResultType.valid)
				AddError(resultType.ToString(), field);
		}

		/// <summary>
		/// A successful result, or a failed one with the message as its error.
		/// </summary>
		public ValidateResult(bool success, string message = "")
		{
			if (!success)
				AddError(message);
		}

		/// <summary>
		/// A successful result.
		/// </summary>
		public static ValidateResult Passed()
		{
			return new ValidateResult();
		}

		/// <summary>
		/// Both Merge overloads are virtual and return a ValidateResult, so derived results can
		/// change how merging combines errors.
		/// </summary>
		public virtual ValidateResult Merge(ValidateResult toMerge)
		{
			if (toMerge != null)
				_errorList.AddRange(toMerge._errorList);
			return this;
		}

		public virtual ValidateResult Merge(IEnumerable<ValidationError> toMerge)
		{
			if (toMerge != null)
				_errorList.AddRange(toMerge);
			return this;
		}

		/// <summary>
		/// Omitted arguments give an empty field name and the General error type.
		/// </summary>
		public void AddError(string message, string field = "", ValidationErrorType errorType = ValidationErrorType.General)
		{
			_errorList.Add(new ValidationError(message, field, errorType));
		}

		public void Clear()
		{
			_errorList.Clear();
		}

		public bool FieldHasErrors(string fieldName)
		{
			return _errorList.Any(e => e.Field == fieldName);
		}

		public override string ToString()
		{
			return string.Join("\n", _errorList.Select(e => e.Message));
		}

		/// <summary>
		/// The id of the record a successful save stored.
		/// </summary>
		public int SavedId { get; set; }

		/// <summary>
		/// The id of the record a create stored (SavedId).
		/// </summary>
		[XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
		public int NewEntityId
		{
			get { return SavedId; }
			set { SavedId = value; }
		}

		public virtual bool Success
		{
			get
			{
				return _errorList.Count == 0;
			}
			set { IsValid = value; }
		}

		/// <summary>The first error's message, or null when there is none; setting a message adds it as an error.</summary>
		public string Error
		{
			get { return _errorList.Select(e => e.Message).FirstOrDefault(); }
			set { if (value != null) AddError(value); }
		}

		/// <summary>The answer's status text (its message), as a sign-in answer reads it.</summary>
		[Newtonsoft.Json.JsonIgnore]
		public string Status { get { return Message; } }

		/// <summary>Setting it false makes Message (or an empty message) the result's error; true clears the errors.</summary>
		public bool IsValid
		{
			get { return Success; }
			set
			{
				if (value) _errorList.Clear();
				else if (Success) AddError(_message ?? string.Empty);
			}
		}

		private string _message;

		/// <summary>The result's message: the error of a failed result, else the note it was given.</summary>
		public string Message
		{
			get { return Error ?? _message; }
			set
			{
				_message = value;
				if (!Success) ErrorMessage = value;
			}
		}

		/// <summary>The first error's message; setting it makes it the result's only error.</summary>
		public string ErrorMessage
		{
			get { return Error; }
			set
			{
				_errorList.Clear();
				AddError(value);
			}
		}

		/// <summary>The first error's type (General when there is none).</summary>
		public ValidationErrorType ErrorType
		{
			get { return _errorList.Select(e => e.ErrorType).FirstOrDefault(); }
		}

		public bool SecurityViolation
		{
			get
			{
				return _errorList.Any(e => e.ErrorType == ValidationErrorType.Security);
			}
		}

		/// <summary>The copy audit API's errors (ValidateAPIError) are errors of this result too.</summary>
		public ICollection<ValidationError> APIErrors
		{
			get { return _errorList; }
		}

		// Read from JSON as a list of its own that the setter takes, not added to this result's list,
		// which the APIErrors beside it in the same JSON fill already.
		[Newtonsoft.Json.JsonProperty(ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace)]
		public List<ValidationError> Errors
		{
			get
			{
				return _errorList;
			}
			set { _errorList = new List<ValidationError>(value); }
		}
	}

	/// <summary>
	/// Kinds of validation outcome that Validate methods return in one step.
	/// </summary>
	public enum ValidateResultType
	{
		valid,
		insufficientData,
		duplicateData,
		badData,
		badField
	}
}
