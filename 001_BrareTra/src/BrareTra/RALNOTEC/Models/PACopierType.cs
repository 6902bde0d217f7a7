namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Explicit values from 1; the licensing check takes these as copier types.
    /// </summary>
    public enum PACopierType
    {
        CopyAudit = 1,
        CopyAuditTouch = 2,
        RicohEmbedded = 3,
        SharpEmbedded = 4,
        KyoceraEmbedded = 5,
        LexmarkEmbedded = 6,
        XeroxEmbedded = 7,
        HPEmbedded = 8,
        KonicaEmbedded = 9
    }
}
