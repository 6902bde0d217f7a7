using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class VaultRequest : BaseRequest
    {
        public string Region { get; set; }
        public string SubRegion { get; set; }

        /// <summary>
        /// Retrieves the license from the Vault the region and subregion are used to determine which part of the
        /// vault to fetch the license from.
        /// </summary>
        public async Task<Vault> GetVaultAsync()
        {
            Dictionary<string, string> query = new Dictionary<string, string>
            {
                { "Region", this.Region },
                { "SubRegion", this.SubRegion }
            };

            // The query keys must match the parameter names the gateway expects for the vault
            // grant.
            var response = await this.GetGatewayResponse<string>($"vault/grant", query);

            // Returns null rather than throwing when the gateway reports failure, so callers must
            // check for null before using the grant.
            return (response.IsSuccess) ? Vault.DeSerialize(response.Data) : null;
        }
    }
}
