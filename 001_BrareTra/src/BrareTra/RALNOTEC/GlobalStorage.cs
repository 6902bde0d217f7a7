using System.Configuration;

namespace BrareTra.RALNOTEC
{
    /// <summary>
    /// The server's settings the device screens read: the connected systems' default login for embedded
    /// devices (the user, password and administrator password a Konica device is set up with), from the
    /// app settings EmbeddedDeviceUserName, EmbeddedDevicePassword and EmbeddedDeviceAdminPassword.
    /// </summary>
    public static class GlobalStorage
    {
        public static SettingsCache SettingsCache { get; } = new SettingsCache();
    }

    public class SettingsCache
    {
        public ServerConfig ServerConfig { get; } = new ServerConfig();
    }

    public class ServerConfig
    {
        public ConnectedSystems ConnectedSystems { get; } = new ConnectedSystems();
    }

    public class ConnectedSystems
    {
        public EmbeddedDeviceLogin EmbeddedDevice { get; } = new EmbeddedDeviceLogin();
    }

    public class EmbeddedDeviceLogin
    {
        public string UserName { get { return ConfigurationManager.AppSettings["EmbeddedDeviceUserName"]; } }
        public string Password { get { return ConfigurationManager.AppSettings["EmbeddedDevicePassword"]; } }
        public string AdminPassword { get { return ConfigurationManager.AppSettings["EmbeddedDeviceAdminPassword"]; } }
    }
}
