/*
 * Provides fixed English labels for the job exporter's column list as static properties. They sit
 * in the ObriRia.Resources namespace rather than one that matches their folder, so users refer to
 * that namespace.
 */
namespace ObriRia.Resources
{
    /// <summary>
    /// Texts of the job exporter's column list heads (JobResources.Export_Columns_*).
    /// </summary>
    public static class JobResources
    {
        public static string Export_Columns_ColumnHeader { get { return "Column header"; } }
        /// <summary>
        /// The help text for the Data source field.
        /// </summary>
        public static string Export_Columns_DataSourceDescription { get { return "The job field the column is written from"; } }
        public static string Export_Columns_DataSourceField { get { return "Data source"; } }
        public static string Export_Columns_ExportOrder { get { return "Export order"; } }
        /// <summary>
        /// The move, remove and select labels are button captions for a column row.
        /// </summary>
        public static string Export_Columns_MoveDown { get { return "Move down"; } }
        public static string Export_Columns_MoveUp { get { return "Move up"; } }
        public static string Export_Columns_RemoveColumn { get { return "Remove"; } }
        public static string Export_Columns_Sample { get { return "Sample"; } }
        public static string Export_Columns_Select { get { return "Select"; } }
        public static string Export_Columns_SortOrder { get { return "Sort order"; } }
    }
}
