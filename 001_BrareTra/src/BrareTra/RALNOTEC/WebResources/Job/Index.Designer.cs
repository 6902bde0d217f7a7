namespace BrareTra.RALNOTEC.WebResources.Job {
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public class Index {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Index() { }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get { return resourceMan; } }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; } }
        public static string AccountCodeEditTitle {
            get { return null; } }
        public static string AccountingCodeTooLong {
            get { return null; } }
        public static string AddCriteriaDropdownButton {
            get { return null; } }
        public static string BWLabel {
            get { return null; } }
        public static string BWPriceOverrideRangeError {
            get { return null; } }
        public static string ClearAll {
            get { return null; } }
        public static string ClearOverrides {
            get { return null; } }
        public static string ColorLabel {
            get { return null; } }
        public static string ColorPriceOverrideRangeError {
            get { return null; } }
        public static string ConfirmDelete {
            get { return null; } }
        public static string CreateNewDataViewText {
            get { return null; } }
        public static string CustomFieldSearchCriteriaHeaderText {
            get { return null; } }
        public static string DataViewPopoverAddRemoveColumnText {
            get { return null; } }
        public static string DataViewPopoverCopyText {
            get { return null; } }
        public static string DataViewPopoverCreateText {
            get { return null; } }
        public static string DataViewPopoverDeleteText {
            get { return null; } }
        public static string DatePrintedLabel {
            get { return null; } }
        public static string ExportButton {
            get { return null; } }
        public static string FindJobsButton {
            get { return null; } }
        public static string JobDataHeading {
            get { return null; } }
        public static string JobReportButton {
            get { return null; } }
        public static string JobSearchCriteriaHeaderText {
            get { return null; } }
        public static string JobSearchInitialText {
            get { return null; } }
        public static string Matches {
            get { return null; } }
        public static string NoJobsFound {
            get { return null; } }
        public static string NoJobsSelected {
            get { return null; } }
        public static string OverridesTitle {
            get { return null; } }
        public static string PriceOverrideButtonText {
            get { return null; } }
        public static string PriceOverrideMessage1 {
            get { return null; } }
        public static string PriceOverrideMessage2 {
            get { return null; } }
        public static string PriceOverrideMessage3 {
            get { return null; } }
        public static string PrinterDropdownText {
            get { return null; } }
        public static string PrinterGroupDropdownText {
            get { return null; } }
        public static string PrinterGroupLabel {
            get { return null; } }
        public static string PrinterLabel {
            get { return null; } }
        public static string SearchFor {
            get { return null; } }
        public static string SearchPrinterGroupsLabel {
            get { return null; } }
        public static string SearchUserGroupsLabel {
            get { return null; } }
        public static string SubTitle {
            get { return null; } }
        public static string Title {
            get { return null; } }
        public static string UserDropdownText {
            get { return null; } }
        public static string UserGroupDropdownText {
            get { return null; } }
        public static string UserGroupLabel {
            get { return null; } }
        public static string UserLabel {
            get { return null; } }
        static Index() { }
    }
}
