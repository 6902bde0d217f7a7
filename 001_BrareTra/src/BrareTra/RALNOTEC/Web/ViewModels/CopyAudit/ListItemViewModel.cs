/*
 * One display row of the copier list: device id, name, activity description text and terminal.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class ListItemViewModel
    {
        public int DeviceId { get; set; }

        public string Name { get; set; }

        public string ActivityDesc { get; set; }

        public string Terminal { get; set; }
    }
}
