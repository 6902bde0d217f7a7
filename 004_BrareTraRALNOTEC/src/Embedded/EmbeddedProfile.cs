/*
 * Abstract base for an embedded profile that holds a copier profile id, a name and a
 * configuration. Derived types are the only ones that can replace the configuration. It also
 * reports an embedded id fixed at 1.
 */
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
    public abstract class EmbeddedProfile : IEmbedded, IModelValidate
    {
        private int _id;
        private string _name;
        private EmbeddedConfiguration _configuration;

        public int CopierProfileId
        {
            get => this._id;
            set => this._id = value;
        }

        public string Name
        {
            get => this._name;
            set => this._name = value;
        }

        public EmbeddedConfiguration Configuration
        {
            get =>this._configuration;
            // The setter is protected, so outside code can read the configuration but only
            // subclasses can swap it.
            protected set => this._configuration = value;
        }

        public int EmbeddedId => 1;

        public virtual ValidateResult Validate() => null;

        public CopierProfile ToProfile() => null;

        public static EmbeddedProfile Create(PACopierType copierType) => null;

        public static EmbeddedProfile Create(CopierProfile profile) => null;

    }
}
