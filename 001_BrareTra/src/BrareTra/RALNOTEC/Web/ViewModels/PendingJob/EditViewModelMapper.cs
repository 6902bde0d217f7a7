using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
    /// <summary>
    /// Registers AutoMapper maps in a static constructor, so they exist once, before this mapper
    /// type is first used.
    /// </summary>
    public class EditViewModelMapper : BaseModelMapper<EditViewModel, Models.PendingJob>
    {
        static EditViewModelMapper()
        {
            // Direction maps onto SelectedModifierOption by explicit member; other members pair up
            // by name.
            SafeMapper.CreateMap<CostModifier, ViewModels.Shared.CostModifierViewModel>().ForMember(v => v.SelectedModifierOption, j => j.MapFrom(m => m.Direction)).ForMember(v => v.BWCost, j => j.MapFrom(m => m.BWCost)).ForMember(v => v.ColorCost, j => j.MapFrom(m => m.ColorCost));
            // Copies, duplex and unit costs come from the nested CostCalcs, not from the job
            // itself.
            SafeMapper.CreateMap<Models.PendingJob, EditViewModel>().ForMember(v => v.Copies, j => j.MapFrom(m => m.CostCalcs.Copies)).ForMember(v => v.IsDuplex, j => j.MapFrom(m => m.CostCalcs.IsDuplex)).ForMember(v => v.BaseBWUnitCost, j => j.MapFrom(m => m.CostCalcs.BaseBWUnitCost)).ForMember(v => v.BaseColorUnitCost, j => j.MapFrom(m => m.CostCalcs.BaseColorUnitCost));
            // No member config, so only same-named JobCostDrivers members are copied.
            SafeMapper.CreateMap<JobCostDrivers, EditViewModel>();
        }
    }
}
