/*
 * Copies export destination settings from a view model onto a JobMergeExporter. Common fields are
 * always written, then the destination type decides which extra fields are copied, and only the
 * email type adds any. The whole-model overrides hand straight to BaseModelMapper, so callers must
 * call the destination copy separately.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    /// <summary>
    /// Extends the generated model mapper to handle mapping of much more complex JobMergeExporter and EditExportViewModel models
    /// </summary>
    public class EditExportMapper : BaseModelMapper<EditExportViewModel, JobMergeExporter>
    {
        public void MapDestinationToDomain(JobMergeExporter existingDomain, BaseExportDestinationViewModel model)
        {
            // Base properties
            existingDomain.Name = model.ExportName;
            // The switch below branches on this same DestinationType value to choose which
            // sub-type fields to copy.
            existingDomain.ExportType = model.DestinationType;
            // Set to local machine time on every call, even when no field value changed.
            existingDomain.LastModified = DateTime.Now;
            existingDomain.Enabled = model.Enabled;

            // Specific sub-type properties
            switch (model.DestinationType)
            {
                case PAExportDestinationType.Email:
                    // An Email destination must arrive as ExportDestinationViewModelEmail; any
                    // other object throws InvalidCastException here, after the base properties
                    // above are already written.
                    ExportDestinationViewModelEmail vme = (ExportDestinationViewModelEmail)model;
                    existingDomain.SenderAddress = vme.SenderAddress;
                    existingDomain.TemplateBody = vme.TemplateBody;
                    existingDomain.ToAddress = vme.ToAddress;
                    existingDomain.ToAddressCustom1 = vme.ToAddressCustomMergeCode;
                    existingDomain.ToAddressCustom2 = vme.ToAddressCustom2MergeCode;
                    existingDomain.ToAddressCustom3 = vme.ToAddressCustom3MergeCode;
                    existingDomain.To = vme.To;
                    existingDomain.Subject = vme.Subject;
                    // Report selections pass through the report format enum before being stored in
                    // configuration form.
                    existingDomain.AttachReports = vme.AttachReports.ToReportFormatEnum().ToConfiguration();
                    break;
                // Employee, Logging and any other type keep only the base properties set above.
                case PAExportDestinationType.Employee:
                    break;
                case PAExportDestinationType.Logging:
                    break;
                default:
                    break;
            }
        }

        public List<CustomFieldViewModel> MapMergeCodesToModel(List<CustomFieldMergeCode> fieldList)
        {
            return null;
        }

        public override void MapToModel(EditExportViewModel existingModel, JobMergeExporter domainModel)
        {
            base.MapToModel(existingModel, domainModel);
        }

        public override void MapToDomain(JobMergeExporter existingDomain, EditExportViewModel model)
        {
            base.MapToDomain(existingDomain, model);
        }
    }
}
