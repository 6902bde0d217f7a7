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
            // The modifier type maps onto SelectedModifierType by explicit member; other members pair up
            // by name.
            SafeMapper.CreateMap<CostModifier, ViewModels.Common.CostModifierViewModel>().ForMember(v => v.SelectedModifierType, j => j.MapFrom(m => m.ModifierType)).ForMember(v => v.BWCostModifier, j => j.MapFrom(m => m.BWModifier)).ForMember(v => v.ColorCostModifier, j => j.MapFrom(m => m.ColorModifier));
            // Copies, duplex and unit costs come from the nested CostDrivers, not from the job
            // itself.
            SafeMapper.CreateMap<Models.PendingJob, EditViewModel>().ForMember(v => v.Copies, j => j.MapFrom(m => m.CostDrivers.Copies)).ForMember(v => v.IsDuplex, j => j.MapFrom(m => m.CostDrivers.IsDuplex)).ForMember(v => v.BaseBWUnitCost, j => j.MapFrom(m => m.CostDrivers.BaseBWUnitCost)).ForMember(v => v.BaseColorUnitCost, j => j.MapFrom(m => m.CostDrivers.BaseColorUnitCost));
            // No member config, so only same-named JobCostDrivers members are copied.
            SafeMapper.CreateMap<JobCostDrivers, EditViewModel>();
        }
    }
}
