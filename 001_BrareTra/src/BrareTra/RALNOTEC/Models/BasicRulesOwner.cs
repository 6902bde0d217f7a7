using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Pairs a BasicRules instance with who last modified it and when; BasicRules may be null when
    /// no rules are attached.
    /// </summary>
    public class BasicRulesOwner
    {
        /// <summary>
        /// Gets or sets the date modified.
        /// </summary>
        /// <value>
        /// The date modified.
        /// </value>
        public DateTime DateModified { get; set; }

        /// <summary>
        /// Gets or sets the user modified.
        /// </summary>
        /// <value>
        /// The user modified.
        /// </value>
        public string UserModified { get; set; }

        /// <summary>
        /// Gets or sets the basic rules.
        /// </summary>
        /// <value>
        /// The basic rules.
        /// </value>
        public BasicRules BasicRules { get; set; }
        // What a copy audit activity (CopyAuditModels.Activity.ToBasicRulesOwner) carries over into its rules:
        // its description, the activity it is for, its authentication and the prompts its users answer (no columns;
        // an application's description is its own).
        public virtual string Description { get; set; }
        [NotMapped] public bool ForPrinters { get; set; }
        [NotMapped] public bool ForCopiers { get; set; }
        [NotMapped] public CopyAuditModels.ActivityTypes WorkflowActivityType { get; set; }
        [NotMapped] public CopyAuditModels.AuthentTypes AuthentType { get; set; }
        [NotMapped] public bool FrameNativePrompts { get; set; }
        [NotMapped] public bool AllowDiscountCodes { get; set; }
        [NotMapped] public bool AllowExpenseCodes { get; set; }
        [NotMapped] public bool AllowJobCodes { get; set; }
        [NotMapped] public bool AllowPOCodes { get; set; }
        [NotMapped] public bool AllowProjectCodes { get; set; }
        [NotMapped] public bool AllowAdHocCharges { get; set; }
        [NotMapped] public bool AllowRateProfiles { get; set; }
        [NotMapped] public bool AllowDescriptions { get; set; }
        [NotMapped] public bool AllowPaperSizes { get; set; }
        [NotMapped] public bool AllowPaperTypes { get; set; }
        [NotMapped] public bool AllowDoNotBillOption { get; set; }
        [NotMapped] public bool AllowPONumbers { get; set; }
        [NotMapped] public bool AllowClients { get; set; }
        [NotMapped] public bool AllowMatters { get; set; }
        [NotMapped] public bool CallWebServices { get; set; }
        [NotMapped] public bool AllowPreSetAmounts { get; set; }
        // the ids of the codes, profiles, sizes, types and charges offered at the prompts
        [NotMapped] public List<int> _DiscountCodes { get; set; }
        [NotMapped] public List<int> _ExpenseCodes { get; set; }
        [NotMapped] public List<int> _JobCodes { get; set; }
        [NotMapped] public List<int> _POCodes { get; set; }
        [NotMapped] public List<int> _ProjectCodes { get; set; }
        [NotMapped] public List<int> _RateProfiles { get; set; }
        [NotMapped] public List<int> _PaperSizes { get; set; }
        [NotMapped] public List<int> _PaperTypes { get; set; }
        [NotMapped] public List<int> _AdHocCharges { get; set; }
        [NotMapped] public List<decimal> _PreSetAmounts { get; set; }

        /// <summary>
        /// The network copier audit terminal's settings (NCAActivity.ToBasicRulesOwner, FromBasicRulesOwner).
        /// </summary>
        [NotMapped] public BasicRulesOwnerSettings Settings { get; set; } = new BasicRulesOwnerSettings();

        /// <summary>
        /// An embedded configuration's restrictions and limits, shared with it (EmbeddedConfiguration.ToBasicRulesOwner, FromBasicRulesOwner).
        /// </summary>
        [NotMapped] public List<BrareTra.RALNOTEC.Embedded.Restriction> Restrictions { get; set; }
        [NotMapped] public List<Limit> Limits { get; set; }
    }

    /// <summary>
    /// A network copier audit terminal's settings: its limits or its price profile's, its timeouts, its MAC
    /// address and side pulses, and whether it shows the user's balance.
    /// </summary>
    public class BasicRulesOwnerSettings
    {
        public List<Limit> Limits { get; set; }
        public bool UseLimitsFromProfile { get; set; }
        public PriceProfile SelectedPriceProfile { get; set; }
        public int InactivityTimeout { get; set; }
        public bool HideUserBalances { get; set; }
        public int TimeoutSeconds { get; set; }
        public string MAC { get; set; }
        public short SidePulses { get; set; }
    }
}
