/*
 * Pairs a queue Id with a physical printer Id as two plain integer properties, both zero until
 * set; a Queue keeps these in its Aliases list.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class QueueAlias
    {
        private int mQueueId;
        private int mPhysicalPrinterId;

        public int QueueId
        {
            get { return mQueueId; }
            set { mQueueId = value; }
        }

        public int PhysicalPrinterId
        {
            get { return mPhysicalPrinterId; }
            set { mPhysicalPrinterId = value; }
        }

        public QueueAlias()
        { }
    }
}
