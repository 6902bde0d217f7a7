/*
 * Reasons a job was cancelled, with zero meaning none. Values follow declaration order, so
 * inserting a member shifts every later value.
 */
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum PAJobCancellationReason
    {
        None = 0,
        Application,
        User,
        Printer,
        RequiresDuplex,
        MonoOnly,
        ColorOnly,
        NUp,
        ZeroBalance,
        Disconnected,
        Security,
        ServerError,
        CannotDuplex,
        Custom,
        Compatibility,
        Limit,
        Licensing,
        ActiveDirectory,
        BillingCodesClientDisabled,
        BillingCodesValidationFailed
    }
}
