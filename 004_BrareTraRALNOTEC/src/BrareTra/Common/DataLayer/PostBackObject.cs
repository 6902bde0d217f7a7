namespace BrareTra.Common.DataLayer
{
    /// <summary>
    /// An object posted back from a request or response; EFUnitOfWork.Attach marks it Added when
    /// new, else Modified. Written from that caller; no part declares it.
    /// </summary>
    public abstract class PostBackObject
    {
        public bool IsNew { get; set; }
    }
}
