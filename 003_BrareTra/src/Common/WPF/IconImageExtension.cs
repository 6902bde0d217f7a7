using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows;
using System.Drawing;

namespace BrareTra.Common.WPF
{
    public class IconImageExtension : MarkupExtension
    {
        private string SourceValue;
        private int SizeValue;

        public string Source
        {
            get { return SourceValue; }
            set { SourceValue = value; }
        }

        public int Size
        {
            get { return SizeValue; }
            set { SizeValue = value; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The designer gets null so no file is read or icon extracted while the markup is
            // being edited.
            if ((DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject())))
                return null;

            // An empty or blank Source falls back to a fixed executable path; the fallback is
            // stored back into the field, so later calls on this instance reuse it.
            if (string.IsNullOrWhiteSpace(SourceValue))
                SourceValue = "C:\\windows\\system32\\PI8.exe";
            // Expansion runs after the fallback so a Source such as "%windir%\\notepad.exe" is
            // resolved before the icon is looked up.
            SourceValue = System.Environment.ExpandEnvironmentVariables(SourceValue);

            // A Size of zero means unset and becomes 16; negative values are kept as given.
            if (SizeValue == 0)
                SizeValue = 16;

                // Throws if the file does not exist, so a bad Source fails when the markup is
                // loaded.
                var icon = System.Drawing.Icon.ExtractAssociatedIcon(SourceValue);
                var stream = new MemoryStream();
                icon.Save(stream);
                // The stream must be rewound after Save, or the decoder would start reading at the
                // end and find no frames.
                stream.Seek(0, SeekOrigin.Begin);

                var bitmapImage = BitmapFrame.Create(stream).Decoder.Frames;
                // Frames at least as wide as Size come first, smallest first; narrower frames
                // follow, largest first. With frames of 16, 32 and 48 and Size 16, the result is
                // the 16 frame; with Size 64 it is the 48 frame.
                var larger = bitmapImage.OrderBy(f => f.Width < SizeValue).ThenBy(f => f.Width < SizeValue ? -f.Width : f.Width);

                Console.WriteLine("IconImageExtension: Width='{0}'", larger.First().Width);

                // First() throws InvalidOperationException only if the icon has no frames.
                return BitmapFrame.Create(larger.First());
        }

        /// <summary>
        /// Lets markup pass Source and Size positionally, in that order.
        /// </summary>
        public IconImageExtension(string source, int size) : base()
        {
            Source = source;
            Size = size;
        }

        /// <summary>
        /// Used when markup sets Source and Size as named properties.
        /// </summary>
        public IconImageExtension() : base()
        {

        }
    }

    //
    // Summary:
    //     A command whose sole purpose is to relay its functionality
    //     to other objects by invoking delegates. The default return
    //     value for the CanExecute method is 'true'.
    public abstract class RelayCommandBase : ICommand
    {
        #region Fields

        protected readonly Action<object> _execute;
        protected readonly Predicate<object> _canExecute;

        #endregion Fields

        #region Constructors

        //
        // Summary:
        //     Creates a new command.
        //
        // Parameters:
        //   executeMethod:
        //     The execution logic.
        //
        //   canExecuteMethod:
        //     The execution status logic.
        //
        // Exceptions:
        //   System.ArgumentNullException:
        protected RelayCommandBase(Action<object> executeMethod, Predicate<object> canExecuteMethod)
        {
            // Only the execute delegate is required; a null canExecute means always executable.
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");

            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        #endregion Constructors

        #region ICommand Members

        //
        // Summary:
        //     Occurs when changes occur that affect whether the command should execute.
        public virtual event EventHandler CanExecuteChanged;

        #endregion ICommand Members

        //
        // Summary:
        //     Raises System.Windows.Input.ICommand.CanExecuteChanged so every
        //     command invoker can requery to check if the command can execute.
        //
        // Remarks:
        //     Note: If the command source exists on a different thread than the UI thread, you
        //     must override this method and provide a Dispatcher object in order to force the
        //     CanExecuteChanged event to be raised on the UI thread instead.
        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }


        //
        // Summary:
        //     Raises the CanExecuteChanged event.
        protected virtual void OnCanExecuteChanged()
        {
            // Copying to a local avoids a race where the last handler unsubscribes between the
            // null check and the call.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region ICommand Members

        /// <summary>
        /// The ICommand members are explicit, so callers outside the class go through the typed
        /// RelayCommand overloads while WPF still reaches the virtual methods.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            Execute(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(parameter);
        }

        #endregion ICommand Members

        //
        // Summary:
        //     Defines the method that determines whether the command can execute in its current
        //     state.
        //
        // Parameters:
        //   parameter:
        //     Data used by the command. If the command does not require data to be passed,
        //     this object can be set to null.
        //
        // Returns:
        //     true if this command can be executed; otherwise, false.
        protected virtual bool CanExecute(object parameter)
        {
            // With no predicate every parameter is accepted.
            return _canExecute == null || _canExecute(parameter);
        }

        //
        // Summary:
        //     Defines the method to be called when the command is invoked.
        //
        // Parameters:
        //   parameter:
        //     Data used by the command. If the command does not require data to be passed,
        //     this object can be set to null.
        protected virtual void Execute(object parameter)
        {
            _execute(parameter);
        }
    }


    //
    // Summary:
    //     A command whose sole purpose is to relay its functionality
    //     to other objects by invoking delegates. The default return
    //     value for the CanExecute method is 'true'.
    public partial class RelayCommand : RelayCommandBase
    {

        //
        // Summary:
        //     Determines whether this command can execute.
        //
        // Returns:
        //     True if this command can be executed.
        public virtual bool CanExecute()
        {
            // Passes null, so any predicate given must accept a null parameter.
            return base.CanExecute(null);
        }


        //
        // Summary:
        //     Executes the command.
        public void Execute()
        {
            base.Execute(null);
        }

    }



    //
    // Summary:
    //     A command whose sole purpose is to relay its functionality
    //     to other objects by invoking delegates. The default return
    //     value for the CanExecute method is 'true'.
    public partial class RelayCommand<T> : RelayCommandBase
    {

        //
        // Summary:
        //     Will determine if this command can execute.
        //
        // Parameters:
        //   parameter:
        //     The parameter needed for the command's CanExecute.
        //
        //
        // Returns:
        //     True if this command can be executed.
        public virtual bool CanExecute(T parameter)
        {
            // The parameter is boxed to object; the predicate and action must cast it back to T
            // themselves.
            return base.CanExecute(parameter);
        }

        //
        // Summary:
        //     Executes the command on the data context.
        //
        // Parameters:
        //   parameter:
        //     The parameter needed for the command's Execute.
        public virtual void Execute(T parameter)
        {
            base.Execute(parameter);
        }

    }


}
