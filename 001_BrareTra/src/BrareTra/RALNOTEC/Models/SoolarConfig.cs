namespace BrareTra.RALNOTEC.Models
{
    /// <summary>The address completion settings the queue forms use: the completion service's key (GeneralSettings.PaxCompleteKey).</summary>
    public class SoolarConfig
    {
        public string PaxCompleteKey { get; set; }
    }
}
