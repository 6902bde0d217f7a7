namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Negative values are errors, zero is valid, positive values are validation failures.
    /// </summary>
    public enum PALicenseState
    {
        //return negative values for errors

        //validate result
        InvalidTooManyConnectors = -4,
        InvalidTooManyUsers = -3,
        //an error exists with the license returned from the server: see PALicense.LastError
        Corrupt = -2,
        //we could not communicate with the server: see PALicense.LastError
        ServerError = -1,

        //one will return one of these statuses when it is valid
        Valid = 0,

        //one will return some of these validation codes
        InvalidBadKeyOrCustomerName = 1,
        InvalidExpired = 2,
        InvalidLocked = 3,
        InvalidNeedsReactivation = 4,

        //states the licence decision (Licensing.PAInstallation, ProductLicense) reports
        Okay = Valid,
        Unlicensed = 5,
        Invalid = 6,
        LimitedTerm = 7,
        Expired = 8,
        BadLicense = 9,
        ExceedsPrinterLimit = 10,
        Trial = 11,
        GracePeriod = 12,
        SupportOnly = 13
    }
}
