using System;

namespace BrareTra.RALNOTEC.Models
{
    public enum PASecureOption
    {
        NoSecure = 0, //no secured printing
        SecureNoHold, // secured printing, no release station hold, release immediately
        SecureAndHold,
        //secured printing, release station hold, released via the release station, for a single release
        SecureHoldAsk,
        //secured printing, release station hold, released via the release station, choose single or multiple releases
        BillingCode, // the job goes on once its billing codes are valid
        Ask, // the user answers at the desktop whether the job goes on
        ActiveDirectory, // the job goes on once its user account is found in the directory
        NonSecure = NoSecure
    }


    /// <summary>
    /// Why a held job cannot be released yet.
    /// </summary>
    public enum PASecureReleasableState
    {
        Ready = 0,
        WaitingForAuthentication,
        WaitingForPayload,
        Expired,
        MaxReleased
    }

    /// <summary>
    /// Flags: both bits set (0x03) means it is waiting for both payload and authentication; zero
    /// means ready.
    /// </summary>
    [Flags]
    public enum PASecureSubmissionState
    {
        //job is ready to be released
        ReadyToRelease = 0x00,
        //the job is still waiting for it's payload (printjob) to come in
        WaitingForPayload = 0x01,
        //the user is still awaiting authentication from the authentication source before the job can be released
        WaitingForAuthentication = 0x02
    }
}
