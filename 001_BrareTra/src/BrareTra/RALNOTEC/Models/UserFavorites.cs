/*
 * Two user preferences: the last data view used, and whether to show only the user's own reports.
 */
namespace BrareTra.RALNOTEC.Models
{   
    public class UserFavorites    
    {
        public int LastUsedDataView { get; set; }
        public bool ShowOnlyMyReports { get; set; }
    }

}
