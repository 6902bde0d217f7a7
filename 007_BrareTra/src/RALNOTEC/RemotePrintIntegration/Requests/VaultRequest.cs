using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    /// <summary>
    /// Wrapper for making requests to the Vaults API endpoint.
    /// </summary>
    public class VaultRequest : BaseRequest
    {
        /// <summary>
        /// Specify the region that the Vault belongs to.
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// Specify the sub-region that the Vault belongs to.
        /// </summary>
        public string SubRegion { get; set; }

        /// <summary>
        /// Gets the vault.
        /// </summary>
        /// <returns></returns>
        public async Task<Vault> GetVaultAsync()
        {
            // Every call returns a new Vault built with its default constructor. Region and
            // SubRegion are not read here, so the result is the same whatever they hold.
            return new Vault();
        }
    }
}
