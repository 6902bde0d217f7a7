namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Used to specify the order for releasing pending jobs from a stopped queue.
    /// </summary>
    public enum ReleaseSortOption
    {
        /// <summary>
        /// Releases the oldest held jobs first.
        /// </summary>
        OldestJobsFirst,
        /// <summary>
        /// Releases the newest held jobs first.
        /// </summary>
        NewestJobsFirst
    }

    /// <summary>
    /// Used to determine which functions are sent to the device fragment as valid options which 
    /// should be displayed on the screens.
    /// </summary>
    public enum RestrictionFunctionType
    {
        /// <summary>
        /// Sends every function to the device screens.
        /// </summary>
        All,
        MonoPrints,
        ColorPrints,
        AllPrints,
        MonoCopies,
        ColorCopies,
        AllCopies,
        AllScans,
        AllFaxes,
        /// <summary>
        /// Covers colour prints and colour copies together.
        /// </summary>
        AllColor,
        /// <summary>
        /// No function (HPEmbeddedConfiguration leaves it out of the list it offers); the device
        /// functions the Konica configuration restricts: document box, fax, network, print, scan,
        /// e-mail.
        /// </summary>
        None,
        DocBox,
        Fax,
        Network,
        Print,
        Scan,
        SendEmail
    }

    /// <summary>
    /// Used to determine if the selected functions should be allowed or disallowed.
    /// </summary>
    public enum RestrictionActionType
    {
        /// <summary>
        /// The selected functions are blocked.
        /// </summary>
        Disallow,
        /// <summary>
        /// The selected functions are permitted.
        /// </summary>
        Allow
    }

    /// <summary>
    /// Used to determine how the embedded device authentication process should work.
    /// </summary>
    public enum CopierAuthOption
    {
        None,
        PIN,
        CardReader,
        /// <summary>
        /// Lets users sign in with either a card or a PIN.
        /// </summary>
        CardReaderOrPin,
        /// <summary>
        /// Signs users in with their network credentials.
        /// </summary>
        Network,
        /// <summary>
        /// Signs users in with their account (user name and password).
        /// </summary>
        Account
    }

    /// <summary>
    /// How a Lexmark device came in: read from the device (automatic) or registered with the Lexmark cloud by its PIN.
    /// </summary>
    public enum EmbeddedDeviceType
    {
        LexmarkAutomatic,
        LexmarkCloud
    }

    /// <summary>
    /// Used to limit the activity type sequestered from a queue (ex. only prints, only faxes, etc).
    /// </summary>
    public enum ActivityTypes
    {
        /// <summary>
        /// Used when the activity type cannot be determined; All starts at 0.
        /// </summary>
        Unknown = -1,
        All,
        Print,
        Copy,
        Scan,
        Fax
    }

    public enum LexmarkLogLevel
    {
        ErrorsOnly,
        Simple,
        Full,
        /// <summary>
        /// Turns device logging off.
        /// </summary>
        NoLogging
    }

    public enum KyoceraLogLevel
    {
        ErrorsOnly,
        Simple,
        Full,
        /// <summary>
        /// Turns device logging off.
        /// </summary>
        NoLogging
    }

    public enum RicohEmbeddedLogLevel
    {
        // the level a device's services report at by default
        Normal = 1,
        /// <summary>
        /// The explicit values must stay in step with the aspect logging levels, so do not renumber
        /// them.
        /// </summary>
        Errors = 2, //used to correctly align with aspect logging levels
        Simple = 3,
        /// <summary>
        /// Takes the value 4, one above Simple.
        /// </summary>
        Full
    }

    public enum RicohEmbeddedProductType
    {
        Xlet,
        Android,
        /// <summary>
        /// The product types of the device kinds DeviceKindExtensions.ToProductType names.
        /// </summary>
        RicohImagio300,
        RicohImagio500,
        RicohImagio700,
        Op2Plus
    }
}
