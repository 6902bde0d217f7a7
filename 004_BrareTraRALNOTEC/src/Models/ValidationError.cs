using System.ComponentModel;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
	public class ValidationError
	{
		private string _field;

		private string _message;

		private ValidationErrorType _errorType;

		public ValidationError()
		{
		}

		public ValidationError(string message, string field = "", ValidationErrorType errorType = ValidationErrorType.General)
		{
			_message = message;
			_field = field;
			_errorType = errorType;
		}

		public string Field
		{
			get
			{
				return _field;
			}
			set
			{
				_field = value;
			}
		}

		public string Message
		{
			get
			{
				return _message;
			}
			set
			{
				_message = value;
			}
		}

		/// <summary>The field, as the canned report service names it.</summary>
		[XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
		public string PropertyName
		{
			get { return Field; }
			set { Field = value; }
		}

		/// <summary>The message, as the canned report service names it.</summary>
		[XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
		public string Description
		{
			get { return Message; }
			set { Message = value; }
		}

		/// <summary>The error type, as the canned report service names it.</summary>
		[XmlIgnore, Newtonsoft.Json.JsonIgnore, System.Web.Script.Serialization.ScriptIgnore]
		public ValidationErrorType Error
		{
			get { return ErrorType; }
			set { ErrorType = value; }
		}

		/// <summary>The message, as the client web API's token provider reads it.</summary>
		[XmlIgnore]
		public string ErrorMessage => Message;

		/// <summary>
		/// XmlIgnore keeps the enum itself out of XML; only ErrorTypeSerialize carries it.
		/// </summary>
		[XmlIgnore]
		public ValidationErrorType ErrorType
		{
			get
			{
				return _errorType;
			}
			set
			{
				_errorType = value;
			}
		}

		/// <summary>
		/// The enum is written to XML as its integer value under the element name ErrorType, so
		/// renumbering ValidationErrorType changes how stored XML reads back.
		/// </summary>
		[XmlElement("ErrorType")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int ErrorTypeSerialize
		{
			get
			{
				return (int)_errorType;
			}
			set
			{
				_errorType = (ValidationErrorType)value;
			}
		}
	}
}
