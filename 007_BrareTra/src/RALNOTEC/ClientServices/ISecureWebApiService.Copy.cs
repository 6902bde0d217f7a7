/*
 * Declares one call that submits a mobile job and returns a secure-submit result.
 */
using System.Threading.Tasks;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{
    public interface ISecureWebApiService : IWebApiService
    {
        Task<APIResult<SecureSubmitResult>> SubmitMobileJobAsync(MobileJob toSubmit);
    }
}
