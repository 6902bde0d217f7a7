/*
 * XAML markup extension that holds an icon source string and a pixel size, set through the
 * constructor or as properties; as shown, ProvideValue returns null and SizeMatches accepts every
 * frame.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.IO.Packaging;
using System.Windows;

namespace BrareTra.Common.WPF
{
    public class IconImageExtension : MarkupExtension
    {
        #region Public properties

        public string Source { get; set; }
        public int Size { get; set; }

        #endregion

        #region Extension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }

        /// <summary>
        /// The positional constructor lets XAML pass source and size as arguments; the empty one
        /// serves property syntax.
        /// </summary>
        public IconImageExtension(string source, int size)
        {
            Source = source;
            Size = size;
        }
        public IconImageExtension()
        {
        }

        #endregion

        private bool SizeMatches(BitmapFrame f)
        {
            return true;
        }
    }
}
