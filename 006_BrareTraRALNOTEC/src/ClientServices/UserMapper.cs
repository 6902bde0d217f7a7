using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.ClientServices
{
    /// <summary>
    /// Mapping from doman model to client model 
    /// </summary>
    public class UserMapper : BaseModelMapper<User, Models.User>
    {
        //Allowance reset mode
        Models.ClientSettings settings;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="settings">The client settings object</param>
        public UserMapper(Models.ClientSettings settings)
        {
            // These settings decide which period index counts as current when an allowance summary
            // is built.
            this.settings = settings;

            SafeMapper.CreateMap<ClientSettings, Models.ClientSettings>();

            // Allowances and groups are not copied onto the client user; the allowance for the
            // current period is built separately by MapToAllowanceModel.
            SafeMapper.CreateMap<Models.User, User>()
                .ForMember(x => x.Allowances, opt => opt.Ignore())
                .ForMember(x => x.Groups, opt => opt.Ignore());
        }

        /// <summary>
        /// Map from domain object to model
        /// </summary>
        /// <param name="newModel">New model for update</param>
        /// <param name="domainModel">Domain model retrieved before</param>
        public override void MapToModel(User newModel, Models.User domainModel)
        {
            //Null check
            if (domainModel == null)
                return;

            //Map
            SafeMapper.Map(domainModel, newModel);
        }

        /// <summary>
        /// Map from model to domain object
        /// </summary>
        /// <param name="existingDomain">Domain model retrieved before</param>
        /// <param name="model">New model for update</param>
        public override void MapToDomain(Models.User existingDomain, User model)
        {

        }

        /// <summary>
        /// Map the user allowance to a client allowance
        /// </summary>
        public UserAllowance MapToAllowanceModel(Models.User domainModel)
        {
            //Get the period index and allowance
            var periodIndex = domainModel.GetPeriodIndex(this.settings);
            // Only the allowance whose period equals the current period index counts. With no
            // match the default is null and the fallback summary is used.
            var allowance = domainModel.Allowances.FirstOrDefault(x => x.Periods == periodIndex);

            //Get properties
            var totalBalance = domainModel.TotalAllowance - domainModel.TotalUsed;
            // With no allowance for the period, Used and TotalUsed both carry the overall balance
            // (allocated total minus total used), and Allocated, BatchMode, LastReset and Periods
            // keep their defaults. For example, a total allowance of 100 and 30 used give 70 for
            // both.
            var summary = allowance == null ? new UserAllowance { Used = totalBalance, TotalUsed = totalBalance } : new UserAllowance
            {
                Used = allowance.Used,
                TotalUsed = totalBalance,
                Allocated = allowance.Monetary,
                BatchMode = (Common.ControlBatchSumMode)allowance.BatchMode,
                LastReset = allowance.LastReset,
                Periods = allowance.Periods
            };

            //Return
            return summary;
        }
    }
}
