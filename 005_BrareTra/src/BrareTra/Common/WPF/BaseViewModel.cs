/*
 * Base view model that adds attribute-driven and custom validation on top of BaseChangeModel, and
 * reports the results through INotifyDataErrorInfo and a bindable list of messages. Property
 * setters call SetValidateModelProperty, which runs a full ValidateModel pass only when
 * SetPropertyValue returns true. Each pass rebuilds the shared _validationErrors dictionary,
 * copies every message into CurrentErrors, and then raises ErrorsChanged for each affected
 * property. The view model also receives window load and close callbacks, and it can ask its
 * window to close by raising RequestClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace BrareTra.Common.WPF
{
    public abstract class BaseViewModel : BaseChangeModel, INotifyDataErrorInfo, IViewModelWindowsEventHandler
    {
        /// <summary>
        /// Maps property names to their messages for the current pass. ValidateModelProperties
        /// empties it at the start of each pass, so entries exist only for properties that failed.
        /// </summary>
        protected readonly Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();
        protected ObservableCollection<string> _observableErrors = new ObservableCollection<string>();
        public ObservableCollection<string> CurrentErrors { get { return _observableErrors; } }

        public virtual void HandleWindowLoaded() { }
        /// <summary>
        /// Returning false makes BaseWindow cancel the close.
        /// </summary>
        public virtual bool HandleWindowClosing() { return true; }
        public event EventHandler RequestClose;
        protected void OnRequestClose()
        {
            // Copying the event to a local before the null check means a handler removed between
            // the check and the call cannot leave a null to invoke.
            var handler = RequestClose;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected void SetValidateModelProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            bool changedValid;
            SetValidateModelProperty(ref field, newValue, out changedValid, propertyName);
        }

        protected void SetValidateModelProperty<T>(ref T field, T newValue, out bool changeValid, [CallerMemberName] string propertyName = null)
        {
            // changeValid carries SetPropertyValue's result, and validation runs only when it is
            // true, so a write that SetPropertyValue rejects leaves the errors as they were.
            changeValid = SetPropertyValue(ref field, newValue, propertyName: propertyName);
            if(changeValid)
                ValidateModel();
            return;
        }

        protected T SetValidateModelProperty<T>(T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            // Returns newValue when SetPropertyValue reports true and otherwise returns the field
            // value passed in. Callers must assign the result themselves, and no validation pass
            // runs.
            return SetPropertyValue(ref field, newValue, propertyName: propertyName) ? newValue : field;
        }

        protected void ValidateModel()
        {
            // The keys are copied before the pass clears the dictionary, so properties whose
            // errors have just gone away still get an ErrorsChanged event.
            var previousErrorProperties = _validationErrors.Keys.ToList();
            ValidateModelProperties();
            // This runs after the attribute pass because that pass clears the dictionary, so
            // errors added here with AddValidationError survive into RefreshErrors.
            ValidatePropertiesCustom();
            RefreshErrors();
            // For example, if Name had errors before and Age has them now, events go out for both
            // Name and Age. ToList fixes the set of names before any handler runs.
            foreach (var name in previousErrorProperties.Union(_validationErrors.Keys).ToList())
                InvokeErrorsChanged(name);
        }

        protected void RefreshErrors()
        {
            _observableErrors.Clear();
            foreach (var pair in _validationErrors)
                foreach (var msg in pair.Value)
                    _observableErrors.Add(msg);
        }

        protected void AddValidationError(string property, string message)
        {
            ICollection<string> messages;
            // The list is created on first use of a property, so repeated calls append messages
            // under the same key.
            if (!_validationErrors.TryGetValue(property, out messages))
            {
                messages = new List<string>();
                _validationErrors[property] = messages;
            }
            messages.Add(message);
        }

        protected virtual void ValidatePropertiesCustom() { }
        private void ValidateModelProperties()
        {
            _validationErrors.Clear();
            // Only public properties that carry at least one ValidationAttribute, inherited ones
            // included, are checked.
            IEnumerable<System.Reflection.PropertyInfo> propertiesToValidate = this.GetType().GetProperties()
                .Where(c => c.GetCustomAttributes(typeof(ValidationAttribute), true).Any());
            foreach (System.Reflection.PropertyInfo propertyInfo in propertiesToValidate)
            {
                // Each failing attribute yields one message formatted with the property name, and
                // passing attributes add nothing.
                IEnumerable<string> propertyErrors = propertyInfo.GetCustomAttributes(typeof(ValidationAttribute), true)
                    .OfType<ValidationAttribute>()
                    .Where(a => !a.IsValid(propertyInfo.GetValue(this, null)))
                    .Select(a => a.FormatErrorMessage(propertyInfo.Name))
                    .ToList();
                if (propertyErrors.Any())
                {
                    ICollection<string> currentErrors;
                    // An existing entry is merged into rather than overwritten, in case the name
                    // was already recorded earlier in the same pass.
                    if (!_validationErrors.TryGetValue(propertyInfo.Name, out currentErrors))
                        _validationErrors[propertyInfo.Name] = propertyErrors.ToList();
                    else
                        foreach (var err in propertyErrors) currentErrors.Add(err);
                }
            }
        }

        /// <summary>
        /// Raised after each validation pass for every property that had or now has errors.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        private void InvokeErrorsChanged(string propertyName) { var handler = ErrorsChanged; if (handler != null) handler(this, new DataErrorsChangedEventArgs(propertyName)); }
        public IEnumerable GetErrors(string propertyName)
        {
            // An unknown name returns null rather than an empty sequence, and a null propertyName
            // makes ContainsKey throw.
            if (_validationErrors.ContainsKey(propertyName))
                return _validationErrors[propertyName];
            return null;
        }

        public bool HasErrors
        {
            // True when any property, whether attribute-validated or custom, has an entry after
            // the last pass.
            get { return _validationErrors.Count > default(int); }
        }
    }
}
