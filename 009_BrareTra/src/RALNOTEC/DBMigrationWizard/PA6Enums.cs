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

namespace BrareTra.RALNOTEC.StateHandling.DatabaseHandler.PresentationServices
{
    /// <summary>
    /// A legacy (PA6) computer's way of signing its user in (ComputerMigrator.Move).
    /// </summary>
    internal enum PA6AuthenticationOption
    {
        None,
        CardSwipe,
        IntegratedWindows,
        Password,
        PIN,
        UnifiedLogin
    }
}

namespace BrareTra.RALNOTEC.DBMigrationWizard
{
    /// <summary>
    /// A legacy installation's print control: Serial keeps the companies' load leveling order as
    /// their ID order (CompanyMigrator).
    /// </summary>
    internal enum PAPrintControlTypes
    {
        Standard,
        Serial
    }
}
