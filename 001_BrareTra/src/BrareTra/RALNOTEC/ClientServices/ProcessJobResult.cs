using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
  /// <summary>
  /// Each enum property here carries XmlIgnore and is mirrored by a hidden ...Serialize integer
  /// property whose XmlElement name is what peers read. Keep both halves and the element name when
  /// adding or renaming an enum property.
  /// </summary>
  [Serializable()]
  public partial class ProcessJobResult
  {
    private PAJobProcessingStage _processedToStage;
    /// <summary>
    /// The ...Set flags are not tied to their values by code: assigning TrackOption leaves
    /// TrackOptionSet unchanged. A producer must set both, e.g. TrackOption 0 with TrackOptionSet
    /// true to send an explicit zero.
    /// </summary>
    private bool _trackOptionSet;
    private PATrackOption _trackOption;
    /// <summary>
    /// CancelReason has no Set flag, so a 0 reason cannot be told from one that was never assigned.
    /// </summary>
    private PAJobCancellationReason _cancelReason;
    private string _customCancelEventMessage;
    private bool _pricingChanged;
    private PAPriceOption _priceOption;
    private bool _countPagesAsPhysical;
    /// <summary>
    /// Decimal costs are written with culture-invariant XML formatting, so a 0.05 cost reads back
    /// as 0.05 whatever either machine's locale is.
    /// </summary>
    private decimal _bwUnitCost;
    private decimal _colorUnitCost;
    /// <summary>
    /// Reference-typed members default to null, and XmlSerializer omits null elements. A receiver
    /// therefore sees null here when no modifier was sent.
    /// </summary>
    private CostModifier _processModifier;
    private CostModifier _userModifier;
    private PAJobType _jobType;
    private PAJobSpecialFlags _specialFlags;
    private bool _secureOptionSet;
    private PASecureOption _secureOption;
    /// <summary>
    /// Same pairing as TrackOptionSet: false is the default for IgnoreBalances, so only
    /// IgnoreBalancesSet shows whether that false was chosen.
    /// </summary>
    private bool _ignoreBalancesSet;
    private bool _ignoreBalances;
    private bool _forceLateRuleAudit;
    /// <summary>
    /// Lists start null and nothing in this class creates them. Code reading PaperSizes, Messages
    /// or CustomFields must allow for null as well as empty.
    /// </summary>
    private List<PricingPaperSize> _paperSizes;
    private List<JobMessage> _messages;
    /// <summary>
    /// Lets a receiver tell a deliberately empty or null CustomFields from one that was never
    /// filled in. Set it whenever the field list is meant to apply.
    /// </summary>
    private bool _customFieldsAreSet;
    private List<CustomField> _customFields;

    /// <summary>
    /// Gets or sets the processed to stage.
    /// 
    /// Helps the client determine where processing factors that may have
    /// changed things. Enables the client to skip unaffected steps.
    /// </summary>
    /// <value>The processed to stage.</value>
    [XmlIgnore]
    public PAJobProcessingStage ProcessedToStage
    {
      get { return _processedToStage; }
      set { _processedToStage = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [XmlElement("ProcessedToStage")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public int ProcessedToStageSerialize
    {
      // The int-to-enum casts in these ...Serialize setters do no range check. A value no member
      // defines, such as 99, is stored as 99 rather than rejected, and the same holds for every
      // ...Serialize property below.
      get { return (int)_processedToStage; } set { _processedToStage = (PAJobProcessingStage)value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the TrackOption value is valid.
    /// 
    /// This is to fix a problem with serialization.
    /// </summary>
    /// <value><c>true</c> if [track option set]; otherwise, <c>false</c>.</value>
    /// <remarks>Serialization (DataContractSerializer in this case) will only send values that are not
    /// set to their defaults.  
    /// This is fine for most of the enum wrappers, as they have 0 as not being set, 1 as not being
    /// in use, etc., but the Track enums the 0 value is Track.None.  This causes "None" to not serialize.
    /// This flag is a way to get around this issue and serialize Track.None through the wire.
    /// </remarks>
    public bool TrackOptionSet
    {
      get { return _trackOptionSet; }
      set { _trackOptionSet = value; }
    }

    /// <summary>
    /// Gets or sets the track option.
    /// </summary>
    /// <value>The track option.</value>
    [XmlIgnore]
    public PATrackOption TrackOption
    {
      // TrackOption and TrackOptionSerialize share _trackOption, and only the integer form is read
      // from XML. After deserialization TrackOption holds whatever that element carried, or 0 if
      // it was absent.
      get { return _trackOption; }
      set { _trackOption = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [XmlElement("TrackOption")]
    public int TrackOptionSerialize
    {
      get { return (int)_trackOption; } set { _trackOption = (PATrackOption)value; }
    }

    /// <summary>
    /// Gets or sets the cancel reason.
    /// </summary>
    /// <value>The cancel reason.</value>
    [XmlIgnore]
    public PAJobCancellationReason CancelReason
    {
      get { return _cancelReason; }
      set { _cancelReason = value; }
    }

    /// <summary>
    /// Will be sent as the event message for pjce_EventCanceled
    /// </summary>
    /// <value>The custom cancel event message.</value>
    public string CustomCancelEventMessage
    {
      get { return _customCancelEventMessage; }
      set { _customCancelEventMessage = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [XmlElement("CancelReason")]
    public int CancelReasonSerialize
    {
      get { return (int)_cancelReason; } set { _cancelReason = (PAJobCancellationReason)value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [pricing changed].
    /// </summary>
    /// <value><c>true</c> if [pricing changed]; otherwise, <c>false</c>.</value>
    public bool PricingChanged
    {
      get { return _pricingChanged; }
      set { _pricingChanged = value; }
    }

    /// <summary>
    /// Gets or sets the price option.
    /// </summary>
    /// <value>The price option.</value>
    [XmlIgnore]
    public PAPriceOption PriceOption
    {
      get { return _priceOption; }
      set { _priceOption = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [XmlElement("PriceOption")]
    public int PriceOptionSerialize
    {
      get { return (int)_priceOption; } set { _priceOption = (PAPriceOption)value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether physical pages are counted.
    /// </summary>
    /// <value><c>true</c> if [count pages as physical]; otherwise, <c>false</c>.</value>
    public bool CountPagesAsPhysical
    {
      get { return _countPagesAsPhysical; }
      set { _countPagesAsPhysical = value; }
    }

    /// <summary>
    /// Gets or sets the BW unit cost.
    /// </summary>
    /// <value>The BW unit cost.</value>
    public decimal BWUnitCost
    {
      get { return _bwUnitCost; }
      set { _bwUnitCost = value; }
    }

    /// <summary>
    /// Gets or sets the color unit cost.
    /// </summary>
    /// <value>The color unit cost.</value>
    public decimal ColorUnitCost
    {
      get { return _colorUnitCost; }
      set { _colorUnitCost = value; }
    }

    /// <summary>
    /// Gets or sets the process modifier.  This is used by the client for tracking so the
    /// correct costs are applied to user/account/printer tracked accounting.
    /// IMPORTANT: This is not the modifier ID sent to the server for job costing, this should
    /// be maintained separately.
    /// </summary>
    /// <value>The process modifier.</value>
    public CostModifier ProcessModifier
    {
      get { return _processModifier; }
      set { _processModifier = value; }
    }

    /// <summary>
    /// Gets or sets the user modifier.  This is used by the client for tracking so the
    /// correct costs are applied to user/account/printer tracked accounting.
    /// IMPORTANT: This is not the modifier ID sent to the server for job costing, this should
    /// be maintained separately.
    /// </summary>
    /// <value>The user modifier.</value>
    public CostModifier UserModifier
    {
      get { return _userModifier; }
      set { _userModifier = value; }
    }

    /// <summary>
    /// Gets or sets the type of the job.
    /// </summary>
    /// <value>The type of the job.</value>
    [XmlIgnore]
    public PAJobType JobType
    {
      get { return _jobType; }
      set { _jobType = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [XmlElement("JobType")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public int JobTypeSerialize
    {
      get { return (int)_jobType; } set { _jobType = (PAJobType)value; }
    }

    /// <summary>
    /// Gets or sets the special flags.
    /// </summary>
    /// <value>The special flags.</value>
    [XmlIgnore]
    public PAJobSpecialFlags SpecialFlags
    {
      get { return _specialFlags; }
      set { _specialFlags = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [XmlElement("SpecialFlags")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public int SpecialFlagsSerialize
    {
      get { return (int)_specialFlags; } set { _specialFlags = (PAJobSpecialFlags)value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the SecureOption value is valid.
    /// 
    /// This is to fix a problem with serialization.
    /// </summary>
    /// <value><c>true</c> if [secure option set]; otherwise, <c>false</c>.</value>
    /// <remarks>Serialization (DataContractSerializer in this case) will only send values that are not
    /// set to their defaults.  
    /// This is fine for most of the enum wrappers, as they have 0 as not being set, 1 as not being
    /// in use, etc., but the Secure enums the 0 value is Secure.Disabled.  This causes "Disabled" to not serialize.
    /// This flag is a way to get around this issue and serialize Secure.Disabled through the wire.
    /// </remarks>
    public bool SecureOptionSet
    {
      get { return _secureOptionSet; }
      set { _secureOptionSet = value; }
    }

    /// <summary>
    /// Gets or sets the secure option.
    /// </summary>
    /// <value>The secure option.</value>
    [XmlIgnore]
    public PASecureOption SecureOption
    {
      get { return _secureOption; }
      set { _secureOption = value; }
    }

    /// <summary>
    /// Used when serializing the ProcessJobResult object to XML.
    /// This can't be consumed outside of the binary XML serialization, so is not usable with JSON.
    /// </summary>
    [XmlElement("SecureOption")]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public int SecureOptionSerialize
    {
      get { return (int)_secureOption; } set { _secureOption = (PASecureOption)value; }
    }

    /// <summary>
    /// Gets or sets whether the IgnoreBalances value is set
    /// </summary>
    /// <value>The ignore balances set.</value>
    public bool IgnoreBalancesSet
    {
      get { return _ignoreBalancesSet; }
      set { _ignoreBalancesSet = value; }
    }

    /// <summary>
    /// Gets or sets whether or not the client is able to PreCalculate (should be true), or PostCalculate (old
    /// PostCalculate client.)
    /// </summary>
    /// <value><c>true</c> if [ignore balances]; otherwise, <c>false</c>.</value>
    public bool IgnoreBalances
    {
      get { return _ignoreBalances; }
      set { _ignoreBalances = value; }
    }

    /// <summary>
    /// Gets or sets whether or not this should be a late rule audit.  This would be true ONLY if called from
    /// a MFD - on old clients.  New clients will not set this.
    /// </summary>
    /// <value><c>true</c> if [force late rule audit]; otherwise, <c>false</c>.</value>
    public bool ForceLateRuleAudit
    {
      get { return _forceLateRuleAudit; }
      set { _forceLateRuleAudit = value; }
    }

    /// <summary>
    /// Gets or sets the paper sizes.
    /// </summary>
    /// <value>The paper sizes.</value>
    public List<PricingPaperSize> PaperSizes
    {
      get { return _paperSizes; }
      set { _paperSizes = value; }
    }

    /// <summary>
    /// Gets or sets the messages that the client should display or take action on.
    /// </summary>
    /// <value>The messages.</value>
    public List<JobMessage> Messages
    {
      get { return _messages; }
      set { _messages = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [custom fields are set].
    /// 
    /// This is to fix a problem with serialization.
    /// </summary>
    /// <value><c>true</c> if [custom fields are set]; otherwise, <c>false</c>.</value>
    /// <remarks>Serialization (DataContractSerializer in this case) will only send values that are not
    /// set to their defaults.
    /// This flag is a way to get around this issue.
    /// </remarks>
    public bool CustomFieldsAreSet
    {
      get { return _customFieldsAreSet; }
      set { _customFieldsAreSet = value; }
    }

    /// <summary>
    /// Gets or sets the custom fields.
    /// </summary>
    /// <value>The custom fields.</value>
    public List<CustomField> CustomFields
    {
      get { return _customFields; }
      set { _customFields = value; }
    }
  }
}
