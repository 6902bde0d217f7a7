namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The printer language a job's data is in, as its metadata names it.
    /// </summary>
    public enum PdlType
    {
        Unknown = 0,
        Emf,
        Pcl,
        PostScript,
        Pdf,
        Xps
    }
}
