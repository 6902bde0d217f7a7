/*
 * Describes a logical printer through a few properties: a settable key, a remote-connection flag,
 * a read-only host and a share name that is stored internally as an array.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class LogicalPrinterInfo
    {
        private bool isRemoteConnection;

        private string logicalHost;
        private string logicalKey;

        /// <summary>
        /// Holds at most one name, because the SharedAs setter stores either null or a one-element
        /// array.
        /// </summary>
        private string[] sharedAs;

        // Methods
        public void BuildKey(string deviceName, string host)
        {
        }

        public bool IsPresent
        {
            get { return false; }
        }

        public bool IsShared
        {
            get { return false; }
        }

        public bool IsRemote
        {
            get { return false; }
        }

        public string LogicalHost
        {
            get { return logicalHost; }
        }

        public string LogicalKey
        {
            get { return logicalKey; }
            set { logicalKey = value; }
        }

        public string SharedAs
        {
            get
            {
                // Reads only the first entry, so a null array and an empty array both give null;
                // after SharedAs = "P1" it returns "P1".
                return (sharedAs != null && sharedAs.Length > 0)
                    ? sharedAs[0]
                    : null;
            }
            set
            {
                // Null clears the share name instead of storing a one-element array that holds
                // null, so the getter's null check covers it.
                if (value == null)
                {
                    sharedAs = null;
                    return;
                }
                sharedAs = new[] { value };
            }
        }

        public bool IsRemoteConnection
        {
            get { return isRemoteConnection; }
            set { isRemoteConnection = value; }
        }
    }
}
