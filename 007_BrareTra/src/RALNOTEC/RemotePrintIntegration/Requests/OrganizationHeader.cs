/*
 * Header model that adds nothing to BaseHeader except JSON serialization of itself through
 * GeometryJsonConverter.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
	public class OrganizationHeader : BaseHeader 
	{
		public string Serialize()
		{
			return JsonConvert.SerializeObject(this, new GeometryJsonConverter());
		}
	}
}
