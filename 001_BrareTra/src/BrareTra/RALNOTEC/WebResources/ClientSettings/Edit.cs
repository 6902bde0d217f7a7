namespace BrareTra.RALNOTEC.WebResources.ClientSettings
{
    /// <summary>
    /// Messages of the client settings form (the validation attributes of ClientSettingsViewModel).
    /// </summary>
    public class Edit
    {
        internal Edit() { }

        public static string BatchTimeoutRequired { get { return "The batch timeout is required when jobs are batched."; } }
        public static string MaxBatchSizeRequired { get { return "The largest batch size is required."; } }
        public static string DisconnectedJobsOldInRequired { get { return "The age of jobs to ignore is required."; } }
    }
}
