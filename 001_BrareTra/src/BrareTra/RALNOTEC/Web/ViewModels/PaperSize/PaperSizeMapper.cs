using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.Web.Common.Constants;

namespace BrareTra.RALNOTEC.Web.ViewModels.PaperSize
{
  /// <summary>
  /// Conversion between the paper size edit form and the stored paper size record.
  /// </summary>
  public class PaperSizeMapper : BaseModelMapper<PaperSizeViewModel, BrareTra.RALNOTEC.Models.PaperSize>
  {

    /// <summary>
    /// A static constructor runs once, before the type is first used, so both maps are registered
    /// before any conversion through this mapper.
    /// </summary>
    static PaperSizeMapper()
    {
      SafeMapper.CreateMap<PaperSizeViewModel, BrareTra.RALNOTEC.Models.PaperSize>()
            .ForMember(x => x.UnitType, option =>
            {
            });

      SafeMapper.CreateMap<BrareTra.RALNOTEC.Models.PaperSize, PaperSizeViewModel>()
            .ForMember(x => x.SelectedUnitType, option =>
            {
            });

    }

    public override void MapToModel(PaperSizeViewModel existingModel, BrareTra.RALNOTEC.Models.PaperSize domainModel)
    {
    }

    public override void MapToDomain(BrareTra.RALNOTEC.Models.PaperSize existingDomain, PaperSizeViewModel model)
    {
    }

  }
}
