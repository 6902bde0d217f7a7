using System.Configuration;

namespace BrareTra.RALNOTEC.Util.DataLayer
{
    /// <summary>
    /// The connection string of the program's database for raw ADO.NET reads: the program
    /// config's "BrareTraEntities" connection string, the one the entity context uses.
    /// </summary>
    public static class DataLayerUtility
    {
        public static string GetValidConnectionString()
        {
            var setting = ConfigurationManager.ConnectionStrings["BrareTraEntities"];
            if (setting == null || string.IsNullOrWhiteSpace(setting.ConnectionString))
                throw new ConfigurationErrorsException("The connection string \"BrareTraEntities\" is not set in the program's config.");
            return setting.ConnectionString;
        }
    }
}
