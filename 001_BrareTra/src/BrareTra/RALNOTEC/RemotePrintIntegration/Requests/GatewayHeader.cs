/*
 * Keeps Header in step with Id: each assignment to Id serializes the whole object to JSON and
 * stores the result in Header.
 */
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class GatewayHeader : BaseHeader
    {
        private string _id;
        public string Id { get { return _id; } set { _id = value; Header = Serialize(); } }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
