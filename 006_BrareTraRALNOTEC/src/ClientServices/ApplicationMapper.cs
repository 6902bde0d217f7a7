using AutoMapper;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapper for applications
    /// </summary>
    public class ApplicationMapper : BaseModelMapper<Application, BrareTra.RALNOTEC.Models.Application>
    {
        #region Static Methods

        /// <summary>
        /// Statically sets up the class.
        /// </summary>
        static ApplicationMapper()
        {
            // The map runs from the stored Application record to the returned model, registered
            // once per type when the static constructor first runs. The Ignore member is left out
            // of mapping, so it keeps its default on every returned model.
            SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.Application, Application>()
                .ForMember(x => x.Ignore, a => a.Ignore());
        }

        #endregion Static Methods

        #region Overrides of BaseModelMapper<Application,BrareTra.RALNOTEC.Models.Application>

        /// <summary>
        /// Called to map to the domain model (back to Entity Framework).
        /// </summary>
        /// <param name="existingDomain">The EF domain to be updated.</param>
        /// <param name="model">The model being updated in the domain.</param>
        public override void MapToDomain(BrareTra.RALNOTEC.Models.Application existingDomain, Application model)
        {
            
        }

        #endregion Overrides of BaseModelMapper<Application,BrareTra.RALNOTEC.Models.Application>
    }
}
