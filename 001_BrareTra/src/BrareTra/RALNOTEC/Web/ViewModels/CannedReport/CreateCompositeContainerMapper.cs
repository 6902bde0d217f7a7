/*
 * Converts a composite canned-report container form to and from its CannedReportContainer record.
 * MapToDomain turns the chosen range type and custom dates into concrete From/To dates relative to
 * the current time, then copies the title and display flags. MapToModel goes the other way and
 * renders the stored dates as date-only strings in the user's date/time preference.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.CannedReport
{
    public class CreateCompositeContainerMapper : BaseModelMapper<CreateCompositeContainerViewModel, CannedReportContainer>
    {
        /// <summary>
        /// Format preference, used only when stored dates are turned back into form strings.
        /// </summary>
        private readonly DateTimePreference _dateTimePreference;

        public CreateCompositeContainerMapper(DateTimePreference dateTimePreference)
        {
            _dateTimePreference = dateTimePreference;
        }

        public override void MapToDomain(CannedReportContainer existingDomain, CreateCompositeContainerViewModel model)
        {
            // DateRange gets DateTime.Now as its reference point, so a relative range type
            // resolves to dates fixed at save time; the domain then keeps DateRange's RangeType
            // rather than the raw model value.
            DateRange range = new DateRange(model.RangeType, model.CustomFromDate, model.CustomToDate, DateTime.Now);
            existingDomain.RangeType = range.RangeType;
            existingDomain.FromDate = range.FromDate;
            existingDomain.ToDate = range.ToDate;

            existingDomain.Title = model.Title;
            existingDomain.IsActive = model.IsActive;
            existingDomain.ShowInDashboard = model.ShowInDashboard;
            existingDomain.AddTotalRow = model.AddTotalRow;
        }

        public override void MapToModel(CreateCompositeContainerViewModel existingModel, CannedReportContainer domainModel)
        {
            // OperationMode flows only from the domain to the form; MapToDomain never writes it
            // back.
            existingModel.OperationMode = domainModel.OperationMode;
            existingModel.RangeType = domainModel.RangeType;
            existingModel.CustomFromDate = domainModel.FromDate.ToMaskedDateTimeString(_dateTimePreference, includeTime: false);
            existingModel.CustomToDate = domainModel.ToDate.ToMaskedDateTimeString(_dateTimePreference, includeTime: false);

            existingModel.Title = domainModel.Title;
            existingModel.IsActive = domainModel.IsActive;
            existingModel.ShowInDashboard = domainModel.ShowInDashboard;
            existingModel.AddTotalRow = domainModel.AddTotalRow;
        }
    }

    /// <summary>The composite container form's shared fields (ASP CreateCompositeContainer).</summary>
    public class CreateCompositeContainerFieldsMapper : EditContainerMapper<CreateCompositeContainerViewModel>
    {
    }
}
