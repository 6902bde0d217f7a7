/*
 * Header model that adds an Id to BaseHeader and serializes itself to JSON through
 * GeometryJsonConverter.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
	public class GatewayHeader : BaseHeader
	{
		public string Id { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this, new GeometryJsonConverter());
		}
	}
}
