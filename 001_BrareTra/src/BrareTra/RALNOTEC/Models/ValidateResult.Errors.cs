using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The forms the Google API service adds its errors in: a message with its error type, an error
    /// taken over from another result, and a message of a cloud reply; and the errors as the queue
    /// screen reads them (their messages, and by field as an MVC model state).
    /// </summary>
    public partial class ValidateResult
    {
        private ModelStateDictionary _modelState;

        public void AddError(string message, ValidationErrorType errorType)
        {
            AddError(message, "", errorType);
        }

        public void AddError(ValidationError error)
        {
            _errorList.Add(error);
        }

        /// <summary>
        /// The result's errors, as a list to add to; setting it starts the result on the list given.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore, System.Web.Script.Serialization.ScriptIgnore]
        public List<ValidationError> ErrorList
        {
            get { return _errorList; }
            set { _errorList = value ?? new List<ValidationError>(); }
        }

        /// <summary>
        /// A result holding these errors (none: a success); its errors as a screen's script takes them.
        /// </summary>
        public ValidateResult(IEnumerable<ValidationError> errors) : this()
        {
            _errorList.AddRange(errors);
        }

        public IEnumerable<ValidationError> GetErrors()
        {
            return Errors;
        }

        public void AddErrorMessage(string message)
        {
            AddError(message);
        }

        /// <summary>
        /// Adds the message as an error on the field (AddError), as the job exporter's checks add theirs.
        /// </summary>
        public void Add(string message, string field)
        {
            AddError(message, field);
        }

        /// <summary>
        /// The forms the Ricoh SmartSDK registration marks its steps in: failed with a message, or
        /// succeeded; and a step's errors taken over into the result of the whole.
        /// </summary>
        public bool HasValidationErrors
        {
            get { return !Success; }
        }

        public void MarkAsFailed(string message)
        {
            AddError(message);
            State = PAMessageState.Failed;
        }

        public void MarkAsSuccess()
        {
            State = Success ? PAMessageState.Success : PAMessageState.Failed;
        }

        public void AddToResults<T>(ref T results) where T : ValidateResult
        {
            results.Merge(this);
            if (results.HasValidationErrors)
                results.State = PAMessageState.Failed;
        }

        public IEnumerable<string> ErrorMessages
        {
            get { return _errorList.Select(e => e.Message); }
        }

        /// <summary>
        /// The errors' messages, one a line, as a status line shows them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string StatusMessage => ToString();

        /// <summary>
        /// Adds the errors to an MVC model state, by field.
        /// </summary>
        public void AddToModelState(ModelStateDictionary modelState)
        {
            _errorList.ForEach(e => modelState.AddModelError(e.Field ?? string.Empty, e.Message));
        }

        /// <summary>
        /// The errors by field (the errors added so far when first read, unless one was set).
        /// </summary>
        public ModelStateDictionary ModelState
        {
            get
            {
                if (_modelState == null)
                {
                    _modelState = new ModelStateDictionary();
                    _errorList.ForEach(e => _modelState.AddModelError(e.Field ?? string.Empty, e.Message));
                }
                return _modelState;
            }
            set { _modelState = value; }
        }
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A failed validation thrown (its result).
    /// </summary>
    public class ValidateException : System.Exception
    {
        public ValidateException(ValidateResult result) : base(result.ToString())
        {
            Result = result;
        }

        public ValidateResult Result { get; }
    }
}
