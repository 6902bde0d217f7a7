using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Adds validation from DataAnnotations attributes through INotifyDataErrorInfo, a flat list of
    /// all errors for display, close requests, and window load and close hooks.
    /// </summary>
    public abstract class BaseViewModel : BaseChangeModel, INotifyDataErrorInfo, IViewModelWindowsEventHandler
    {
        #region Validation

        /// <summary>
        /// Current set of errors being held by the ViewModel, used specifically by the presentation layer. MUST not be set by the ViewModel.
        /// </summary>
        public ObservableCollection<string> CurrentErrors { get { return _observableErrors; } }

        #region Event Handlers

        /// <summary>
        /// Called when The window is loaded but not shown
        /// </summary>
        public virtual void HandleWindowLoaded() { }

        /// <summary>
        /// Called when The window is about to close
        /// </summary>
        /// <returns>TRUE will allow close to proceed, FALSE will abort close</returns>
        public virtual bool HandleWindowClosing() { return true; }

        #endregion

        /// <summary>
        /// Event for request close of window
        /// </summary>
        public event EventHandler RequestClose;

        /// <summary>
        /// Invoke the RequestClose event.
        /// </summary>
        protected void OnRequestClose() { if (RequestClose != null) RequestClose(this, EventArgs.Empty); }

        /// <summary>
        /// Sets a property value, validates the model, alerts listeners to the change.
        /// </summary>
        /// <typeparam name="T">Type of model property.</typeparam>
        /// <param name="field">Reference to property</param>
        /// <param name="newValue">New value to update property with.</param>
        /// <param name="propertyName">Name of the property.  Automatically provided automatically by compiler.</param>
        protected void SetValidateModelProperty<T>(ref T field, T newValue, [CallerMemberName]string propertyName = null)
        {
            // Whether the new value passed validation is discarded here.
            bool changedValid;
            SetValidateModelProperty(ref field, newValue, out changedValid, propertyName);
        }

        /// <summary>
        /// Sets a property value, validates the model, alerts listeners to the change.
        /// </summary>
        /// <typeparam name="T">Type of model property.</typeparam>
        /// <param name="field">Reference to property</param>
        /// <param name="newValue">New value to update property with.</param>
        /// <param name="changeValid">TRUE - change was valid, FALSE - was invalid.</param>
        /// <param name="propertyName">Name of the property.  Automatically provided automatically by compiler.</param>
        protected void SetValidateModelProperty<T>(ref T field, T newValue, out bool changeValid, [CallerMemberName]string propertyName = null)
        {
            changeValid = false;
            // Assigning the same value runs no validation and raises no events.
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;                                        // set the property (sets to empty str)

                // Earlier errors for this property are dropped first, so its entry always reflects
                // the latest value.
                if (_validationErrors.ContainsKey(propertyName))        // remove any errors from current dictionary
                    _validationErrors.Remove(propertyName);

                // get new validation errors
                var propInfo = this.GetType().GetProperty(propertyName);
                // The property is looked up by the caller's member name. This must be called from
                // a public property setter, because a name with no public property gives null and
                // throws.
                var attributes = propInfo.GetCustomAttributes(true).OfType<ValidationAttribute>();    // get attributes
                // Each failing attribute contributes its message, formatted with an empty field
                // name.
                IList<string> errors = (from va in attributes                                        // run the validation
                                        where !va.IsValid(newValue)
                                        select va.FormatErrorMessage(string.Empty)).ToList();
                changeValid = (errors.Count == 0);

                if (errors != null)
                {
                    if (errors.Count > 0)
                        _validationErrors.Add(propertyName, errors);    // add new validation errors
                    UpdateObservableErrors();                           // update observable errors
                    RaiseErrorsChanged(propertyName);                   // send events for errors.
                    // Marks the model dirty and notifies the property after its errors are
                    // published.
                    OnPropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Sets a property value, validates the model, alerts listeners to the change.
        /// </summary>
        /// <typeparam name="T">Type of model property.</typeparam>
        /// <param name="field">Reference to property</param>
        /// <param name="newValue">New value to update property with.</param>
        /// <param name="propertyName">Name of the property.  Automatically provided automatically by compiler.</param>
        /// <returns>New Value</returns>
        protected T SetValidateModelProperty<T>(T field, T newValue, [CallerMemberName]string propertyName = null)
        {
            // The field is passed by value, so the caller must store the returned value.
            SetValidateModelProperty(ref field, newValue, propertyName);
            return newValue;
        }

        /// <summary>
        /// Validates the model property attributes, and calls overridable custom validation logic for full model validation.
        /// </summary>
        protected void ValidateModel()
        {
            // Full validation clears all errors, runs attribute checks on every property, then the
            // custom rules, then republishes.
            this.ClearErrors();
            var context = new ValidationContext(this, serviceProvider: null, items: null);
            var results = new List<ValidationResult>();
            // validateAllProperties makes the validator check every property attribute, not only
            // Required.
            if (!Validator.TryValidateObject(this, context, results, validateAllProperties: true))
            {
                foreach (var result in results)
                {
                    // Only the first member name is used, so each result must name at least one
                    // member.
                    AddValidationError(result.MemberNames.ElementAt(0), result.ErrorMessage);
                }
            }

            // Custom rules run after attribute checks and add through AddValidationError. Their
            // errors reach CurrentErrors only through RefreshErrors.
            ValidatePropertiesCustom();
            RefreshErrors();
        }

        /// <summary>
        /// Notify all bound errors that they have changed.
        /// </summary>
        protected void RefreshErrors()
        {
            UpdateObservableErrors();
            // Raises the event for every property with errors. Properties cleared earlier were
            // already notified by ClearErrors.
            foreach (string property in _validationErrors.Keys)
                RaiseErrorsChanged(property);
        }

        /// <summary>
        /// Add an error for the given property.
        /// </summary>
        /// <param name="property">Property the error is associated with.</param>
        /// <param name="message">Message for the error.</param>
        protected void AddValidationError(string property, string message)
        {
            // Messages are appended, so a property can collect several.
            if (_validationErrors.ContainsKey(property))
                _validationErrors[property].Add(message);
            else
                _validationErrors.Add(property, new List<string> { message });
        }

        /// <summary>
        /// Called by ValidateModel, allows the model to do extra custom validation.
        /// </summary>
        protected virtual void ValidatePropertiesCustom() { }

        /// <summary>
        /// Clear errors refreshes all validation errors.
        /// </summary>
        private void ClearErrors()
        {
            // Keys are copied before clearing so each previously invalid property still gets
            // ErrorsChanged and drops its old error.
            List<string> properties = (from kv in _validationErrors select kv.Key).ToList();

            _observableErrors.Clear();
            _validationErrors.Clear();

            foreach (string property in properties)
                RaiseErrorsChanged(property);
        }

        /// <summary>
        /// Rebuild the observable errors from the validation errors.
        /// </summary>
        private void UpdateObservableErrors()
        {
            // Flattened in dictionary order with one entry per message. The same message from two
            // properties appears twice.
            _observableErrors.Clear();
            foreach (ICollection<string> errors in _validationErrors.Values)
                foreach (string e in errors)
                    _observableErrors.Add(e);
        }

        /// <summary>
        /// Dictionary of properties with validation errors.
        /// </summary>
        protected readonly Dictionary<string, ICollection<string>> _validationErrors
            = new Dictionary<string, ICollection<string>>();

        /// <summary>
        /// Observable errors.
        /// </summary>
        protected ObservableCollection<string> _observableErrors
            = new ObservableCollection<string>();

        #region INotifyDataErrorInfo

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns null for an unknown name and for entity-level requests with a null or empty
        /// name.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName)
                || !_validationErrors.ContainsKey(propertyName))
                return null;

            return _validationErrors[propertyName];
        }

        /// <summary>
        /// True while any property has an entry in the dictionary.
        /// </summary>
        public bool HasErrors
        {
            get { return _validationErrors.Count > 0; }
        }

        #endregion

        #endregion

    }
}
