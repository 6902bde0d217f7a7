/*
 * A plain data holder that pairs a lookup Key with a Description and string Data; it has no
 * behaviour, and every field starts null.
 */
namespace BrareTra.RALNOTEC.CopyAuditModels
{
    public class SidePulseResource
    {

        private string key = default(string); public string Key { get { return key; } set { key = value; } }
        private string description = default(string); public string Description { get { return description; } set { description = value; } }
        private string data = default(string); public string Data { get { return data; } set { data = value; } }

    }
}
