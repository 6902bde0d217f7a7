using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A queue's printer as the print client's release list shows it (QueuesController's queue health).
    /// </summary>
    public partial class Printer
    {
        /// <summary>The printer's id under the name the repositories query it by: column PrinterId, which
        /// the database computes from DeviceId (so nothing sets it).</summary>
        public int PrinterId { get => DeviceId; private set { } }
        /// <summary>The same id as the job screen names it (JobController).</summary>
        public int PrinterID => DeviceId;

        /// <summary>A printer with no port can't be printed to.</summary>
        public bool Available => !string.IsNullOrEmpty(Port);

        /// <summary>The printer's id at a Nexudus coworking space; not stored in this schema.</summary>
        [NotMapped]
        public string NexudusId { get; set; }

        /// <summary>The printer's release settings (the sound the client plays); not stored in this schema.</summary>
        [NotMapped]
        public int? SettingsId { get; set; }

        [NotMapped]
        public PrinterReleaseSettings Settings { get; set; }
    }

    public class PrinterReleaseSettings
    {
        public SoundSetting Sound { get; set; }
    }

    /// <summary>The sound the print client plays when a job is released to the printer.</summary>
    public class SoundSetting
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
    }
}
