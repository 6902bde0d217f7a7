namespace BrareTra.RALNOTEC.Models.Enums
{
    /// <summary>
    /// Column data kinds used to format report values.
    /// </summary>
    public enum PAColumnType
    {
        Integer,
        Decimal,
        Cost,
        DateTime,
        Bool,
        String,
        PageDimensions,
        JobType,
        ConnectionType,
        PaperSizeUnits,
        TransactionFrom,
        Count,
        LocalDate,
        UnitsScale,
        // a column of the job query builders whose query key is a fixed name (AliasedColumn maps its GUID keys to ids)
        Predefined,
        // a field coding column: Select writes it under the alias it is given
        Fieldcoding,
        // the kinds of value the report layouts lay out (BaseReportLayoutBuilder's widths and alignments)
        Boolean = Bool,
        HTML = Fieldcoding + 1,
        Password,
        IntegerRange,
        ConfigOptionSelectionType,
        Guid,
        PhoneNumber,
        Duration,
        EpochTimestampMilliseconds,
        Image,
        Pin,
        Color,
        RegexPattern,
        SortableQueryTable,
        EpochTimestampMicroseconds,
        TimeSpan,
        // the job query builders' column definitions (ColumnDefinitions) name these kinds
        DocumentName, AppProcess, MachineName, PaperSize, Double, DisplayUnit, PriceOption, Currency, ToFile,
        // the column service's kinds: custom field display types, and the physical columns (a physical column's ID is
        // its number, so new members go at the end)
        Text, SelectableText, SelectableNotPersistedText, DropDownList, Rule, Native, ID, Attribution, ChangedAttribution,
        OriginalAttribution, AdminAttribution, GroupAttribution, NodeID, UserName, Port, ClientPort, TotalSize,
        RealCost, RealTotalCost, Duplex, DateField, TimeField, Pages, Copies, InputTray, OutputTray,
    }
}
