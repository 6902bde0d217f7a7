/*
 * Manages canned reports and the containers that hold them; a document is created as a
 * CannedReportContainer. Containers are listed page by page, templates are looked up by resource
 * name, and UpdateReportOrder moves a report by a ReportOrderChangeType.
 */
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public interface ICannedReportService
    {
        ValidateResult CreateDocument(CannedReportContainer toCreate);
        ValidateResult CreateReport(CannedReport toCreate);
        ValidateResult DeleteCannedReport(int toDelete);
        ValidateResult DeleteReport(int toDelete);
        CannedReportContainer GetContainer(int containerId);
        CannedReport GetReport(int id);
        ReportTemplate GetTemplate(string resourceName);
        List<ReportTemplate> GetTemplates();
        /// <summary>
        /// totalCount comes back as an out value beside the page of containers, and userId defaults
        /// to 0.
        /// </summary>
        List<CannedReportContainer> GetContainers(PagingInfo pageInfo, out int totalCount, int userId = 0);
        ValidateResult UpdateContainer(CannedReportContainer toUpdate);
        ValidateResult UpdateReport(CannedReport toUpdate);
        void UpdateReportOrder(int reportId, ReportOrderChangeType changeType);
        /// <summary>
        /// containerId defaults to 0 when it is not given.
        /// </summary>
        bool ContainerNameIsDuplicate(string containerName, int containerId = 0);
    }
}
