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

        public System.Guid PublicId => ServerIdentifier;

        /// <summary>
        /// Where a device's EIP application reaches this server: its host and the EIP ports of the settings.
        /// </summary>
        public ApiServerEip EIP => new ApiServerEip { Domain = Host, Port0 = SettingStore.Store.EIP1Port, Port1 = SettingStore.Store.EIP2Port };
    }

    public class ApiServerEip
    {
        public string Domain { get; set; }
        public int Port0 { get; set; }
        public int Port1 { get; set; }
    }

    /// <summary>
    /// The servers' EIP ports (app settings EIP1Port and EIP2Port; 0 when not set).
    /// </summary>
    public class SettingStore
    {
        public static SettingStore Store { get; } = new SettingStore();

        public int EIP1Port => Port("EIP1Port");

        public int EIP2Port => Port("EIP2Port");

        private static int Port(string name)
        {
            int.TryParse(System.Configuration.ConfigurationManager.AppSettings[name], out int port);
            return port;
        }
    }
}
