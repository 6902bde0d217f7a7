namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// A group as a group select list shows it (TypeaheadExtensions.GroupSelectListFor, from the
    /// view's "UserGroups"): its id and name.
    /// </summary>
    public interface IPAGroup
    {
        int Id { get; }

        string Name { get; }
    }
}
