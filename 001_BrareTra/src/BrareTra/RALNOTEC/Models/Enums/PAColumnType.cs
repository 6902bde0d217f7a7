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
        UnitsScale
    }
}
