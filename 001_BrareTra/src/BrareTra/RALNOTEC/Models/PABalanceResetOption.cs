/*
 * Balance reset choices: no change, all, zero, or zero and negative.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PABalanceResetOption
    {
        NoChange = 0,
        All = 1,
        Zero = 2,
        ZeroAndNegative = 3
    }
}
