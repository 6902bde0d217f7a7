using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
  /// <summary>
  /// Ricoh registration information
  /// </summary>
  public class RicohRegInfo
  {
    /// <summary>
    /// the stored copier's id; 0 for a new registration
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// the server the device's application reaches (its relay server) and that server's two ports
    /// </summary>
    public string DelegationServer { get; set; }
    public int Port0 { get; set; }
    public int Port1 { get; set; }

    /// <summary>
    /// administrator login name
    /// </summary>
    public string AdminUsername { get; set; }

    /// <summary>
    /// administrator password
    /// </summary>
    public string AdminPassword { get; set; }

    /// <summary>
    /// installation password the password is encrypted.
    /// </summary>
    public string InstallationPassword { get; set; }

    /// <summary>
    /// machine ip address
    /// </summary>
    public string MachineAddress { get; set; }

    /// <summary>
    /// Inactivity timeout
    /// </summary>
    public int InactivityTimeout { get; set; }

    /// <summary>
    /// log level
    /// </summary>
    public RicohEmbeddedLogLevel LogLevel { get; set; }

    /// <summary>
    /// The device's id in the registration's log, whether its reporting is enabled, and the serial
    /// number expected on it (none: any).
    /// </summary>
    public System.Guid? MfpGuid { get; set; } = System.Guid.NewGuid();

    public bool Enabled { get; set; } = true;

    public string SerialNumber { get; set; }
  }

  /// <summary>
  /// The SmartSDK packages of the BrareTra application (ToName: their cabinets' name).
  /// </summary>
  public enum RicohPackageName
  {
    HD,
    SC
  }

  /// <summary>
  /// A package's service on the device: its start and stop order.
  /// </summary>
  public class RicohServiceEntry
  {
    public int StartOrder { get; set; }

    public int StopOrder { get; set; }
  }
}
