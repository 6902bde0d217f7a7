/*
 * Holds the prompt settings a copy-audit copier shows its user. Boolean switches choose which
 * prompts appear, and lists of ids limit what some of those prompts offer, alongside the
 * authentication type. It has no logic: every list starts null and every switch starts false.
 */
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    public class Prompts
    {
        #region Constructors
        public Prompts()
        {

        }
        #endregion

        #region Properties
        private bool allowComments = default(bool); public bool AllowComments { get { return allowComments; } set { allowComments = value; } }
        private bool useUserCustomFields = default(bool); public bool UseUserCustomFields { get { return useUserCustomFields; } set { useUserCustomFields = value; } }
        /// <summary>
        /// Null until set, like every list here, so code that reads it must check for null before
        /// iterating.
        /// </summary>
        private List<int> customFieldIds = default(List<int>); public List<int> CustomFieldIds { get { return customFieldIds; } set { customFieldIds = value; } }
        // which prompts the copier user answers, and the ids of the codes, profiles, sizes, types and charges offered there
        public bool FrameNativePrompts { get; set; }
        public bool AllowDiscountCodes { get; set; }
        public bool AllowExpenseCodes { get; set; }
        public bool AllowJobCodes { get; set; }
        public bool AllowPOCodes { get; set; }
        public bool AllowProjectCodes { get; set; }
        public bool AllowAdHocCharges { get; set; }
        public bool AllowRateProfiles { get; set; }
        public bool AllowDescriptions { get; set; }
        public bool AllowPaperSizes { get; set; }
        public bool AllowPaperTypes { get; set; }
        public bool AllowDoNotBill { get; set; }
        public bool AllowPONumbers { get; set; }
        public bool AllowClients { get; set; }
        public bool AllowMatters { get; set; }
        public bool CallWebServices { get; set; }
        public bool AllowPreSetAmounts { get; set; }
        /// <summary>
        /// Each list holds the selectable ids for the prompt with the matching Allow switch, for
        /// example JobCodes for AllowJobCodes.
        /// </summary>
        public List<int> DiscountCodes { get; set; }
        public List<int> ExpenseCodes { get; set; }
        public List<int> JobCodes { get; set; }
        public List<int> POCodes { get; set; }
        public List<int> ProjectCodes { get; set; }
        public List<int> RateProfiles { get; set; }
        public List<int> PaperSizes { get; set; }
        public List<int> PaperType { get; set; }
        public List<int> AdHocCharges { get; set; }
        /// <summary>
        /// Holds decimal amounts rather than ids, unlike the other lists.
        /// </summary>
        public List<decimal> PreSetAmounts { get; set; }
        public AuthentTypes AuthentType { get; set; }
        #endregion
    }
}
