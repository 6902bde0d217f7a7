using System.Resources;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Reads a string by its key from the site's resource named by resourceName (under BrareTra.RALNOTEC).
    /// </summary>
    public static class ResourceStringExtensions
    {
        public static string GetResource(this string key, string resourceName)
        {
            return new ResourceManager("BrareTra.RALNOTEC." + resourceName, typeof(ResourceStringExtensions).Assembly).GetString(key);
        }
    }
}
