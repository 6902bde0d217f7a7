namespace BrareTra.RALNOTEC.Models
{
    /// <summary>A duration in milliseconds (a server's query timeout; 0: no limit of its own).</summary>
    public struct MilliSeconds
    {
        public MilliSeconds(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
