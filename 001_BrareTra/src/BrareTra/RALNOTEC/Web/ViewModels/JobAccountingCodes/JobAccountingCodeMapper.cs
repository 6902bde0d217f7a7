using System;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobAccountingCodes
{
    /// <summary>
    /// Static constructor registers both map directions once per type. JobType is ignored
    /// model-to-view, and Type is ignored view-to-model, so neither is copied across.
    /// </summary>
    public class JobAccountingCodeMapper : BaseModelMapper<JobAccountingCodeViewModel, TransactionCode>
    {
        /// <summary>
        /// Job Accounting Code Model Mapper 
        /// </summary>
        static JobAccountingCodeMapper()
        {
            //JobAccountingCodeMapper Model(TransactionCode) to View Model
            SafeMapper.CreateMap<TransactionCode, JobAccountingCodeViewModel>()
                .ForMember(source => source.JobType, vm => vm.Ignore());

            //JobAccountingCodeMapper View Model to Model(TransactionCode)
            SafeMapper.CreateMap<JobAccountingCodeViewModel, TransactionCode>()
                .ForMember(source => source.Type, vm => vm.Ignore());
        }
    }
}
