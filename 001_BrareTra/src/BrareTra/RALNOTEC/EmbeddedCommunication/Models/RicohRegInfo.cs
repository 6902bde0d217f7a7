using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.EmbeddedCommunication.Models
{
  /// <summary>
  /// Ricoh registration information
  /// </summary>
  public class RicohRegInfo
  {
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
  }
}
