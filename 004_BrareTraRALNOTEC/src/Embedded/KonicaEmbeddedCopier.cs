using System;
using System.Linq;
using System.Xml.Serialization;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    [SoapInclude(typeof(KonicaEmbeddedConfiguration))]
    public class KonicaEmbeddedCopier : EmbeddedCopier
    {
        public KonicaEmbeddedCopier() : base(PACopierType.KonicaEmbedded)
        {
        }

        /// <summary>
        /// The stored copier of this id (its name, serial number, address and profile); an id no
        /// copier has gives a copier that fails validation.
        /// </summary>
        public KonicaEmbeddedCopier(int deviceId) : this()
        {
            var stored = new DataLayer.EmbeddedService(new DataLayer.UnitOfWorkFactory(), new DataLayer.RepositoryFactory()).GetEmbedded(deviceId);
            if (stored == null || stored.Type != PACopierType.KonicaEmbedded)
                return;
            DeviceId = stored.DeviceId;
            Name = stored.Name;
            SerialNumber = stored.SerialNumber;
            Host = stored.Host;
            ProfileId = stored.ProfileId;
            ReleaseToQueueId = stored.ReleaseToQueueId;
        }

        /// <summary>
        /// A new copier named by its contract id, of the type after the app kinds ("Release,KonicaEmbedded"),
        /// at the address given.
        /// </summary>
        public KonicaEmbeddedCopier(string contractId, string copierType, string ipAddress) : this()
        {
            PACopierType type;
            if (copierType != null && Enum.TryParse(copierType.Split(',').Last(), out type))
                Type = type;
            Name = contractId;
            Host = ipAddress;
        }

        /// <summary>
        /// The copier's address (Host).
        /// </summary>
        public string CopierIPAddress { get { return Host; } set { Host = value; } }

        /// <summary>
        /// Konica devices can be registered remotely and supply their own serial number, so both
        /// flags are fixed true.
        /// </summary>
        public override bool CanRemoteRegister { get { return true; } }

        /// <summary>
        /// Whether this copier type assigns its own serial number. 
        /// </summary>
        public override bool AutoSerialNumber { get { return true; } }
    }
}
