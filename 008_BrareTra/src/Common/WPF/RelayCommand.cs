using System;
using System.Reflection;
using System.Windows.Input;

namespace BrareTra.Common.WPF
{
    #region RelayCommand

    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects
    /// by invoking delegates. The default return value for the CanExecute method
    /// is 'true'.<see cref="RaiseCanExecuteChanged"/> needs to be called whenever
    /// <see cref="CanExecute"/> is expected to return a different value.
    /// </summary>
    public class RelayCommand : RelayCommandBase
    {
        #region Constructors

        /// <summary>
        /// Create a ICommand driven by the two delegates.
        /// </summary>
        /// <param name="execute">Execute method - detail the desired application behaviour.</param>
        public RelayCommand(Action execute) : this(execute, () => true) { }

        /// <summary>
        /// Create a ICommand driven by the two delegates.
        /// </summary>
        /// <param name="execute">Execute method - detail the desired application behaviour.</param>
        /// <param name="canExecute">Predicate that describes whether the command can be executed. Optional.</param>
        public RelayCommand(Action execute, Func<bool> canExecute)
            : base(o => execute(), o => canExecute())
        {
            // The base call wraps the delegates in lambdas, so a null delegate is caught here and
            // not at construction of the base.
            if (execute == null || canExecute == null)
                throw new ArgumentNullException();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determine if the command is executable.
        /// </summary>
        public virtual bool CanExecute() { return base.CanExecute(null); }

        /// <summary>
        /// Execute the command.
        /// </summary>
        public void Execute() { base.Execute(null); }

        #endregion
    }

    #endregion // RelayCommand

    #region RelayCommand<T>

    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other objects
    /// by invoking delegates. The default return value for the CanExecute method
    /// is 'true'.<see cref="RaiseCanExecuteChanged"/> needs to be called whenever
    /// <see cref="CanExecute"/> is expected to return a different value.
    /// </summary>
    public class RelayCommand<T> : RelayCommandBase
    {

        #region Constructors

        /// <summary>
        /// Create a ICommand driven by the two delegates.
        /// </summary>
        /// <param name="execute">Execute method - detail the desired application behaviour.</param>
        public RelayCommand(Action<T> execute) : this(execute, o => true) { }

        /// <summary>
        /// Create a ICommand driven by the two delegates.
        /// </summary>
        /// <param name="execute">Execute method - detail the desired application behaviour.</param>
        /// <param name="canExecute">Predicate that describes whether the command can be executed. Optional.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
            : base(o => execute((T)o), o => canExecute((T)o))
        {
            if (execute == null || canExecute == null)
                throw new ArgumentNullException();

            // T must be a reference type or a Nullable. A command parameter can arrive as null,
            // which cannot be cast to a plain value type.
            var inputType = typeof(T);

            var inputTypeInfo = inputType.GetTypeInfo();
            // Types such as int or bool throw InvalidCastException here, at construction, rather
            // than on first use.
            if (inputTypeInfo.IsValueType)
            {
                if ((!inputTypeInfo.IsGenericType) ||
                     (!typeof(Nullable<>).GetTypeInfo().IsAssignableFrom(inputTypeInfo.GetGenericTypeDefinition().GetTypeInfo())))
                { throw new InvalidCastException(); }
            }
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// Determine if the command is executable.
        /// </summary>
        public virtual bool CanExecute(T parameter) { return base.CanExecute(parameter); }

        /// <summary>
        /// Execute the command.
        /// </summary>
        public virtual void Execute(T parameter) { base.Execute(parameter); }

        #endregion // Public Methods
    }
    #endregion // RelayCommand<T>

    #region RelayCommandBase
    /// <summary>
    /// RelayCommandBase
    /// </summary>
    public abstract class RelayCommandBase : ICommand
    {
        #region Fields

        /// <summary>
        /// Execute.
        /// </summary>
        protected readonly Action<object> _execute;

        /// <summary>
        /// Can Execute.
        /// </summary>
        protected readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Stores untyped delegates. Subclasses adapt their typed ones to object.
        /// </summary>
        protected RelayCommandBase(Action<object> executeMethod, Predicate<object> canExecuteMethod)
        {
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        #endregion // Constructors

        #region Public Methods

        /// <summary>
        /// Raised only by RaiseCanExecuteChanged and not linked to CommandManager. WPF re-queries
        /// CanExecute only when that is called.
        /// </summary>
        public virtual event EventHandler CanExecuteChanged;

        /// <summary>
        /// Informs clients that <see cref="CanExecute"/> has changed and needs to be polled.
        /// </summary>
        public void RaiseCanExecuteChanged() { this.OnCanExecuteChanged(); }

        /// <summary>
        /// Informs clients that <see cref="CanExecute"/> has changed and needs to be polled.
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Explicit ICommand members forward to the protected virtuals, so overrides also apply to
        /// calls from bindings.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            this.Execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return this.CanExecute(parameter);
        }

        protected virtual bool CanExecute(object parameter)
        {
            // In the typed subclass the parameter is cast to T inside this delegate, so a
            // parameter of the wrong type throws.
            return _canExecute.Invoke(parameter);
        }

        protected virtual void Execute(object parameter)
        {
            _execute.Invoke(parameter);
        }

        #endregion // Public Methods
    }
    #endregion
}
