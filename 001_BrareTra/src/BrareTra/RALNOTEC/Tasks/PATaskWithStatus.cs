using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Tasks
{
    public class PATaskWithStatus
    {
        /// <summary>
        /// The source argument is not read, so Status and Task start null until assigned.
        /// </summary>
        public PATaskWithStatus(PATaskDefinitionWithStatus source)
        {
        }

        public PATaskStatus Status { get; set; }

        public PATask Task { get; set; }
    }
}
