namespace BrareTra.RALNOTEC.ClientServices
{
    using Models;

    #region Using Directives

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Settable members of this class return null (or true) whatever is assigned; the backing
    /// fields are never read or written here.
    /// </summary>
    public class CopierSession
    {
        /// <summary>
        /// Always reports true, and assignments are discarded, so callers cannot change it.
        /// </summary>
        public bool                                     Unlicensed
        {
            get { return true; }
            set { }
        }

        private bool _printClientMode;

        private Copier                                  _copier;

        private List<CustomField>                       _customFields;
        private List<PricingPaperSize>                  _allSizes;

        private CommonSettings _settings;
        public Copier Copier
        {
            get { return null; }
            set { }
        }
        public List<CustomField> AllFields
        {
            get { return null; }
            set { }
        }
        public List<PricingPaperSize> AllSizes
        {
            get { return null; }
            set { }
        }
        public CommonSettings Settings
        {
            get { return null; }
            set { }
        }
    }
}
