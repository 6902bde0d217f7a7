/*
 * Converts between a job domain object and its edit view model, covering the job's cost drivers,
 * cost modifiers and custom field values. A static constructor registers the type maps once; the
 * instance methods then call the static Mapper and set by hand the members those maps leave out or
 * must override. MapToDomain copies onto an existing job, builds a new cost-driver object from the
 * model, then applies conversion data, units and custom fields in that order. MapToModel maps the
 * job first and its cost drivers second, so the explicit driver-based assignments that follow
 * decide the final cost fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Common;
using BrareTra.RALNOTEC.Web.ViewModels.Job;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;
using CostModifierViewModel = BrareTra.RALNOTEC.Web.ViewModels.Shared.CostModifierViewModel;

namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    
    /// <summary>
    /// Overrides both directions of the base mapper and adds two convenience overloads that create
    /// the target object instead of filling an existing one.
    /// </summary>
    public class EditMapper : BaseModelMapper<EditViewModel, Models.Job>
    {
        /// <summary>
        /// Each EditMapper holds its own service, and MapToModel uses the one this instance was given.
        /// </summary>
        private ICustomFieldService _customFieldService;

        /// <summary>
        /// Runs once per AppDomain, before the first EditMapper is created or used, so every
        /// instance shares these registrations.
        /// </summary>
        static EditMapper()
        {
           
            // Job to view model: the label is "Page(s)" when PriceOption is Pages and "Sheet(s)"
            // for any other option, and TrackedAs falls back to the display text of Sheet when the
            // source is null. The two OverriddenXUnitCosts members are ignored here because
            // MapToModel fills them from OverrideUnitCosts.
            SafeMapper.CreateMap<Models.Job, EditViewModel>()
                .ForMember(m => m.UserDisplayName, opt => opt.MapFrom(u => u.UserDisplayName))
                .ForMember(m => m.UserId, opt => opt.MapFrom(u => u.UserId))
                .ForMember(m => m.DeviceName, opt => opt.MapFrom(u => u.DeviceName))
                .ForMember(m => m.DeviceId, opt => opt.MapFrom(u => u.DeviceId))
                .ForMember(m => m.SelectedJobType, opt => opt.MapFrom(u => u.JobType))
                .ForMember(m => m.SelectedJobFrom, opt => opt.MapFrom(u => u.TransactionFrom))
                .ForMember(m => m.SelectedPriceOption, opt => opt.MapFrom(u => u.CostDrivers.PriceOption))
                .ForMember(m => m.TrackedAs, opt => opt.NullSubstitute(EnumHelper<Models.PATrackedAs>.GetDisplayValue(Models.PATrackedAs.Sheet)))
                .ForMember(m => m.JobCost, opt => opt.MapFrom(u => u.CostDrivers.JobCost))
                .ForMember(m => m.TotalUnits, opt => opt.MapFrom(u => u.CostDrivers.Units))
                .ForMember(m => m.TotalUnitLabel, opt => opt.MapFrom(u => u.CostDrivers.PriceOption == Models.PAPriceOption.Pages ? "Page(s)" : "Sheet(s)"))
                .ForMember(m => m.ColorPages, opt => opt.MapFrom(u => u.CostDrivers.ColorPages))
                .ForMember(m => m.BWPages, opt => opt.MapFrom(u => u.CostDrivers.BWPages))
                .ForMember(m => m.IsDuplex, opt => opt.MapFrom(u => u.CostDrivers.IsDuplex))
                .ForMember(m => m.Copies, opt => opt.MapFrom(u => u.CostDrivers.Copies))
                .ForMember(m => m.CountAsSheets, opt => opt.MapFrom(u => u.CostDrivers.CountAsPhysical))
                .ForMember(m => m.PagesPerSheet, opt => opt.MapFrom(u => u.CostDrivers.NUpCount))
                .ForMember(m => m.PrintedToFile, opt => opt.MapFrom(u => u.CostDrivers.OverrodeAddedCosts))
                .ForMember(m => m.BaseBWUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverriddenAddedCosts))
                .ForMember(m => m.BaseColorUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverrodeCostPerUnit))
                .ForMember(m => m.AdjustedBWUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverriddenBWUnitCost))
                .ForMember(m => m.AdjustedColorUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverriddenColorUnitCost))
                .ForMember(m => m.AdjustedAddedCosts, opt => opt.MapFrom(u => u.CostDrivers.OverriddenAddedCosts))
                .ForMember(m => m.ActualBWUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverriddenBWUnitCost))
                .ForMember(m => m.ActualColorUnitCost, opt => opt.MapFrom(u => u.CostDrivers.OverriddenColorUnitCost))
                .ForMember(m => m.ActualAddedCosts, opt => opt.MapFrom(u => u.CostDrivers.OverriddenAddedCosts))
                .ForMember(m => m.OverrideUnitCosts, opt => opt.MapFrom(u => u.OverrideUnitCosts != null))
                .ForMember(m => m.OverriddenBWUnitCosts, opt => opt.Ignore())
                .ForMember(m => m.OverriddenColorUnitCosts, opt => opt.Ignore())
                .ForMember(m => m.OverrideAddedCosts, opt => opt.MapFrom(u => u.CostDrivers.OverrodeAddedCosts))
                .ForMember(m => m.OverriddenAddedCosts, opt => opt.MapFrom(u => u.CostDrivers.OverriddenAddedCosts));
            // CostDrivers is ignored so that copying the view model onto a job leaves the drivers
            // alone; MapToDomain builds them in a separate step.
            SafeMapper.CreateMap<EditViewModel, Models.Job>()
                .ForMember(m => m.CostDrivers, opt => opt.Ignore())
                .ForMember(m => m.JobType, opt => opt.MapFrom(u => u.SelectedJobType))
                .ForMember(m => m.TransactionFrom, opt => opt.MapFrom(u => u.SelectedJobFrom))
                .ForMember(m => m.CostDrivers, opt => opt.Ignore());
            // JobCalculations maps both ways with no member rules, so only members whose names
            // match are copied.
            SafeMapper.CreateMap<EditViewModel, JobCalculations>();
            SafeMapper.CreateMap<JobCalculations, EditViewModel >();
           
                  // Renames the drivers' BWModifier and ColorModifier to the view model's BWCost
                  // and ColorCost.
                  SafeMapper.CreateMap<JobCostDrivers, CostModifierViewModel>()
                      .ForMember(m => m.BWCost, opt => opt.MapFrom(u => u.BWModifier))
                      .ForMember(m => m.ColorCost, opt => opt.MapFrom(u => u.ColorModifier));
            // Each cross-named pair here mirrors one in the Job-to-view-model map, for example
            // BaseBWUnitCost back to OverriddenAddedCosts and PrintedToFile back to
            // OverrodeAddedCosts, so a round trip returns the same values. PageSets is ignored, so
            // drivers built from this map keep its default.
            SafeMapper.CreateMap<EditViewModel, JobCostDrivers>()
                .ForMember(m => m.PageSets, opt => opt.Ignore())
                .ForMember(m => m.IsDuplex, opt => opt.MapFrom(u => u.IsDuplex))
                .ForMember(m => m.Copies, opt => opt.MapFrom(u => u.Copies))
                .ForMember(m => m.CountAsPhysical, opt => opt.MapFrom(u => u.CountAsSheets))
                .ForMember(m => m.NUpCount, opt => opt.MapFrom(u => u.PagesPerSheet))
                .ForMember(m => m.OverrodeAddedCosts, opt => opt.MapFrom(u => u.PrintedToFile))
                .ForMember(m => m.OverriddenAddedCosts, opt => opt.MapFrom(u => u.BaseBWUnitCost))
                .ForMember(m => m.OverrodeCostPerUnit, opt => opt.MapFrom(u => u.BaseColorUnitCost))
                .ForMember(m => m.OverriddenBWUnitCost, opt => opt.MapFrom(u => u.AdjustedBWUnitCost))
                .ForMember(m => m.OverriddenColorUnitCost, opt => opt.MapFrom(u => u.AdjustedColorUnitCost))
                .ForMember(m => m.PriceOption, opt => opt.MapFrom(u => u.PriceOption));
            // A cost modifier model can set the drivers' overridden unit costs, with BWCost going
            // to OverriddenBWUnitCost and ColorCost to OverriddenColorUnitCost.
            SafeMapper.CreateMap<CostModifierViewModel, JobCostDrivers>()
                .ForMember(m => m.PageSets, opt => opt.Ignore())
                .ForMember(m => m.OverriddenBWUnitCost, opt => opt.MapFrom(u => u.BWCost))
                .ForMember(m => m.OverriddenColorUnitCost, opt => opt.MapFrom(u => u.ColorCost));
            // These two maps are inverses: BWCost and BWModifier, ColorCost and ColorModifier, and
            // SelectedModifierOption and ModifierType.
            SafeMapper.CreateMap<CostModifierViewModel, CostModifier>()
            .ForMember(m => m.BWModifier, opt => opt.MapFrom(u => u.BWCost))
            .ForMember(m => m.ColorModifier, opt => opt.MapFrom(u => u.ColorCost))
            .ForMember(m => m.ModifierType, opt => opt.MapFrom(u => u.SelectedModifierOption));
            SafeMapper.CreateMap<CostModifier, CostModifierViewModel>()
                .ForMember(m => m.BWCost, opt => opt.MapFrom(u => u.BWModifier))
                .ForMember(m => m.ColorCost, opt => opt.MapFrom(u => u.ColorModifier))
                .ForMember(m => m.SelectedModifierOption, opt => opt.MapFrom(u => u.ModifierType));
        }

        /// <summary>
        /// MapToModel calls the service first, so it must not be null if that method is used.
        /// </summary>
        public EditMapper(ICustomFieldService customFieldService)
        {
            _customFieldService = customFieldService;
        }
        
        /// <summary>
        /// The order matters: the general copy comes first, then a new cost-driver object replaces
        /// the old one whole, and only after that do the conversion and unit steps overwrite fields
        /// on both.
        /// </summary>
        public override void MapToDomain(Models.Job domain, EditViewModel model)
        {
           AutoMapper.Mapper.Map(model, domain);
           // Maps into a new JobCostDrivers, so no value from the job's previous drivers survives
           // the edit.
           domain.CostDrivers = AutoMapper.Mapper.Map<JobCostDrivers>(model);
           // A conversion edit sets type, source, duration and date from the conversion data.
           if (!Equals(model.EditJobConversion, null)) {
               domain.TransactionFrom = model.EditJobConversion.EditJobFrom;
               domain.JobType = model.EditJobConversion.EditJobType;
               domain.Duration = model.EditJobConversion.EditJobDuration;
               // With no conversion date, the transaction time becomes the current time in UTC.
               domain.TransactionOn = model.EditJobConversion.EditJobDate ?? DateTime.Now.ToUniversalTime();
           }
           if (!Equals(domain.CostDrivers.Units, model.TotalUnits))
           {
               // The units are taken from the model's total, with or without a conversion.
               domain.CostDrivers.Units = model.TotalUnits;
           }
           domain.AllowDuplexCustomization = model.AllowDuplexCustomization;
           domain.CostDrivers.JobCost = model.JobCost;
           // Links the new drivers to the job; the job's Id must already be set for this link to
           // be useful.
           domain.CostDrivers.JobId = domain.Id;
           domain.CostMethodId = model.CostMethodId;
           // Gives the custom-field update below a non-null object to work with.
           if (domain.ChangeCustomFields==null)
               domain.ChangeCustomFields = new ChangeCustomFieldsViewModel();
           // Reassigning the parameter has effect only inside this method; the caller sees
           // whatever changes were made to the object it passed.
           domain = UpdateCustomFieldsValue(domain, model);

        }
        /// <summary>
        /// Produces a new job from the model. Because the map ignores CostDrivers, the result has
        /// no cost drivers, conversion data or custom field values from this method.
        /// </summary>
        public Models.Job MapToDomain(EditViewModel model)
        {
        var returnVal = Mapper.Map<EditViewModel, Models.Job>(model);
         return returnVal;
        }
        /// <summary>
        /// The job and its CostDrivers must both be non-null, because every step from the driver
        /// map onward reads CostDrivers.
        /// </summary>
        public override void MapToModel(EditViewModel existingModel, Models.Job domainModel)
        {
            
            var costDriversModel = _customFieldService.GenerateCustomFieldCostModifierForJob(domainModel);
            
            Mapper.Map(domainModel, existingModel);
            
            existingModel.AllowDuplexCustomization = domainModel.AllowDuplexCustomization;
            // CustomFieldValues must not be null, and each value's CustomField must be set,
            // because GetViewModel filters on it.
            existingModel.ChangeCustomFields = GetViewModel(domainModel.CustomFieldValues);
     
            // The guards leave the device list and both custom field groups non-null whatever the
            // mapping produced.
            if (existingModel.AvailableDevices == null)
                existingModel.AvailableDevices = new List<Device>();

            if (existingModel.ChangeCustomFields == null)
                existingModel.ChangeCustomFields = new ChangeCustomFieldsViewModel();

            if (existingModel.ChangeCustomFields.RequiredGroup == null)
                existingModel.ChangeCustomFields.RequiredGroup = new CustomFieldValuesViewModel();

            if (existingModel.ChangeCustomFields.AdditionalGroup == null)
                existingModel.ChangeCustomFields.AdditionalGroup = new CustomFieldValuesViewModel();
            
            // Runs after the job map, so where both maps set a member, the value from the cost
            // drivers stands.
            Mapper.Map(domainModel.CostDrivers, existingModel);
            
            // Taken in order, these leave BaseBWUnitCost equal to OverriddenAddedCosts when
            // OverrodeAddedCosts is true, and BaseColorUnitCost equal to OverriddenColorUnitCost
            // when OverrodeCostPerUnit is true. Otherwise each keeps the value the maps gave it.
            existingModel.BaseBWUnitCost = domainModel.CostDrivers.OverrodeAddedCosts ? domainModel.CostDrivers.OverriddenAddedCosts : existingModel.BaseBWUnitCost;
            existingModel.BaseColorUnitCost = domainModel.CostDrivers.OverrodeCostPerUnit ? domainModel.CostDrivers.OverriddenBWUnitCost : existingModel.BaseColorUnitCost;
            existingModel.BaseColorUnitCost = domainModel.CostDrivers.OverrodeCostPerUnit ? domainModel.CostDrivers.OverriddenColorUnitCost : existingModel.BaseColorUnitCost;
            existingModel.BaseBWUnitCost = domainModel.CostDrivers.OverrodeAddedCosts ? domainModel.CostDrivers.OverriddenBWUnitCost : existingModel.BaseBWUnitCost;
            existingModel.BaseBWUnitCost = domainModel.CostDrivers.OverrodeAddedCosts ? domainModel.CostDrivers.OverriddenAddedCosts : existingModel.BaseBWUnitCost;

            // Adjusted and Actual members hold the same overridden driver values.
            existingModel.AdjustedBWUnitCost = domainModel.CostDrivers.OverriddenBWUnitCost;
            existingModel.AdjustedColorUnitCost = domainModel.CostDrivers.OverriddenColorUnitCost;
            existingModel.AdjustedAddedCosts = domainModel.CostDrivers.OverriddenAddedCosts;
            
            existingModel.ActualBWUnitCost = domainModel.CostDrivers.OverriddenBWUnitCost;
            existingModel.ActualColorUnitCost = domainModel.CostDrivers.OverriddenColorUnitCost;
            existingModel.ActualAddedCosts = domainModel.CostDrivers.OverriddenAddedCosts;
            // This replaces the map's rule, which looked at the job's OverrideUnitCosts. Here the
            // flag is true only when the drivers carry an overridden color unit cost.
            existingModel.OverrideUnitCosts = domainModel.CostDrivers.OverriddenColorUnitCost != null;
            // Without an OverrideUnitCosts object, both overridden unit costs show 0.
            existingModel.OverriddenBWUnitCosts = domainModel.OverrideUnitCosts != null ? (decimal)domainModel.OverrideUnitCosts.OverriddenBWUnitCost : 0;
            existingModel.OverriddenColorUnitCosts = domainModel.OverrideUnitCosts != null ? (decimal)domainModel.OverrideUnitCosts.OverriddenColorUnitCost : (decimal)0;
            existingModel.SelectedPriceOption = domainModel.CostDrivers.PriceOption;
        }

        /// <summary>
        /// Delegates to the override, so the new model gets the same non-null lists and groups.
        /// </summary>
        public EditViewModel MapToModel(Models.Job job)
        {
            var model = new EditViewModel();
            MapToModel(model, job);
            return model;
        }

        /// <summary>
        /// Splits values on IsRequiredField, and each value lands in exactly one group while
        /// keeping its order. For example, three values with two required give two in RequiredGroup
        /// and one in AdditionalGroup.
        /// </summary>
        private ChangeCustomFieldsViewModel GetViewModel(IEnumerable<JobCustomValue> customFieldValues)
        {
            ChangeCustomFieldsViewModel viewModel = new ChangeCustomFieldsViewModel
            {
                RequiredGroup = new CustomFieldValuesViewModel { CustomFieldValues = this.ToCustomFieldValues(customFieldValues.Where(cf => cf.CustomField.IsRequiredField).ToList()) },
                AdditionalGroup = new CustomFieldValuesViewModel { CustomFieldValues = this.ToCustomFieldValues(customFieldValues.Where(cf => !cf.CustomField.IsRequiredField).ToList()) }
            };
            return viewModel;
        }

        /// <summary>
        /// Pages gives "False", and any other option, including values outside the enum, gives
        /// "True". The capitalized strings match the text of a .NET bool.
        /// </summary>
        private static string PriceOptionToJavaScriptBoolean(Models.PAPriceOption option)
        {
            var returnVal = string.Empty;
            switch (option)
            {
                case Models.PAPriceOption.Pages:
                    returnVal = "False";
                    break;
                default:
                    returnVal = "True";
                    break;
            }
            return returnVal;
        }
    }
}
