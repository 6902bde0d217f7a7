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
    public partial class RelayCommand : RelayCommandBase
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

        /// <summary>
        /// Create a ICommand driven by delegates that take the command's parameter.
        /// </summary>
        /// <param name="execute">Execute method - detail the desired application behaviour.</param>
        /// <param name="canExecute">Predicate that describes whether the command can be executed. Optional: null means always.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }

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
    public partial class RelayCommand<T> : RelayCommandBase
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
    }
    #endregion // RelayCommand<T>
}
