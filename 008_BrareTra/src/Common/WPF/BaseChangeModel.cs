using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrareTra.Common.WPF
{
    /// <summary>
    /// Base for bindable models. It raises PropertyChanged and keeps IsDirty, which is set on the
    /// first real change and cleared only by ClearDirty.
    /// </summary>
    public abstract class BaseChangeModel : INotifyPropertyChanged
    {
        #region Events and Common Properties

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Flag indicating the model has changed from its original source.
        /// </summary>
        protected bool _isDirty;
        public bool IsDirty { get { return _isDirty; } }

        /// <summary>
        /// Clear the is Dirty flag.
        /// </summary>
        public void ClearDirty()
        {
            // Notifies IsDirty itself without marking dirty, so clearing does not set the flag
            // again at once.
            if (_isDirty)
            {
                _isDirty = false;
                this.OnPropertyChanged("IsDirty", /* markDirty */ false);
            }
        }

        /// <summary>
        /// Notify someone that something has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        public void NotifyProperty(string propertyName)
        {
            // Refreshes bindings for a property, such as a computed one, without marking the model
            // dirty.
            this.OnPropertyChanged(propertyName, /* markDirty */ false);
        }

        #endregion

        /// <summary>
        /// Changes the backing field and notifies any listeners that a property value has changed.
        /// </summary>
        /// <typeparam name="T">Type of the value.</typeparam>
        /// <param name="field">Reference to the backing field.</param>
        /// <param name="newValue">New value for the property.</param>
        /// <param name="markDirty">Flag to mark the object as dirty or not.</param>
        /// <param name="propertyName">Name of the property.  Used by the caller member name automatically.</param>
        /// <returns>True if the value has changed, false if there was no change.</returns>
        protected bool ChangeNotifyProperty<T>(ref T field, T newValue, bool markDirty = true, [CallerMemberName] string propertyName = null)
        {
            bool valueChanged = false;
            // An equal value is ignored, so setting the same value raises nothing and leaves
            // IsDirty unchanged.
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                valueChanged = true;
                field = newValue;
                this.OnPropertyChanged(propertyName, markDirty);
            }

            return valueChanged;
        }

        /// <summary>
        /// Changes the backing field and notifies any listeners that a property value has changed.
        /// </summary>
        /// <typeparam name="T">Type of the value.</typeparam>
        /// <param name="field">Backing field.</param>
        /// <param name="newValue">New value for the field.</param>
        /// <param name="markDirty">Flag to mark the object as dirty or not.</param>
        /// <param name="propertyName">Name of the property.  Used by caller member name automatically.</param>
        /// <returns>New value.  This allows the method to modify the value before sending the newValue back.</returns>
        protected T ChangeNotifyProperty<T>(T field, T newValue, bool markDirty = true, [CallerMemberName] string propertyName = null)
        {
            // The field is passed by value, so only notification happens here. The caller must
            // store the returned value in its own field.
            ChangeNotifyProperty(ref field, newValue, markDirty, propertyName);
            return newValue;
        }

        /// <summary>
        /// Notify property changed.  Optionally sets the object's dirty flag to true.  Only marks the object as dirty if the object doesn't already have its IsDirty flag set.
        /// </summary>
        /// <param name="propertyName">Property that changed value (THIS LITERALLY MEANS DIDN'T HAVE THE SAME VALUE SET AGAIN)</param>
        /// <param name="markDirty">TRUE - mark the object as dirty.</param>
        protected void OnPropertyChanged(string propertyName, bool markDirty = true)
        {
            bool isDirtyChanged = false;
            // IsDirty only moves from false to true here, and it stays set until ClearDirty.
            if (!_isDirty)
            {
                if (markDirty)
                {
                    _isDirty = true;
                    isDirtyChanged = true;
                }
            }

            // The handler is copied to a local so a listener removed on another thread cannot
            // leave a null between the test and the call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
                // The IsDirty notification follows the property's own, and only on the change that
                // set it.
                if (isDirtyChanged)
                    handler(this, new PropertyChangedEventArgs("IsDirty"));
            }
        }
    }
}
