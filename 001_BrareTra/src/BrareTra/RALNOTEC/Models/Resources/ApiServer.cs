namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of the API server's validation (the server edit form's attributes).
    /// </summary>
    public class ApiServer
    {
        internal ApiServer() { }

        public static string ValidDescription { get { return "A server description is required."; } }
        public static string ValidServicesUrl { get { return "The server's services address is required."; } }
        public static string ValidPayloadPath { get { return "A queue server needs the folder of its print jobs."; } }
    }
}
