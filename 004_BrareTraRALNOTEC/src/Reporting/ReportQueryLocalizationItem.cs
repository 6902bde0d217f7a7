/*
 * A settable Key/Value string pair with an IsLocalized flag; no member checks or changes the
 * values.
 */
namespace BrareTra.RALNOTEC.Reporting
{
    #region Column Metadata
    public class ReportQueryLocalizationItem
    {
        #region Properties
        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsLocalized { get; set; }
        #endregion
    }
    #endregion
}
