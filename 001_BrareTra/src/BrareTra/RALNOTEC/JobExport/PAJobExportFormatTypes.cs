namespace BrareTra.RALNOTEC.JobExport
{
    /// <summary>
    /// The field delimiter of a delimited job export (its settings dialog, ASP Exporters/ConfigEdit);
    /// Other takes the typed delimiter. Tab and space are not offered: the exporter refuses a
    /// field delimiter made only of whitespace.
    /// </summary>
    public enum PAJobExportColumnDelimiterType
    {
        [PADecode(",")]
        Comma = 0,
        [PADecode(";")]
        Semicolon,
        [PADecode("|")]
        Pipe,
        [PADecode("")]
        Other
    }

    /// <summary>
    /// What a delimited job export wraps its fields in: nothing, or double quotes (a quote in a
    /// field doubled).
    /// </summary>
    public enum PATextQualifier
    {
        None = 0,
        DoubleQuote
    }

    /// <summary>
    /// The character a delimited job export writes between a number's whole and decimal part.
    /// </summary>
    public enum PADecimalDelimiter
    {
        [PADecode(".")]
        Period = 0,
        [PADecode(",")]
        Comma
    }

    /// <summary>
    /// The kind of value a delimited job export's field holds (a select of its settings dialog).
    /// </summary>
    public enum PARawDataType
    {
        Text = 0,
        Number,
        DateTime,
        Boolean
    }

    /// <summary>
    /// The job attribute a delimited job export's field is read from, when not by an XPath (stored
    /// with its settings dialog).
    /// </summary>
    public enum PASourceMetadataAttribute
    {
        DocumentName = 0,
        UserName,
        PrinterName,
        DatePrinted,
        Pages,
        Cost
    }
}
