using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// An embedded copier (a terminal on a copier or MFP), as the embedded service stores it: the
    /// copier's type, its name and serial number (the key that tells one device from another) and
    /// its profile. Written from its callers; only the members they use.
    /// </summary>
    public partial class EmbeddedCopier : IModelValidate
    {
        public EmbeddedCopier()
        {
        }

        public EmbeddedCopier(PACopierType type)
        {
            Type = type;
        }

        /// <summary>
        /// The stored copier's id; 0 until it is created.
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// The id a link to the stored copier takes (its DeviceId).
        /// </summary>
        public int PublicId => DeviceId;

        /// <summary>
        /// The id of the row the copier's pages link to, as the other version's copier pages read it
        /// (there a copier is a printer row; here it is its own row: its DeviceId).
        /// </summary>
        [JsonIgnore]
        public int LinkedId => DeviceId;

        /// <summary>
        /// The label of the devices a user may manage (EmbeddedDevice's CanManage); this program keeps none.
        /// </summary>
        public string Label => null;

        public PACopierType Type { get; set; }

        public string Name { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// The copier's IP address or host name, where the maker screens reach the device.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// The copier's profile; 0 when it has none.
        /// </summary>
        public int ProfileId { get; set; }

        public string ProfileName { get; set; }

        /// <summary>
        /// The queue whose held jobs the copier releases; null when it releases none.
        /// </summary>
        public int? ReleaseToQueueId { get; set; }

        /// <summary>
        /// The queue of ReleaseToQueueId, as DataFactory.GetPrinter loads it; null when it releases none.
        /// </summary>
        [JsonIgnore]
        public DataLayer.Queue LinkedQueue { get; set; }

        /// <summary>
        /// The copier's details as the release queue form reads them.
        /// </summary>
        [JsonIgnore]
        public CopierDetail Detail => new CopierDetail { ApiServerId = LinkedQueue?.QueueServerId ?? 0 };

        /// <summary>
        /// Whether the copier can be registered from the server; each maker's copier says.
        /// </summary>
        public virtual bool CanRemoteRegister { get { return false; } }

        /// <summary>
        /// Whether the copier hands its serial number itself (when it is registered); each maker's copier says.
        /// </summary>
        public virtual bool AutoSerialNumber { get { return false; } }

        /// <summary>
        /// Whether the copier's terminal offers the function: one it can restrict.
        /// </summary>
        public virtual bool IsSupportedFeature(EmbeddedCommunication.eFeatureID feature)
        {
            return System.Enum.IsDefined(typeof(RestrictionFunctionType), feature.ToString());
        }

        /// <summary>
        /// A copier needs a name.
        /// </summary>
        public virtual ValidateResult Validate()
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(Name))
                result.AddError(Resources.Embedded.InvalidName, "Name");
            return result;
        }
    }

    /// <summary>
    /// A copier's details: the queue server (API server) of the queue it releases; 0 when none.
    /// </summary>
    public class CopierDetail
    {
        public int ApiServerId { get; set; }
    }
}
