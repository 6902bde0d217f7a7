using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
  /// <summary>Class to create Vault Header</summary>
  /// <remarks>
  /// Allows you to create the connection to target Vault.
  /// </remarks>
  public class VaultHeader : BaseHeader
  {
    /// <summary>
    /// Gets or Sets vault target Region e.g: eu1, us1.
    /// </summary>
    public string Region { get; set; }

    /// <summary>
    /// Gets or Sets vault target subregion e.g: eu1-c2, us1-c1.
    /// </summary>
    public string SubRegion { get; set; }

    /// <summary>
    /// Serialize Vault URL header that allows you to connect to the target Vault.
    /// </summary>
    /// <example>
    ///   <see case="Serialize">
    /// <code lang="c#">
    ///               VaultHeader vaultHeader = new VaultHeader();
    ///               vaultHeader.Region = "eu1";
    ///               vaultHeader.SubRegion = "eu1-c2";
    ///               vaultHeader.ApiKey = apiKey;
    ///               
    ///             string VaultURL=vaultHeader.Serialize();
    /// </code></see>
    /// </example>
    public string Serialize()
    {
      // The "VaultHeader:" prefix is prepended after encoding, so only the JSON of this object,
      // including Region, SubRegion and inherited members, is encoded; a caller decoding it must
      // strip that prefix first.
      return $"VaultHeader:{GuidB62.Encode(JsonConvert.SerializeObject((object) this))}";
    }
  }
}
