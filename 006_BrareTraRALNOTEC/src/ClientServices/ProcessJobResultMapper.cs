using System.Linq;
using System.Runtime.CompilerServices;
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Rules;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapping from doman model to client model 
    /// </summary>
    public class ProcessJobResultMapper : BaseModelMapper<ProcessJobResult, RuleResults>
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        static ProcessJobResultMapper()
        {

            // Rule results are copied onto the client result by matching member names, and custom
            // fields are never copied from the rule side, so they are left as they were.
            SafeMapper.CreateMap<RuleResults, ProcessJobResult>()
                .ForMember(x => x.CustomFields, opt => opt.Ignore());

            // A price profile maps onto the same client result type, skipping paper sizes. Mapping
            // both sources fills one object from the rule results and the price profile.
            SafeMapper.CreateMap<PriceProfile, ProcessJobResult>()
                .ForMember(x => x.PaperSizes, opt=>opt.Ignore());

        }

        /// <summary>
        /// Map from domain object to model
        /// </summary>
        /// <param name="existingModel">Model to update</param>
        /// <param name="domainModel">Domain model retrieved before</param>
        public override void MapToModel
        (
            ProcessJobResult existingModel, RuleResults domainModel
        )
        {
            
        }



        /// <summary>
        /// Map from model to domain object
        /// </summary>
        /// <param name="existingDomain">Domain model retrieved before</param>
        /// <param name="model">New model for update</param>
        public override void MapToDomain
        (
            RuleResults existingDomain, ProcessJobResult model
        )
        {

        }
    }
}
