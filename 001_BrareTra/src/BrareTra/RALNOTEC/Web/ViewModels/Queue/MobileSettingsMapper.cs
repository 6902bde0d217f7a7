/*
 * Copies a queue's mobile settings between the Queue domain object and MobileSettingsViewModel, in
 * both directions. MapToModel fills the form from the queue and the settings service, and builds
 * the anonymous-option dropdown filtered by queue type. MapToDomain writes the edited option and
 * custom-field requirement back onto an existing queue. The settings fetched during each
 * MapToModel call are kept in fields.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class MobileSettingsMapper : BaseModelMapper<MobileSettingsViewModel, Models.Queue>
    {
        private readonly ISettingsRetrieveService _settingsService;
        private GoogleSettings _googleSettings;
        private Models.SecureSettings _secSettings;

        public MobileSettingsMapper(ISettingsRetrieveService settingsService)
        {
            _settingsService = settingsService;
        }

        public override void MapToDomain(Models.Queue existingDomain, MobileSettingsViewModel model)
        {
            existingDomain.OnAnonymousOption = model.OnAnonymousOption;
            // Passing true keeps the queue's current CustomDataRequired value, which is then
            // replaced by RequireCustomFieldEntry from the form.
            UpdateAdvancedFlags(existingDomain.AdvancedFlags, existingDomain, true);
            existingDomain.AdvancedFlags.CustomDataRequired = model.RequireCustomFieldEntry;
        }

        public override void MapToModel(MobileSettingsViewModel existingModel, Models.Queue domainModel)
        {
            // The settings are fetched again on every MapToModel call and stored in fields.
            // GoogleIntegrationEnabled below reads from them, so this fetch must come first.
            _googleSettings = _settingsService.GoogleSettingsGet();
            _secSettings = _settingsService.SecureSettingsGet();

            existingModel.QueueId = domainModel.Id;
            // This must be set before the loop, because each item's Selected flag compares the
            // option against this value.
            existingModel.OnAnonymousOption = domainModel.OnAnonymousOption;
            existingModel.GoogleCloudPrinterPublicLink = domainModel.GoogleCloudPrinterPublicLink;

            // domainModel.AdvancedFlags is dereferenced here, so it must not be null.
            existingModel.RequireCustomFieldEntry = domainModel.AdvancedFlags.CustomDataRequired;
            existingModel.GoogleEnabled = domainModel.GoogleCloudPrintEnabled;
            existingModel.GoogleIntegrationEnabled = _googleSettings.EnableIntegration;
            
            // The 6 is only an initial capacity, and the list grows if the enum has more values.
            existingModel.AnonymousOptionList = new List<System.Web.Mvc.SelectListItem>(6);
            foreach (PAQueueAnonymousOption option in Enum.GetValues(typeof(PAQueueAnonymousOption)))
            {
                // Undefined is never offered. A Network_Print queue gets an empty list, a
                // Secure_Queue gets only List_Public, and any other type gets every remaining
                // option. For example, a Secure_Queue whose OnAnonymousOption is List_Public
                // yields one item, and it is selected.
                if (option == PAQueueAnonymousOption.Undefined || ((domainModel.Type == PAQueueType.Network_Print) || (domainModel.Type == PAQueueType.Secure_Queue && option != PAQueueAnonymousOption.List_Public)))
                {
                    continue;
                }
                
                existingModel.AnonymousOptionList.Add(new System.Web.Mvc.SelectListItem
                {
                    Text = option.PrettyPrint(),
                    Value = ((int)option).ToString(),
                    Selected = (existingModel.OnAnonymousOption == option),
                });
            }
        }

        #region Helper Methods

        /// <summary>
        /// With currentValues true, the flag is copied from model.AdvancedFlags, which is the same
        /// object when MapToDomain calls this. With false, the flag is cleared.
        /// </summary>
        private void UpdateAdvancedFlags(PAQueueAdvancedFlags advFlags, Models.Queue model, bool currentValues)
        {
            advFlags.CustomDataRequired = (currentValues ? model.AdvancedFlags.CustomDataRequired : false);
        }

        #endregion
    }
}
