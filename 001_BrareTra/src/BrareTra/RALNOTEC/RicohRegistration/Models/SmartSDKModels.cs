using System.Collections.Generic;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    /// The SmartSDK packages a device holds, and its serial number.
    /// </summary>
    public class SmartSDKPackageOverview
    {
        public string SerialNumber { get; set; }
        public List<string> Packages { get; set; }
    }

    /// <summary>
    /// A device's event reporting: on or off, the client services URL it reports to, its level and debounce.
    /// </summary>
    public class ReportSetting
    {
        public bool IsEnabled { get; set; }
        public string ServiceUrl { get; set; }
        public RicohEmbeddedLogLevel Level { get; set; }
        public int Debounce { get; set; }
    }

    /// <summary>
    /// The legacy (Java) reporting settings of a device.
    /// </summary>
    public class DeviceSetting
    {
        public string LegacyLogLevel { get; set; }
        public string LegacyLogDebounce { get; set; }
    }

    public class EmbeddedPackage
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// One entry of a service program write: its name, bits and value.
    /// </summary>
    public class ServiceProgramWriteInfo
    {
        public string Name { get; set; }
        public string BitValue { get; set; }
        public string ProgramValue { get; set; }
        public bool Enable { get; set; }
        public bool IsSystemOnly { get; set; }
    }
}
