namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// When creating a print profile, you should set the number of copiers of each type supported by the print server
    /// </summary>
    public class CopierCount
    {
        /// <summary>
        /// Each entry gives one copier type and how many copiers of that type the print server
        /// supports.
        /// </summary>
        public PACopierType CopierType { get; set; }
        public int Count { get; set; }
    }
}
