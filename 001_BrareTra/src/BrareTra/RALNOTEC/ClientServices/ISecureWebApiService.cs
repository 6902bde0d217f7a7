#region Using Statements
using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;
#endregion Using Statements

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Submits jobs from mobile devices into the secure release hold.
    /// </summary>
    public interface ISecureWebApiService : IWebApiService
    {
        /// <summary>
        /// Submits a mobile job to be secured for release
        /// </summary>
        /// <param name="toSubmit">MobileJob object to submit</param>
        /// <returns>ServerSubmitResult with result of submitting job</returns>
        Task<APIResult<SecureSubmitResult>> SubmitMobileJobAsync(MobileJob toSubmit);
    }
}
