// Resource class for the dialog labels (Models.PAJustificationType), whose .resx no part holds; the strings are in DialogBox_Resources.resx beside it.
namespace BrareTra.RALNOTEC.Resources.User
{
    /// <summary>
    /// Static accessors for the dialog's left and right justification labels, read from the
    /// DialogBox_Resources table.
    /// </summary>
    public class DialogBox_Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal DialogBox_Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The first read creates the manager for this class's resources and caches it in
                // resourceMan for every later lookup.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.Resources.User.DialogBox_Resources", typeof(DialogBox_Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Culture is shared by all callers; while it is null, its initial value, the thread's
        /// current UI culture decides the text.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each property reads from the manager on every access, so a Culture change shows on the
        /// next read.
        /// </summary>
        public static string AccuracyEditor_JustificationLeft
        {
            get { return ResourceManager.GetString("AccuracyEditor_JustificationLeft", resourceCulture); }
        }

        public static string AccuracyEditor_JustificationRight
        {
            get { return ResourceManager.GetString("AccuracyEditor_JustificationRight", resourceCulture); }
        }
    }
}
