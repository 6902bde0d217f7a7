/*
 * Looks up a gateway by id by posting {"Id": id} to Url + "/get" and reading the reply as a
 * Gateway.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Extensions;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
	public class GatewayRequest : BaseRequest
	{
		public async Task<Gateway> GetUrlAsync(string id)
		{
			// The token argument is null, so this lookup carries no token.
			return await this.PostJsonAsync<Gateway>($"{this.Url}/get", new Dictionary<string, string>()
			{
				{"Id", id }
			}, null);
		}
	}
}
