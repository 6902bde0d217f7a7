// Stand-in for Microsoft.Owin and Owin (Katana's request/response and application builder, not served):
// only the members the client web API's OAuth provider and Windows grant call.
namespace Owin
{
    /// <summary>The application the OWIN middleware is added to.</summary>
    public interface IAppBuilder
    {
    }
}

namespace Microsoft.Owin
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>Header values by name; Set puts one value.</summary>
    public class HeaderDictionary : Dictionary<string, string>
    {
        public HeaderDictionary() : base(System.StringComparer.OrdinalIgnoreCase) { }

        public void Set(string key, string value)
        {
            this[key] = value;
        }
    }

    /// <summary>A query string as it came, without the '?'.</summary>
    public class QueryString
    {
        public QueryString(string value) { Value = value; }
        public string Value { get; private set; }
    }

    public class OwinRequest
    {
        public string ContentType { get; set; }
        public string Scheme { get; set; }
        public QueryString QueryString { get; set; } = new QueryString(null);
        public HeaderDictionary Headers { get; } = new HeaderDictionary();
        public CancellationToken CallCancelled { get; set; }
        /// <summary>The posted form fields.</summary>
        public IDictionary<string, string> Form { get; set; } = new Dictionary<string, string>();

        public Task<IDictionary<string, string>> ReadFormAsync()
        {
            return Task.FromResult(Form);
        }
    }

    public class OwinResponse
    {
        public HeaderDictionary Headers { get; } = new HeaderDictionary();
    }

    public class OwinContext
    {
        public OwinRequest Request { get; } = new OwinRequest();
        public OwinResponse Response { get; } = new OwinResponse();
        /// <summary>The host's values, e.g. "server.RemoteIpAddress".</summary>
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();
    }
}

namespace Microsoft.Owin.Logging
{
    public interface ILogger
    {
    }
}
