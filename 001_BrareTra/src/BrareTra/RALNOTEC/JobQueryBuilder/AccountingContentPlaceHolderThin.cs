namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    /// <summary>
    /// The condition JobSearchService.MarkAccounted adds to its job-option join: the jobs whose
    /// accounted state is the one given (0: not yet accounted, else accounted).
    /// </summary>
    internal class AccountingContentPlaceHolderThin
    {
        private readonly int _accounted;

        public AccountingContentPlaceHolderThin(int accounted)
        {
            _accounted = accounted;
        }

        public string WhereText
        {
            get { return _accounted == 0 ? "AND jo.Accounted = 0" : "AND jo.Accounted <> 0"; }
        }
    }
}
