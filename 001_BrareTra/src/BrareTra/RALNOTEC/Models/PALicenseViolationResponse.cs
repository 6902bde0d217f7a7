/*
 * Response to a licence violation: ignore the job or stop it.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PALicenseViolationResponse
    {
        IgnoreJob = 0,
        StopJob
    }
}
