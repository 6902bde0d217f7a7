using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Base ViewModel class that supports validation. Also contains support for raising a RequestClose event to signal to the holding Window that it should close.
    /// </summary>
    public abstract class BaseViewModel : BaseChangeModel, INotifyDataErrorInfo, IViewModelWindowsEventHandler
    {
        ///<summary>Holds the current validation errors.</summary>
        protected readonly Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();
        /// <summary>Holds the observable errors that are surfaced by the ViewModelWindow.</summary>
        protected ObservableCollection<string> _observableErrors = new ObservableCollection<string>();
        /// <summary>The event that is raised when we request to close.</summary>
        public event EventHandler RequestClose;
        /// <summary>The observable collection of errors currently present in the ViewModel.</summary>
        public ObservableCollection<string> CurrentErrors { get { return _observableErrors; } }

        /// <summary>
        /// May be overriden to handle the window loaded event for this ViewModelWindow.
        /// </summary>
        public virtual void HandleWindowLoaded() { }
        /// <summary>
        /// May be overriden to handle the window closing event for this BaseViewModel.
        /// </summary>
        /// <returns>True indicates that the window can close. False indicates that the event was handled and should not close.</returns>
        public virtual bool HandleWindowClosing() { return true; }

        /// <summary>Raises the RequestClose event if there are any listeners.</summary>
        protected void OnRequestClose()
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot make it null.
            var handler = RequestClose;
            if (handler != null) { handler(this, EventArgs.Empty); }
        }

        #region Validation

        /// <summary>
        /// Sets the model property as long as the new value is different, and raises a change notification for the property.
        /// Also sets the model valid property, and validates the model.
        /// This version does not update valid/invalid state.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="field">Backing field for the property.</param>
        /// <param name="newValue">New value of the property.</param>
        /// <param name="propertyName">Name of the property being set.</param>
        protected void SetValidateModelProperty<T>(ref T field, T newValue, [CallerMemberName]string propertyName = null)
        {
            bool changeValid = false;
            SetValidateModelProperty<T>(ref field, newValue, out changeValid, propertyName);
        }
        /// <summary>
        /// Sets the model property as long as the new value is different, and raises a change notification for the property.
        /// Also sets the model valid property, and validates the model.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="field">Backing field for the property.</param>
        /// <param name="newValue">New value of the property.</param>
        /// <param name="changeValid">Whether the valid/invalid bool value changed.</param>
        /// <param name="propertyName">Name of the property being set.</param>
        protected void SetValidateModelProperty<T>(ref T field, T newValue, out bool changeValid, [CallerMemberName]string propertyName = null)
        {
            // The valid state is read before the field changes, so that changeValid can compare
            // the before and after states.
            bool? oldValid = !HasErrors;
            // Equal values return here, so no validation or change notification runs and
            // changeValid stays false.
            if (EqualityComparer<T>.Default.Equals(field, newValue)) { changeValid = false; return; }
            field = newValue;
            // Validation runs before the change notification, so listeners reacting to this
            // property already see the updated HasErrors and CurrentErrors.
            ValidateModel();
            RaisePropertyChanged(propertyName);
            bool? newValid = !HasErrors;
            changeValid = oldValid != newValid;
        }
        /// <summary>
        /// Sets the model property as long as the new value is different, and raises a change notification for the property.
        /// Also sets the model valid property, and validates the model.
        /// This version returns the new value for convenience during constructors/initializers.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="field">Backing field for the property.</param>
        /// <param name="newValue">New value of the property.</param>
        /// <param name="propertyName">Name of the property being set.</param>
        /// <returns>The new value.</returns>
        protected T SetValidateModelProperty<T>(T field, T newValue, [CallerMemberName]string propertyName = null)
        {
            // field is a copy passed by value, so the caller's backing field is not written. The
            // caller must assign the returned value itself.
            bool changeValid = false;
            SetValidateModelProperty<T>(ref field, newValue, out changeValid, propertyName);
            return newValue;
        }

        /// <summary>
        /// Validates the model and raises change events when appropriate.
        /// </summary>
        protected void ValidateModel()
        {
            // The whole error set is rebuilt on every call. Errors added through
            // AddValidationError survive only if ValidatePropertiesCustom adds them again.
            // Every public property of the runtime type is checked against its data annotation
            // attributes. Only properties that fail get a dictionary entry, so HasErrors is true
            // only when at least one message exists.
            var oldKeys = _validationErrors.Keys.ToList();
            _validationErrors.Clear();
            var errors = from p in this.GetType().GetProperties()
                         let results = new List<ValidationResult>()
                         let validationContext = new ValidationContext(this, null, null) { MemberName = p.Name }
                         where !Validator.TryValidateProperty(p.GetValue(this), validationContext, results)
                         select new { PropertyName = p.Name, Errors = from r in results select r.ErrorMessage };
            foreach (var error in errors) { _validationErrors.Add(error.PropertyName, error.Errors.ToList()); }
            // Custom rules run after the annotation pass, so their messages merge into entries
            // that may already exist for the same property.
            ValidatePropertiesCustom(); //validate any manually added validation errors as well.            
            RefreshErrors();
            foreach (var key in oldKeys.Union(_validationErrors.Keys).ToList()) { OnErrorsChanged(key); }
        }
        /// <summary>
        /// Refreshes the observable errors from the current validation errors.
        /// </summary>
        protected void RefreshErrors()
        {
            // This query is deferred. It is enumerated inside the dispatched action, against
            // whatever _validationErrors holds at that moment.
            var errors = from e in _validationErrors from r in e.Value select r;
            DispatchErrors(() =>
            {
                _observableErrors.Clear();
                foreach (var error in errors) { _observableErrors.Add(error); }
            });
            // HasErrors is computed, so bindings only learn it changed through this explicit
            // notification.
            RaisePropertyChanged(nameof(this.HasErrors));
        }
        /// <summary>Adds a validation error manually, but does not raise the changed event.</summary>
        /// <param name="property">The name of the property raising the error.</param>
        /// <param name="message">The error message to display.</param>
        protected void AddValidationError(string property, string message)
        {
            // A property gets its own list the first time it reports an error. Repeating the same
            // message for a property adds nothing.
            if (!_validationErrors.ContainsKey(property))
            {
                _validationErrors.Add(property, new List<string>());
            }
            if (!_validationErrors[property].Contains(message))
            {
                _validationErrors[property].Add(message);
            }
        }
        /// <summary>
        /// Validate input data by custom rules personalized and not automate.
        /// </summary>
        protected virtual void ValidatePropertiesCustom() { }

        #endregion

        #region INotifyDataErrorInfo Impl

        /// <summary>
        /// Raised when the collection of data errors change
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        /// <summary>
        /// Raises the <see cref="ErrorsChanged"/> Event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that has changed
        /// </param>
        private void OnErrorsChanged(string propertyName)
        {
            var errorsChanged = ErrorsChanged;
            if (errorsChanged != null) { errorsChanged(this, new DataErrorsChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// Gets the errors, if any, associated with the given property
        /// </summary>
        /// <param name="propertyName">
        /// The property for which to retrieve the errors - may be null or empty
        /// to retrieve all model errors
        /// </param>
        /// <returns>
        /// The enumerable sequence of error messages
        /// </returns>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                // A null, empty or whitespace name returns every message across all properties, as
                // a flattened snapshot list.
                return _validationErrors.SelectMany(err => err.Value).ToList();
            }
            if (_validationErrors.ContainsKey(propertyName))
            {
                return _validationErrors[propertyName];
            }
            else
            {
                // A property with no recorded errors yields null rather than an empty sequence.
                return null;
            }
        }

        /// <summary>
        /// Gets a flag that indicates whether this model has any data errors; required by the
        /// <see cref="INotifyDataErrorInfo"/> interface
        /// </summary>
        public bool HasErrors { get { return _validationErrors.Any(); } }

        #endregion
    }
}
