using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class EditContainerViewModel{
        public bool IsComposite { get; set; } = true;
        public bool IsSchedulable { get; set; } = true;
        public bool MustReviewBeforeRun { get; set; } = true;
        public string Name { get; set; }
        public string PreparedBy { get; set; }
        public string PreparedFor { get; set; }
        public int ContainerId { get; set; }
        public bool TableOfContentsEnabled { get; set; } = true;
        public bool TitlePageEnabled { get; set; } = true;
        public EvnoNiaPaperSize PaperType { get; set; }
    }
    /// <summary>
    /// Shared by edit forms whose view model derives from EditContainerViewModel; new() lets the
    /// base create a fresh TViewModel.
    /// </summary>
    public abstract class EditContainerMapper<TViewModel> : BaseModelMapper<TViewModel, CannedReportContainer> where TViewModel : EditContainerViewModel,new()
    {
        public override void MapToDomain(CannedReportContainer existingDomain, TViewModel model)
        {
            existingDomain.IsComposite = model.IsComposite;
            existingDomain.IsSchedulable = model.IsSchedulable;
            existingDomain.MustReviewBeforeRun = model.MustReviewBeforeRun;
            // The id comes from the form, so a wrong or zero ContainerId points the mapping at
            // another container.
            existingDomain.Id = model.ContainerId;
            existingDomain.Title = model.Name;
            existingDomain.PreparedBy = model.PreparedBy;
            existingDomain.PreparedFor = model.PreparedFor;
            existingDomain.TableOfContentsEnabled = model.TableOfContentsEnabled;
            existingDomain.TitlePageEnabled = model.TitlePageEnabled;
            // Paper size is stored as the enum's integer value, so renumbering EvnoNiaPaperSize
            // changes the meaning of saved containers.
            existingDomain.ReportPaperSize = (int)model.PaperType;
        }

        public override void MapToModel(TViewModel existingModel, CannedReportContainer domainModel)
        {
            existingModel.ContainerId = domainModel.Id;
            existingModel.IsComposite = domainModel.IsComposite;
            existingModel.IsSchedulable = domainModel.IsSchedulable;
            existingModel.MustReviewBeforeRun = domainModel.MustReviewBeforeRun;
            existingModel.Name = domainModel.Title;
            existingModel.PreparedBy = domainModel.PreparedBy;
            existingModel.PreparedFor = domainModel.PreparedFor;
            existingModel.TableOfContentsEnabled = domainModel.TableOfContentsEnabled;
            existingModel.TitlePageEnabled = domainModel.TitlePageEnabled;
            // A stored integer with no matching enum member still casts without error and yields
            // an unnamed EvnoNiaPaperSize value.
            existingModel.PaperType = (EvnoNiaPaperSize)domainModel.ReportPaperSize;
        }
    }
}
