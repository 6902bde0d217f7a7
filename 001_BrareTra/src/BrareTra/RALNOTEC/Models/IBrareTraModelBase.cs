namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A stored object that can be a group member (a user or a printer): the groups screen lists
    /// both in one member list.
    /// </summary>
    public interface IBrareTraModelBase
    {
    }
}
