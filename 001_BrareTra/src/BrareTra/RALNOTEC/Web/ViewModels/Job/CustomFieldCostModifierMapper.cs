/*
 * Converts job custom-field values to and from the view model used to edit them as cost modifiers,
 * through AutoMapper maps set up in the constructor. Cost modifier IDs are renamed between
 * underscore and plain names in both directions. From a JobCustomValue, display details come from
 * its CustomField, while the tracking type and dropdown data come from the custom field service.
 * Going back, only the field ID is copied and the five stored values are left alone.
 */
using System;
using System.Collections.Generic;
using System.Web;
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Job
{
    public class CustomFieldCostModifierMapper : BaseModelMapper<CustomFieldCostModifierViewModel, JobCustomValue>
    {

        /// <summary>
        /// Static, so every instance shares it; each constructor call replaces it, and the
        /// JobCustomValue map reads it at the time a mapping runs.
        /// </summary>
        private static ICustomFieldService _customFieldService;
        public CustomFieldCostModifierMapper(ICustomFieldService customFieldService)
        {
            _customFieldService = customFieldService;

            AddMap<CustomFieldCostModifier, CustomFieldCostModifierViewModel>(opt =>
            {
                opt.ForMember(m => m.IDBulkLoadingType, m => m.MapFrom(d => d.ID_BulkLoadingType))
                   .ForMember(m => m.IDCostModifierEffect, m => m.MapFrom(d => d.ID_CostModifierEffect))
                   .ForMember(m => m.IDCostModifierRelativity, m => m.MapFrom(d => d.ID_CostModifierRelativity))
                   .ForMember(m => m.IDCostModifierOption, m => m.MapFrom(d => d.ID_CostModifierOption));
            });

            AddMap<CustomFieldCostModifierViewModel, CustomFieldCostModifier>(opt =>
            {
                opt.ForMember(m => m.ID_BulkLoadingType, m => m.MapFrom(d => d.IDBulkLoadingType))
                   .ForMember(m => m.ID_CostModifierEffect, m => m.MapFrom(d => d.IDCostModifierEffect))
                   .ForMember(m => m.ID_CostModifierRelativity, m => m.MapFrom(d => d.IDCostModifierRelativity))
                   .ForMember(m => m.ID_CostModifierOption, m => m.MapFrom(d => d.IDCostModifierOption));
            }); 

            AddMap<JobCustomValue, CustomFieldCostModifierViewModel>(opt =>
            {
                opt.ForMember(m => m.IDCustomField, m => m.MapFrom(d => d.ID_CustomField))
                   .ForMember(m => m.ControlCode, m => m.MapFrom(d => d.CustomField.ControlCode))
                   .ForMember(m => m.DisplayName, m => m.MapFrom(d => d.CustomField.DisplayName))
                   .ForMember(m => m.HasValue, m => m.MapFrom(d => (d.Custom1 != null ? true : false)))
                   .ForMember(m => m.InputType, m => m.MapFrom(d => d.CustomField.InputType.ToString()))
                   .ForMember(m => m.ValueType, m => m.MapFrom<string>(d => GetCustomFieldTypes(d)))
                   .ForMember(m => m.TrackingType, m => m.MapFrom<string>(d => _customFieldService.GetPCTypeTracking((int)d.CustomField.PCType).ToString()))
                   .ForMember(m => m.DropDownOptions, m => m.MapFrom<List<DropDownItem>>(d => _customFieldService.GetCustomFieldOptions(d.CustomField.ProparcConfig, d.CustomField.ID_InputType)))
                   .ForMember(m => m.UsesOptions, m => m.MapFrom(d => _customFieldService.FieldUsesDropdown(d.CustomField.ProparcConfig, d.CustomField.ID_InputType)));

            });


            AddMap<CustomFieldCostModifierViewModel, JobCustomValue>(opt =>
            {
                opt.ForMember(m => m.ID_CustomField, m => m.MapFrom(d => d.IDCustomField))
                    .ForMember(m => m.Custom1, m => m.Ignore())
                    .ForMember(m => m.Custom2, m => m.Ignore())
                    .ForMember(m => m.Custom3, m => m.Ignore())
                    .ForMember(m => m.Custom4, m => m.Ignore())
                    .ForMember(m => m.Custom5, m => m.Ignore());
            });
        }

        /// <summary>
        /// Returns the full runtime type name of the first non-null value among Custom1 to Custom5,
        /// checked in that order; for example, Custom1 null and Custom2 holding a decimal gives
        /// "System.Decimal", and all five null gives an empty string.
        /// </summary>
        private static string GetCustomFieldTypes(JobCustomValue customField)
        {
            string returnVal = string.Empty;

            if (customField.Custom1 != null)
                returnVal = customField.Custom1.GetType().ToString();
            else if (customField.Custom2 != null)
                returnVal = customField.Custom2.GetType().ToString();
            else if (customField.Custom3 != null)
                returnVal = customField.Custom3.GetType().ToString();
            else if (customField.Custom4 != null)
                returnVal = customField.Custom4.GetType().ToString();
            else if (customField.Custom5 != null)
                returnVal = customField.Custom5.GetType().ToString();

            return returnVal;
        }
    }
}
