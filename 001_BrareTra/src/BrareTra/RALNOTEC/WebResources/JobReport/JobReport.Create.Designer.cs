namespace BrareTra.RALNOTEC.WebResources.JobReport {
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public class Create {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Create() { }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get { return resourceMan; } }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; } }
        public static string CreateAndBuildButton {
            get { return null; } }
        public static string CreateModalHeader {
            get { return null; } }
        public static string DuplciateNameError {
            get { return null; } }
        public static string FullReportDescription {
            get { return null; } }
        public static string JobReportNameLabel {
            get { return null; } }
        public static string JobReportTypeLabel {
            get { return null; } }
        public static string NameMissingError {
            get { return null; } }
        public static string SummaryReportDescription {
            get { return null; } }
        static Create() { }
    }
}
