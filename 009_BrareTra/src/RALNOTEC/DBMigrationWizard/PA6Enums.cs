namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// A legacy (PA6) custom field's FieldType column.
    /// </summary>
    internal enum PA6CustomFieldType
    {
        UserEntry = 0,
        Provided = 1
    }

    /// <summary>
    /// The kind of job a legacy rule applies to; it picks the field descriptors the rule's field
    /// names are looked up in.
    /// </summary>
    internal enum PA6RulePriority
    {
        Default,
        PrintJob,
        FaxJob,
        ScanJob,
        Control
    }
}
