namespace BrareTra.RALNOTEC.Models.Base
{
    /// <summary>
    /// The XML form of a remote print user (RemotePrintIntegration.Models.User.Serialize).
    /// </summary>
    public class XmlUser
    {
        public string Email { get; set; }
        public string Id { get; set; }
        public bool Disabled { get; set; }
    }

    /// <summary>
    /// The XML form of the cloud endpoints (RemotePrintIntegration.Models.Vault.Serialize).
    /// </summary>
    public class XmlVault
    {
        public string clientEndpoint { get; set; }
        public string deviceAccessEndpoint { get; set; }
        public string peopleEndpoint { get; set; }
        public string spoolEndpoint { get; set; }
        public string organizationsEndpoint { get; set; }
        public string devicesEndpoint { get; set; }
    }
}
