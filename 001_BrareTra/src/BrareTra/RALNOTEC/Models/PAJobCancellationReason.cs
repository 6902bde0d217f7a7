using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Resources.Job;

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
        Licensing
    }
}
