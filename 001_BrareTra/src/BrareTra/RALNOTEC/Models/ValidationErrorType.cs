namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Categories of validation failure, separating licensing and balance problems from general
    /// errors.
    /// </summary>
    public enum ValidationErrorType
    {
        General,
        Security,
        Balance,
        LicensingInvalid,
        LicensingNoUsers,
        UserInactive,
        LicensingNoConnectors,
        SecurityProfileHasResources,
        Warning,
        // a report the user may not run, a report whose search found no rows, a report template in error
        NoRights,
        NoResults,
        Template,
        // the object a service was asked for is not stored
        ObjectDoesNotExist,
        // an error of the copy audit API, with its numeric code (ValidateAPIError)
        APIError,
        // a report parameter's value missing or out of its range (ParameterNumber)
        MissingRequiredProperty,
        InvalidParameter,
        // the sign-in checks of the client web API's token provider
        None,
        Invalid_Account_Locked_Out,
        Invalid_Concurrent_IP_Limit,
        Invalid_Concurrent_License_Limit,
        Invalid_Multiple_User_Log_In,
        Invalid_Twenty_Four_Hour_Password_Change_Limit,
        Invalid_Sixty_Minute_Password_Change_Limit,
        ServiceCommunicationError,
        AppConfigurationError,
        // a device's setting that doesn't match the one registration expects
        DataInvalid,
        // a device or record the call asked for was not found
        NotFound,
        // a failed result, as a device screen sets its severity (ValidateResult.Severity)
        Error,
        // a value given that the check refuses (the Ricoh screen's user)
        BadValue,
        // a required value missing (Check.IfVarIsInvalid)
        IsNull
    }
}
