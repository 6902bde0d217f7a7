/*
 * Converts paper sizes between the domain model and its view model, in both directions. The static
 * constructor registers the two mappings once for the type. Each Map method first copies matching
 * properties through its mapping. It then overwrites the unit type and the six size fields:
 * ToUnits on the domain object converts them for display, and FromUnits converts them back for
 * storage.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.PaperSize
{
  public class PaperSizeMapper : BaseModelMapper<PaperSizeViewModel, BrareTra.RALNOTEC.Models.PaperSize>
  {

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

    /// <summary>
    /// The sizes are stored in millimetres and shown in the size's unit.
    /// </summary>
    public override void MapToModel(PaperSizeViewModel existingModel, BrareTra.RALNOTEC.Models.PaperSize domainModel)
    {
      // The bulk copy must run first, because the lines below overwrite the size fields it sets
      // with converted values.
      SafeMapper.Map(domainModel, existingModel);
      existingModel.SelectedUnitType = (int)domainModel.UnitType;
      existingModel.FromWidth = domainModel.ToUnits(domainModel.FromWidth);
      existingModel.ToWidth = domainModel.ToUnits(domainModel.ToWidth);
      existingModel.FromHeight = domainModel.ToUnits(domainModel.FromHeight);
      existingModel.ToHeight = domainModel.ToUnits(domainModel.ToHeight);
      existingModel.Width = domainModel.ToUnits(domainModel.Width);
      existingModel.Height = domainModel.ToUnits(domainModel.Height);
    }

    public override void MapToDomain(BrareTra.RALNOTEC.Models.PaperSize existingDomain, PaperSizeViewModel model)
    {
      SafeMapper.Map(model, existingDomain);
      existingDomain.UnitType = (PAPaperSizeUnits)model.SelectedUnitType;
      // FromUnits is called on existingDomain after the line above set its UnitType, so any unit
      // it reads from the object is the one just chosen in the view model.
      existingDomain.FromWidth = existingDomain.FromUnits(model.FromWidth);
      existingDomain.ToWidth = existingDomain.FromUnits(model.ToWidth);
      existingDomain.FromHeight = existingDomain.FromUnits(model.FromHeight);
      existingDomain.ToHeight = existingDomain.FromUnits(model.ToHeight);
      existingDomain.Width = existingDomain.FromUnits(model.Width);
      existingDomain.Height = existingDomain.FromUnits(model.Height);
    }

  }
}
