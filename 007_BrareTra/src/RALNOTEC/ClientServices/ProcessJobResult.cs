using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json.Serialization;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Carries the outcome of processing one job back to the service: pricing, tracking,
    /// secure-release and balance overrides, cancellation reason, messages and custom fields. Each
    /// enum is kept in a private field and sent over XML as a plain integer through a hidden
    /// companion property.
    /// </summary>
    [Serializable()]
    public class ProcessJobResult
    {
        #region Public Properties

        /// <summary>
        /// Undefined until the processor records a stage. A result that is never given a stage
        /// serializes as the integer value of Undefined.
        /// </summary>
        private PAJobProcessingStage _processedToStage = PAJobProcessingStage.Undefined;
        /// <summary>
        /// Gets or sets the stage that the job has reached in the 
        /// </summary>
        [XmlIgnore()]
        public PAJobProcessingStage ProcessedToStage
        {
            get { return _processedToStage; }
            set
            {
                // No validation is done here. Any stage value is accepted and copied straight into
                // the field that ProcessedToStageSerialize reads.
                _processedToStage = value;
            }
        }

        /// <summary>
        /// Because it is an XMLElement, the ProcessedToStage cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("ProcessedToStage"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int ProcessedToStageSerialize
        {
            // The XML serializer writes the enum's underlying integer. Renumbering
            // PAJobProcessingStage therefore changes what older clients read back.
            get { return (int)_processedToStage; }
            // An integer with no matching enum member is cast as is and never rejected, so unknown
            // stages from a newer peer pass through unchanged.
            set { _processedToStage = (PAJobProcessingStage)value; }
        }

        /// <summary>
        /// Only a flag that the caller set TrackOption on purpose. Nothing in this class sets it
        /// automatically when TrackOption changes, so callers must set both.
        /// </summary>
        private bool _trackOptionSet = false;
        /// <summary>
        /// Defaults to Off, so a result that never touches tracking serializes the Off value rather
        /// than leaving the element out.
        /// </summary>
        private PA7.Models.PATrackOption _trackOption = PA7.Models.PATrackOption.Off;

        /// <summary>
        /// Will be set to true if the track option is manually set
        /// </summary>
        public bool TrackOptionSet
        {
            get
            {
                return _trackOptionSet;
            }
            set
            {
                _trackOptionSet = value;
            }
        }

        /// <summary>
        /// Hidden from XML so the value is written only once, as the integer from
        /// TrackOptionSerialize under the element name "TrackOption".
        /// </summary>
        [XmlIgnore()]
        public PA7.Models.PATrackOption TrackOption
        {
            get { return _trackOption; }
            set { _trackOption = value; }
        }

        /// <summary>
        /// Because it is an XMLElement, the TrackOption cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("TrackOption"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int TrackOptionSerialize
        {
            get { return (int)_trackOption; }
            // The cast is unchecked, so out-of-range integers are stored as undefined enum values.
            set { _trackOption = (PA7.Models.PATrackOption)value; }
        }
        
        /// <summary>
        /// NA by default, so a job that was not cancelled still carries a definite reason value.
        /// </summary>
        private PA7.Models.PAJobCancellationReason _cancelReason = PA7.Models.PAJobCancellationReason.NA;
        /// <summary>
        /// The reason for the cancellation of the job, if CancelJob returns TRUE
        /// </summary>
        [XmlIgnore()]
        public PA7.Models.PAJobCancellationReason CancelReason
        {
            get { return _cancelReason; }
            set { _cancelReason = value; }
        }

        /// <summary>
        /// Plain string with no default. It stays null unless a caller sets it and is serialized
        /// under its own name.
        /// </summary>
        public string CustomCancelEventMessage { get; set; }

        /// <summary>
        /// Because it is an XMLElement, the CancelReason cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("CancelReason"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int CancelReasonSerialize
        {
            // Both the integer and enum views share _cancelReason, so setting either one updates
            // the other immediately.
            get { return (int)_cancelReason; }
            set { _cancelReason = (PA7.Models.PAJobCancellationReason)value; }
        }

        /// <summary>
        /// The constructor overrides this field's false initializer with true.
        /// </summary>
        private bool _pricingChanged = false;
        /// <summary>
        /// Gets or sets whether the pricing for the job changed
        /// </summary>
        public bool PricingChanged
        {
            get { return _pricingChanged; }
            set { _pricingChanged = value; }
        }

        /// <summary>
        /// Off by default. The BWUnitCost and ColorUnitCost overrides are meant to apply under
        /// PAPriceOption.Manual.
        /// </summary>
        private PA7.Models.PAPriceOption _priceOption = PA7.Models.PAPriceOption.Off;


        /// <summary>
        /// Gets or sets the price option to use for the cost calculation for the job
        /// </summary>
        [XmlIgnore()]
        public PA7.Models.PAPriceOption PriceOption
        {
            get { return _priceOption; }
            set { _priceOption = value; }
        }

        /// <summary>
        /// Because it is an XMLElement, the PriceOption cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("PriceOption"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int PriceOptionSerialize
        {
            // Written as an integer under the element name "PriceOption". Keep the enum values
            // stable for clients that are already deployed.
            get { return (int)_priceOption; }
            set { _priceOption = (PA7.Models.PAPriceOption)value; }
        }

        /// <summary>
        /// Gets whether to count the pages outputted as physical pages for the given paper size if counting in sheets
        /// More specfically, if the job is duplex and counting in sheets, this will count the pages as leaf sheets and divide the page count by 2.
        /// By default, this is set to TRUE. To manually calculate the pages in sheets instead of pages for purpose of pricing, or to use a different
        /// pagesize for counting, set this to FALSE.
        /// </summary>
        public bool CountPagesAsPhysical { get; set; }

        /// <summary>
        /// The cost per B&amp;W page that should be used during the pricing calculation. Only override this if you need to use a different
        /// cost than the one that has been defined in the administration portal. Then, you can set the PriceOption property to 
        /// PAPriceOption.Manual.
        /// </summary>
        public decimal BWUnitCost { get; set; }

        /// <summary>
        /// The cost per Color page that should be used during the pricing calculation. Only override this if you need to use a different
        /// cost than the one that has been defined in the administration portal. Then, you can set the PriceOption property to 
        /// PAPriceOption.Manual.
        /// </summary>
        public decimal ColorUnitCost { get; set; }

        /// <summary>
        /// Gets or sets the cost modifier to use. If this is not null, the pricing engine will use it rather
        /// than a modifier defined for the user, group, printer, queue, or the defaults.
        /// </summary>
        /// <remarks>An appropriate use for this is if you want to give every user in an environment a 10% discount.
        /// It is theoretically possible to create 10 different modifiers for each user, but a much better idea is to just
        /// create one for yourself and set it to every job for which you need a 10% discount. To do this, set PriceOption
        /// to "Off" and ProcessModifier to the Cost Modifier object that is set to a 10% discount.</remarks>
        public CostModifier ProcessModifier { get; set; }

        /// <summary>
        /// Gets or sets the cost modifier to charge the job as. This charges the user the cost as if they were
        /// a different user. It works like ProcessModifier, but the user's modifier is determined rather than yours.
        /// </summary>
        /// <remarks>Starting with version 7.1.4, if you want to charge the job at no cost to the user, recommended
        /// ways of doing so are either by defining a modifier that gives a 100% discount, or by using a custom rule
        /// similar to the following: 
        /// 
        /// result.PriceOption = PAPriceOption.Off;
        /// result.ProcessModifier = null;
        /// result.UserModifier = null;
        /// 
        /// //do not apply any cost modifiers
        /// this.PricingRule = PAPricingRule.PreventModifiers;
        /// 
        /// //this property is only used when using custom pricing
        /// //without modifiers, and must always be set to zero
        /// result.BWUnitCost = 0.00;
        ///
        /// Prior to version 7.1.4, the correct way to have a user print without cost was to define a user modifier
        /// that does not use a cost rule ("A"), which will result in all of the discount percentages being 0%.
        /// This causes issues in some search queries in the interface. The reason modifiers are not explicitly
        /// disabled by a rule for this method is because these modifiers were meant to be used specifically for
        /// saved users on user types, which customers configure on each client, making it impossible to tell
        /// if this is their intention or not. The new custom rule allows them to make this explicit.
        /// </remarks>
        public CostModifier UserModifier { get; set; }

        /// <summary>
        /// Gets or sets the type of job this is for purpose of tracking and reporting
        /// </summary>
        [XmlIgnore()]
        public PAJobType JobType { get; set; }

        /// <summary>
        /// Because it is an XMLElement, the JobType cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("JobType"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int JobTypeSerialize
        {
            // JobType is an auto-property with no initializer, so a new result serializes as the
            // integer 0.
            get { return (int)JobType; }
            set { JobType = (PAJobType)value; }
        }

        /// <summary>
        /// Gets or sets special flags that should pertain to the job's processing
        /// </summary>
        /// <remarks>This serves no functional purpose other than to mark jobs so they are search by admins and
        /// to determine on what basis a job was printed (whether it was forced to Web Release by a special flag
        /// or a secure option).</remarks>
        [XmlIgnore()]
        public PAJobSpecialFlags SpecialFlags { get; set; }

        /// <summary>
        /// Because it is an XMLElement, the SpecialFlags cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("SpecialFlags"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int SpecialFlagsSerialize
        {
            // SpecialFlags is a flags-style value stored as one integer. Combined flags round-trip
            // as their bitwise sum, for example 1 | 4 becomes 5.
            get { return (int)SpecialFlags; }
            set { SpecialFlags = (PAJobSpecialFlags)value; }
        }

        /// <summary>
        /// Same pattern as TrackOptionSet: this marks a deliberate override and is kept separately
        /// from the SecureOption value.
        /// </summary>
        private bool _secureOptionSet = false;
        private PA7.Models.PASecureOption _secureOption = PA7.Models.PASecureOption.Off;

        /// <summary>
        /// Indicates if the secure option is manually set
        /// </summary>
        public bool SecureOptionSet
        {
            get
            {
                return _secureOptionSet;
            }
            set
            {
                _secureOptionSet = value;
            }
        }

        /// <summary>
        /// Gets or sets the secure option to use when processing for the job
        /// </summary>
        [XmlIgnore()]
        public PA7.Models.PASecureOption SecureOption
        {
            get { return _secureOption; }
            set { _secureOption = value; }
        }

        /// <summary>
        /// Because it is an XMLElement, the SecureOption cannot be accessed to set the value of the integer behind it
        /// This will cast the value as an XMLElement so it can be set, but not read
        /// </summary>
        [XmlElement("SecureOption"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int SecureOptionSerialize
        {
            // Unchecked cast in both directions, with the same stability rule as the other
            // serialized enums.
            get { return (int)_secureOption; }
            set { _secureOption = (PA7.Models.PASecureOption)value; }
        }

        /// <summary>
        /// Set true when IgnoreBalances is being overridden on purpose. Setting IgnoreBalances does
        /// not update this flag.
        /// </summary>
        private bool _ignoreBalancesSet = false;
        private bool _ignoreBalances = false;

        /// <summary>
        /// Distinguishes "left at default" from "explicitly false". Both states serialize
        /// IgnoreBalances as false.
        /// </summary>
        public bool IgnoreBalancesSet
        {
            get
            {
                return _ignoreBalancesSet;
            }
            set
            {
                _ignoreBalancesSet = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the ignore balances setting for the user (allow jobs when balance is insufficient) should be
        /// overriden and set to TRUE.The user's current balance is calculated, which may result in a negative
        /// account balance. This is not typically recommendation because it likely means that they have been through
        /// court and are paying a settlement amount, or your client has legit accounts that need to have access to
        /// everything at all times. By default, this is set to FALSE. The default behavior, if you do not set this 
        /// setting to TRUE, is to either prevent balance by cancelling the job, or to cancel the job but allow the
        /// user to remote swipe the job to print another time when there is a sufficient balance.
        /// </summary>
        public bool IgnoreBalances
        {
            // When this is true, the user's balance may be driven negative by the job.
            get { return _ignoreBalances; }
            set { _ignoreBalances = value; }
        }

        /// <summary>
        /// False by default, so rules keep their normal audit timing unless a caller opts in.
        /// </summary>
        private bool _forceLateRuleAudit = false;
        /// <summary>
        /// Gets or sets whether to force a late rule audit for securing the job
        /// </summary>
        /// <remarks>If an early rule is set to check the number of impressions printed, the page count is only known
        /// once the job processes. Setting this property to TRUE will force BrareTra 7.2 to check the job at secure
        /// queue time rather than when it first arrives rather than doing a late audit, so the rule actually works.
        /// For speed sake you should only do this if you have configured the job history database, however. Without
        /// access to the job history, there is no way reliably reconcile the user's count, which the rule uses,
        /// in a manner that is fast enough so as not to slow the system down.
        /// <para>Regardless, if the user is over the limits at the time the job reaches the secure queue, it will still
        /// be removed. Just expect to see the job cancelled in the logs more than once.</para></remarks>
        public bool ForceLateRuleAudit
        {
            get { return _forceLateRuleAudit; }
            set { _forceLateRuleAudit = value; }
        }

        /// <summary>
        /// Gets or sets a list of Pricing Paper Sizes to use for the pricing calculation. Only define this if you
        /// are overriding the price option or user at your own end.
        /// </summary>
        public List<PricingPaperSize> PaperSizes { get; set; }

        /// <summary>
        /// Gets the messages that will be displayed to the step that was being processed at the time this result
        /// was returned. By default, the messages returned will be displayed to normal users on their the clients.
        /// </summary>
        /// <remarks>If you are doing deep processing later on, such as OCR or document conversion, you should
        /// subscribe to SecureJobProcessed, ReleaseJobProcessed, ReleaseQueueJobSecured, and ScanPullJobDownloaded
        /// events. Those will send special events for admins with additional information. The UserJobMessage sent
        /// from here will still be sent so that users are aware of their document conversion status.</remarks>
        public List<PA7.Models.JobMessage> Messages { get; set; }

        /// <summary>
        /// Paired with CustomFields, which the constructor leaves null. A consumer should check
        /// this flag rather than test the list for null.
        /// </summary>
        private bool _customFieldsAreSet = false;
        /// <summary>
        /// Gets or sets whether the custom fields have been explicitly set 
        /// </summary>
        public bool CustomFieldsAreSet
        {
            get { return _customFieldsAreSet; }
            set { _customFieldsAreSet = value; }
        }

        /// <summary>
        /// Gets or sets a list of custom fields to use for a job at time of release
        /// </summary>
        public List<CustomField> CustomFields { get; set; }


        #endregion

        #region Constructor
        /// <summary>
        /// Creates an instance of the ProcessJobResult object with default settings
        /// Track option is OFF
        /// Price option is OFF
        /// Ignore Balances is FALSE
        /// Job type is None
        /// Modifiers are not set
        /// Custom fields are not set
        /// </summary>
        public ProcessJobResult()
        {
            //set required defaults
            this.CountPagesAsPhysical = true;
            // True by default so that pricing values set manually by a caller are honoured. Clear
            // it when the result should not alter pricing.
            this.PricingChanged = true; //this adds support for the legacy method where they can set the pricing manually and we respect it

            //default to none for special flags
            this.SpecialFlags = PAJobSpecialFlags.None;
            // Null rather than an empty list, so "not set" stays distinct from "set to no fields".
            // PaperSizes and Messages are also null until a caller assigns them.
            this.CustomFields = null;
        }

        #endregion


    }
}
