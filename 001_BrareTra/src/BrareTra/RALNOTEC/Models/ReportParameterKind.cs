namespace BrareTra.RALNOTEC.Models
{
    public enum ReportParameterKind
    {
        String = 0,
        Number,
        Bool,
        DateRange,
        Date,
        Selectable,
        Company,
        Group,
        // the company and group list parameters (CompanyParameter, GroupParameter)
        CompanyList,
        GroupList
    }
}
