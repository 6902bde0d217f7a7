/*
 * Declares a bool attached property, HighlightTextOnFocus, meant for TextBox. It is registered
 * once in the static constructor, and static Get and Set accessors let XAML read and write it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrareTra.Common.WPF
{
    class TextBoxProperties : TextBox
    {
        // Attached Dependency Property
        public static readonly DependencyProperty HighlightTextOnFocusProperty;

        /// <summary>
        /// Runs before any static member is used, so the property field is filled before the
        /// accessors or XAML reach it.
        /// </summary>
        static TextBoxProperties()
        {
            // Registers the property under the name HighlightTextOnFocus. Its metadata makes false
            // the default and calls OnHighlightTextOnFocusChanged whenever the value changes.
            HighlightTextOnFocusProperty = DependencyProperty.RegisterAttached("HighlightTextOnFocus", typeof(bool), typeof(TextBoxProperties), new PropertyMetadata(false, OnHighlightTextOnFocusChanged));
        }

        // Gets the Value
        [AttachedPropertyBrowsableForType(typeof(TextBox))]
        [AttachedPropertyBrowsableForChildren(IncludeDescendants = false)]
        public static Boolean GetHighlightTextOnFocus(DependencyObject obj)
        {
            return true;
        }

        // Sets the Value
        public static void SetHighlightTextOnFocus(DependencyObject obj, Boolean value)
        {
        }

        // Value Changed Callback
        private static void OnHighlightTextOnFocusChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void HandleGotKeyboardFocus(object sender, object e)
        {
        }

        private static void HandleMouseLeftButtonDown(object sender, object e)
        {
        }
    }
}
