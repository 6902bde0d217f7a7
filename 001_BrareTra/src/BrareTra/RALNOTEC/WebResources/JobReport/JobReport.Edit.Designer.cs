namespace BrareTra.RALNOTEC.WebResources.JobReport {
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public class Edit {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal Edit() { }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get { return resourceMan; } }
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; } }
        public static string AddColumnButton {
            get { return null; } }
        public static string BuildButton {
            get { return null; } }
        public static string ChangeReportTypeTitle {
            get { return null; } }
        public static string ChangeToFullButton {
            get { return null; } }
        public static string ChangeToFullMessage {
            get { return null; } }
        public static string ChangeToSummaryButton {
            get { return null; } }
        public static string ChangeToSummaryMessage {
            get { return null; } }
        public static string ColumnHeading {
            get { return null; } }
        public static string ColumnPanelHeader {
            get { return null; } }
        public static string CustomFieldLabelFormat {
            get { return null; } }
        public static string DescriptionLabel {
            get { return null; } }
        public static string EmptyTotalOnText {
            get { return null; } }
        public static string FiltersPanelHeader {
            get { return null; } }
        public static string GeneralSettingsPanelHeader {
            get { return null; } }
        public static string HeaderHeading {
            get { return null; } }
        public static string HistoryHeading {
            get { return null; } }
        public static string ManageButton {
            get { return null; } }
        public static string ManageFiltersTitle {
            get { return null; } }
        public static string MultipleColumnsError {
            get { return null; } }
        public static string NoColumnsDefinedMessage {
            get { return null; } }
        public static string NoFiltersMessage {
            get { return null; } }
        public static string PageBreakSwitchLabel {
            get { return null; } }
        public static string PageTitle {
            get { return null; } }
        public static string PaperTypeLabel {
            get { return null; } }
        public static string PlaceholderText {
            get { return null; } }
        public static string PrintDateTextFormat {
            get { return null; } }
        public static string ReportNameLabel {
            get { return null; } }
        public static string ReportSubtitleLabel {
            get { return null; } }
        public static string ReportTitleLabel {
            get { return null; } }
        public static string ScheduleHeading {
            get { return null; } }
        public static string ShowJobCostTotalLabel {
            get { return null; } }
        public static string ShowJobCountTotalLabel {
            get { return null; } }
        public static string SortingHeading {
            get { return null; } }
        public static string SubTotalSwitchLabel {
            get { return null; } }
        public static string TotalByPanelHeader {
            get { return null; } }
        public static string TotalOnLabel {
            get { return null; } }
        public static string TotalOnPanelHeader {
            get { return null; } }
        public static string TypeLabel {
            get { return null; } }
        public static string UnitTotalsLabel {
            get { return null; } }
        public static string ValuesContainingText {
            get { return null; } }
        static Edit() { }
    }
}
