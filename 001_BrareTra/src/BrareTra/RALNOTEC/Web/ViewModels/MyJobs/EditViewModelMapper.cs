/*
 * Maps a Job domain object onto the job edit view model. The static constructor registers the
 * Job-to-EditViewModel map once, before any instance exists, so every mapper instance shares it.
 * The map flattens nested user and printer objects into display names and ids, and copies cost and
 * paper counts.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Resources;
using System.Web;
using BrareTra.RALNOTEC.Common.Logging;
using System.Web.UI;

namespace BrareTra.RALNOTEC.Web.ViewModels.MyJobs
{
	/// <summary>
	/// The base class is given the view model and domain types in that order; MapToModel is its
	/// override for the view-model-to-Job direction.
	/// </summary>
	public class EditViewModelMapper : BaseModelMapper<EditViewModel, Job>
	{

        private static ICustomFieldService _customFieldService;

        static EditViewModelMapper()
        {
            // UserDisplayName comes from SubmittedForUser.AccountName and Printer from
            // Printer.Printer.Descn, so mapping reads through these nested objects. A null
            // Printer.TrackedAs becomes an empty string instead of a localized enum name.
            SafeMapper.CreateMap<Job, EditViewModel>()
                .ForMember(dest => dest.UserDisplayName, opt => opt.MapFrom(src => src.SubmittedForUser.AccountName))
                .ForMember(dest => dest.UserId, opt => opt.MapFrom(src => src.SubmittedForUser.Id))
                .ForMember(dest => dest.Printer, opt => opt.MapFrom(src => src.Printer.Printer.Descn))
                .ForMember(dest => dest.PrinterId, opt => opt.MapFrom(src => src.PrinterId))
                .ForMember(dest => dest.TrackedAs, opt => opt.MapFrom(src => src.Printer.TrackedAs == null ? "" : ((Job_TrackedAs)src.Printer.TrackedAs).ToLocalizedString())) // dest type enum has no .ToLocalizedString() method so this hack is required
                .ForMember(dest => dest.JobCost, opt => {
                    // JobCost takes the job's Cost value unchanged, and TotalUnits is NumPaper
                    // converted with an explicit int cast.
                    opt.MapFrom(src => src.Cost);
                })
                .ForMember(dest => dest.TotalUnits, opt => opt.MapFrom(src => (int)src.NumPaper))
                .ForMember(dest => dest.TotalUnitLabel, opt => opt.MapFrom(src => src.NumPaperLabel));


            
        }

        public EditViewModelMapper(ICustomFieldService customFieldService)
        {
        }

        RALNOTEC.Web.ViewModels.Shared.ChangeCustomFieldsViewModel AssembleChangeCustomFieldsViewModelList(IEnumerable<JobCustomValue> list)
        {
            return null;
        }

        private static string AssemblePriceOptionName(PAPriceOption priceOption)
        {

            return null;

        }

        public override void MapToModel(EditViewModel existingModel, Job domainModel)
        {
            
        }


    }
}
