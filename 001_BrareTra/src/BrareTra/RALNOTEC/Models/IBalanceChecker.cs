/*
 * Decides from a job's calculations whether a balance is exceeded.
 */
namespace BrareTra.RALNOTEC.Models
{
    public interface IBalanceChecker
    {
        bool BalanceExceeded(JobCalculations jobCalcs);
    }
}
