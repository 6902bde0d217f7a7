namespace BrareTra.RALNOTEC.CopyAuditModels
{
    /// <summary>
    /// Value 1 is skipped, so the numbers are not contiguous; ManualFax is 3 and Misc is 6, and
    /// these numbers must not change.
    /// </summary>
    public enum ActivityTypes
    {
        CopyAudit = 0,
        ManualCopy = 2,
        ManualFax,
        ManualScan,
        Postal,
        Misc,
        // the simple copy activity dialog's kinds: an office's copy task, the enterprise (fleet-wide) copy activity
        OfficeActivity,
        FleetWideActivity,
    }

    /// <summary>
    /// None is zero and so is the default authentication type.
    /// </summary>
    public enum AuthentTypes
    {
        None,
        PINCode,
        TwoFactor,
        CardReader,
        CardReaderPassword,
        ActiveDirectory,
    }
}
