/*
 * Carries the token and the optional organization used as a request header; the organization stays
 * null unless a value is given.
 */
namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class BaseHeader
    {
        public BaseHeader(string token, string organization = null)
        {
            Token = token;
            Organization = organization;
        }

        public string Token { get; set; }
        public string Organization { get; set; }
    }
}
