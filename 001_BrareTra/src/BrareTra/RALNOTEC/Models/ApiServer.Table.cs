namespace BrareTra.RALNOTEC.Models
{
    using Newtonsoft.Json.Linq;

    public partial class ApiServer
    {
        /// <summary>The server's values by name, as the token provider reads them (Table.Value&lt;string&gt;("Description")).</summary>
        public JObject Table => JObject.FromObject(new
        {
            Description,
            ApiServerValue = ServerIdentifier.ToString(),
            ClientId = ServerIdentifier.ToString(),
            ClientType = ApiServerType.ToString(),
            StoreRowVersion = DateModified.Ticks.ToString(),
        });
    }
}
