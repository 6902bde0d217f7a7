namespace BrareTra.RALNOTEC.Properties
{
    /// <summary>
    /// The core library's settings the device clients read (LexmarkRegistration's WebGlueService):
    /// the time a call to a device may take, in seconds, and the buffer size of the files sent to it.
    /// </summary>
    public sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        public int Timeout { get; } = 60;

        public int BufferSize { get; } = 4096;
    }
}
