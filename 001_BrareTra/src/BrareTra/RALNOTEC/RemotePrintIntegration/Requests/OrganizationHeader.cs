/*
 * Turns an organization header into JSON with Json.NET. DeviceRequest stores that string as its
 * Header.
 */
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class OrganizationHeader : BaseHeader
    {
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
