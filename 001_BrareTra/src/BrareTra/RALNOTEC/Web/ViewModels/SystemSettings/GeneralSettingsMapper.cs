using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Data;  using System;
using System.Web;
using System.Linq;

namespace BrareTra.RALNOTEC.Web.ViewModels.SystemSettings
{
    public class GeneralSettingsMapper : BaseModelMapper<SystemSettingsViewModel, GeneralSettings>
    {
        /// <summary>
        /// Static constructor, so both directions are registered once, before this mapper type is
        /// first used.
        /// </summary>
        static GeneralSettingsMapper()
        {
            #region   CreateMap
            SafeMapper.CreateMap<SystemSettingsViewModel, GeneralSettings>()
                .ForMember(dest => dest.CloudPrintingConfigured, opt => opt.MapFrom(o => o.IsCloudPrintingConfigured))
                .ForMember(dest => dest.CloudPrintingJobs, opt => opt.MapFrom(o => o.IsCloudPrintingEnabled))
                .ForMember(dest => dest.FileTypesFoAnalytics, opt => opt.MapFrom(o => o.UploadFileTypes))
                .ForMember(dest => dest.ManagePrinterDrivers, opt => opt.MapFrom(o => o.IsManagePrinterDrivers))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(o => o.Language.LanguageCulture))
                .ForMember(dest => dest.Country, opt => opt.MapFrom(o => o.Country.CountryCode))
                .ForMember(dest => dest.LocalPathForAnalyticFiles, opt => opt.MapFrom(o => o.LocalRootPathForAnalyticFiles))
                .ForMember(dest => dest.LocalPathForPrintDrivers, opt => opt.MapFrom(o => o.LocalRootPathForPrintDrivers))
                .ForMember(dest => dest.LocalPathForPrinterFiles, opt => opt.MapFrom(o => o.LocalRootPathForPrinterFiles))
                .ForMember(dest => dest.UseNativeADDrivers, opt => opt.MapFrom(o => o.UseVBSForActiveDirectoryAccess))
                .ForMember(dest => dest.PDFConverterAvailable, opt => opt.MapFrom(o => o.IsPdfConversionForEmailsAvailable));

            // Each view model member here mirrors a member above under a different name. Keep the
            // two lists paired so that a save followed by a load returns the same form values.
            SafeMapper.CreateMap<GeneralSettings, SystemSettingsViewModel>()
                .ForMember(dest => dest.IsCloudPrintingConfigured, opt => opt.MapFrom(o => o.CloudPrintingConfigured))
                .ForMember(dest => dest.IsCloudPrintingEnabled, opt => opt.MapFrom(o => o.CloudPrintingJobs))
                .ForMember(dest => dest.UploadFileTypes, opt => opt.MapFrom(o => o.FileTypesFoAnalytics))
                .ForMember(dest => dest.IsManagePrinterDrivers, opt => opt.MapFrom(o => o.ManagePrinterDrivers))
                .ForMember(dest => dest.Language, opt => opt.MapFrom(o => CalneDexApplicationContext.Current.Languages.FirstOrDefault(l => l.LanguageCulture == o.Language)))
                .ForMember(dest => dest.Country, opt => opt.MapFrom(o => CalneDexApplicationContext.Current.Countries.FirstOrDefault(c => c.CountryCode == o.Country)))
                .ForMember(dest => dest.LocalRootPathForAnalyticFiles, opt => opt.MapFrom(o => o.LocalPathForAnalyticFiles))
                .ForMember(dest => dest.LocalRootPathForPrintDrivers, opt => opt.MapFrom(o => o.LocalPathForPrintDrivers))
                .ForMember(dest => dest.LocalRootPathForPrinterFiles, opt => opt.MapFrom(o => o.LocalPathForPrinterFiles))
                .ForMember(dest => dest.UseVBSForActiveDirectoryAccess, opt => opt.MapFrom(o => o.UseNativeADDrivers))
                .ForMember(dest => dest.IsPdfConversionForEmailsAvailable, opt => opt.MapFrom(o => o.PDFConverterAvailable));
            #endregion

        }
        public override void MapToDomain(GeneralSettings existingDomain, SystemSettingsViewModel model)
        {
        }

        public override void MapToModel(SystemSettingsViewModel existingModel, GeneralSettings domainModel)
        {
        }
    }
}
