using System.Globalization;
using System.Resources;

namespace BrareTra.RALNOTEC.JobQueryBuilder.Resources
{
    /// <summary>
    /// The job columns' titles by column key, the values of their lists and their units (JobPropTitles.resx).
    /// </summary>
    public class JobPropTitles
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager(typeof(JobPropTitles));

        public static string PagesUnit => ResourceManager.GetString("PagesUnit", CultureInfo.CurrentCulture);
    }
}
