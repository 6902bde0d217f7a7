/*
 * What happens at a limit: allow the job, finish it and then limit, or stop it.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum LimitReachedActionType : byte
    {
        AllowJob,
        FinishJobAndLimit,
        StopJob
    }
}
