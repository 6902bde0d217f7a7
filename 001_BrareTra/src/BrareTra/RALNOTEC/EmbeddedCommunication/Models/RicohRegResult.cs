using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
  /// <summary>
  /// Ricoh Registration result information
  /// </summary>
  public class RicohRegResult : ValidateResult
  {
    /// <summary>
    /// Installed product Id
    /// </summary>
    public string InstalledProductId { get; set; }

    /// <summary>
    /// Installed product version
    /// </summary>
    public string InstalledProductVersion { get; set; }

    /// <summary>
    /// embedded product type
    /// </summary>
    public RicohEmbeddedProductType EmbeddedProductType { get; set; }

    /// <summary>
    /// true = FunctionPriority has been changed to Extended Feature Priority = apps successfully
    /// </summary>
    public bool FunctionPrioritySetSuccessfully { get; set; }

    /// <summary>
    /// true = Reboot device successfully
    /// </summary>
    public bool DeviceRestartedSuccessfully { get; set; }
  }
}
