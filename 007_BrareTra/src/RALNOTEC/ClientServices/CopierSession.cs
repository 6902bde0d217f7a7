/*
 * Bundles what one copier session works with: the Copier, its custom fields, the pricing paper
 * sizes and the common settings. Each sits behind a plain get/set property that stores whatever is
 * assigned, null included, while Unlicensed reads true every time and drops any assigned value.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using Models;

    #region Using Directives

    using System.Collections.Generic;

    #endregion

    public class CopierSession
    {
        public bool                                     Unlicensed
        {
            get { return true; }
            set { }
        }

        private bool _printClientMode;

        private Copier                                  _copier;

        /// <summary>
        /// The list getters return the stored instances, so a caller adding to AllFields or
        /// AllSizes changes the session's own lists.
        /// </summary>
        private List<CustomField>                       _customFields;
        private List<PricingPaperSize>                  _allSizes;

        private CommonSettings _settings;
        public Copier Copier
        {
            get { return _copier; }
            set { _copier = value; }
        }
        public List<CustomField> AllFields
        {
            get { return _customFields; }
            set { _customFields = value; }
        }
        public List<PricingPaperSize> AllSizes
        {
            get { return _allSizes; }
            set { _allSizes = value; }
        }
        public CommonSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
    }
}
