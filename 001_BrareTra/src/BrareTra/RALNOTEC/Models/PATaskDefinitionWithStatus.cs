/*
 * Pairs a task definition with its status, each kept in one field that two properties read and
 * write, so setting TaskDefinition also changes Definition and setting TaskStatus also changes
 * Status.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class PATaskDefinitionWithStatus
    {
        private PATaskDefinition definition;
        /// <summary>
        /// Backs both Status and TaskStatus.
        /// </summary>
        private PATaskStatus status;

        public PATaskDefinition Definition
        {
            get { return definition; }
            set { definition = value; }
        }

        public PATaskStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// The definition and the status under the names 004's task repository gives them.
        /// </summary>
        public PATaskDefinition TaskDefinition
        {
            get { return definition; }
            set { definition = value; }
        }

        public PATaskStatus TaskStatus
        {
            get { return status; }
            set { status = value; }
        }
    }
}
