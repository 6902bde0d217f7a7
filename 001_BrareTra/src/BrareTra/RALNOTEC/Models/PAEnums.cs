namespace BrareTra.RALNOTEC.Models
{
    public static class PAEnums
    {
        /// <summary>
        /// The maker whose settings a device's configuration page shows (Other: the common settings only).
        /// </summary>
        public enum MachineType
        {
            Other,
            Xerox
        }
    }
}
