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
        KonicaEmbedded = 9,

        // connectors licensed by key (Licensing.PAInstallation)
        AMS = 20,
        Canon = 21,
        Fuji = 22,
        GestetnerRicoh = 23,
        HP = 24,
        KonicaMinoltaNew = 25,
        KonicaMinolta = 26,
        KonicaMinoltaOld = 27,
        Lanier = 28,
        Lexmark = 29,
        MinoltaBest = 30,
        Ricoh = 31,
        SamsungSCX = 32,
        SamsungXE = 33,
        Sharp = 34,
        Tec = 35,
        Toshiba = 36,
        Xerox = 37,
        // the brands an embedded profile supports besides Ricoh (EmbeddedProfile CreateViewModel.SupportsEmbedded)
        Riso = 38,
        Gestetner = 39,
        // the brands with a settings screen besides the above (EmbeddedFactory.ControllerForType, CopierListItemViewModel.Supported)
        Kyocera = 40,
        HughesNetwork = 41,
        Saveq = 42,
        Savin = 43
    }
}
