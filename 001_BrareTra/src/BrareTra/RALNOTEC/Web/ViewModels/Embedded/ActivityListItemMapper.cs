using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// Handles the mapping between the ActivityListItemViewModel and the domain model
    /// </summary>
    public class ActivityListItemMapper : BaseModelMapper<ActivityListItemViewModel, Activity>
    {
        #region Constructor

        public ActivityListItemMapper(IPaperSizeService paperSizeService)
            : base()
        {
            _paperSizeService = paperSizeService;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The service that is used to get a list of available paper types
        /// </summary>
        private readonly IPaperSizeService _paperSizeService;

        private List<PaperSize> _paperSizes;

        #endregion

        #region Methods

        /// <summary>
        /// Sets the values of the existing model according to the property mapping
        /// </summary>
        /// <param name="existingModel">The model that will have its properties set</param>
        /// <param name="domainModel">The model to obtain the property values from</param>
        public override void MapToModel(ActivityListItemViewModel existingModel, Activity domainModel)
        {
            existingModel.Id = domainModel.ObjectId;

            //fill in the paper types collection
            existingModel.AvailablePaperTypes.AddRange(GetPaperSizes().Select(paperSize => new PaperSizeViewModel { ObjectId = paperSize.ObjectId, Name = paperSize.Name }));

            //This is a job, so there is more here to deal with
            if (domainModel.ActivityType == ActivityTypes.Debit)
            {
                // Only debit rows (jobs) carry paper size, cost, modified cost and the held flag.
                // Other activity types leave these at their view-model defaults.
                existingModel.SelectedPaperTypeId = domainModel.PaperSizeObjectId;
                existingModel.Cost = domainModel.DebitAmount;
                existingModel.ModifiedCost = domainModel.ModifiedDebitAmount;
                existingModel.IsHeldForAccount = domainModel.IsHeldForAccount;
            }
            else
            {
                //make sure there is something to render if this being rendered as non-editable mode
                if (!existingModel.AvailablePaperTypes.Any())
                {
                    // The -1 placeholder is added only for non-debit rows and only when the
                    // country has no paper sizes, so the dropdown still has one entry to show.
                    existingModel.AvailablePaperTypes.Add(new PaperSizeViewModel { ObjectId = -1, Name = "N/A" });
                    existingModel.SelectedPaperTypeId = -1;
                }
            }
            //end if Debit

            existingModel.Description = domainModel.Description;
            // A null quantity is shown as 0. MapToDomain writes that 0 back rather than null.
            existingModel.Quantity = domainModel.Quantity.GetValueOrDefault();
            existingModel.ActivityType = domainModel.ActivityType;
            // Both offset arguments are 0, so the stored activity date is formatted as it is, in
            // the medium date-and-time format.
            existingModel.Date = domainModel.ActivityDate.ToFormattedDateAndTime(0, 0, PADateTime.PADateOutputFormatMedium);
        }

        /// <summary>
        /// Sets the value of the existing domain model according to the property mapping
        /// </summary>
        /// <param name="existingDomain">The domain model that will have its properties set</param>
        /// <param name="model">The model to obtain the property values from</param>
        public override void MapToDomain(Activity existingDomain, ActivityListItemViewModel model)
        {
            existingDomain.ObjectId = model.Id;

            //the paper sizes are loaded once and reused for every row
            if (model.SelectedPaperTypeId == 0)
            {
                var defaultPaperType = GetPaperSizes().FirstOrDefault(p => p.IsDefaultA4);
                if (defaultPaperType != null)
                {
                    existingDomain.PaperSizeObjectId = defaultPaperType.ObjectId;
                }
            }
            else
            {
                existingDomain.PaperSizeObjectId = model.SelectedPaperTypeId;
            }

            existingDomain.ActivityType = model.ActivityType;
            existingDomain.DebitAmount = model.Cost;
            existingDomain.Description = model.Description;
            existingDomain.ModifiedDebitAmount = model.ModifiedCost;
            existingDomain.Quantity = model.Quantity;
            existingDomain.IsHeldForAccount = model.IsHeldForAccount;
        }

        /// <summary>
        /// Gets the paper sizes and places them in the local temp store so that it only has to make a call to the service once
        /// </summary>
        /// <returns></returns>
        private List<PaperSize> GetPaperSizes()
        {
            // The list is fetched on the first call, using the current user's country, and kept
            // for the life of this mapper instance. Later calls reuse it, so a country change
            // after the first call is not seen.
            return _paperSizes ?? (_paperSizes = _paperSizeService.GetPaperSizesByCountryObjectId(PAApplicationContext.Current.Profile.User.CountryID).ToList());
        }

        #endregion
    }
}
