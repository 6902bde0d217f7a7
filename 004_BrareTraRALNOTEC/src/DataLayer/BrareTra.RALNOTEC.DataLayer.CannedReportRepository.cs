/*
 * Stores and reads canned report records through a ReportingContext. Create, Update and Delete run
 * inside ExecuteInTransaction and save there, while each read opens and disposes its own context.
 * After their transaction call returns, Update and Delete pass the affected report id to
 * ReportResolver.InvalidateCachedReports; Create invalidates nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
using Telerik.Reporting;
using Telerik.Reporting.Cache;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CannedReportRepository : BaseRepository<CannedReport>, ICannedReportRepository
    {
        public void Create(CannedReport toCreate)
        {
            ExecuteInTransaction(context =>
            {
                context.CannedReports.Add(toCreate);
                context.SaveChanges();
            });
        }

        public void Delete(int toDelete)
        {
            ExecuteInTransaction(context =>
            {
                // Single throws when no row, or more than one row, has this id.
                var cannedReport = context.CannedReports.Single(cr => cr.Id == toDelete);
                context.CannedReports.Remove(cannedReport);
                context.SaveChanges();
            });

            // Reached only after ExecuteInTransaction has returned, so the cache is cleared after
            // the delete is saved.
            ReportResolver.InvalidateCachedReports(new List<int> { toDelete });
        }

        public CannedReport Get(int reportId)
        {
            using (var context = new ReportingContext())
            {
                // SingleOrDefault yields null for an unknown id and throws if the id matches
                // several rows.
                var cannedReport = context.CannedReports
                    .SingleOrDefault(cr => cr.Id == reportId);
                return cannedReport;
            }
        }

        public CannedReport Get(string name)
        {
            using (var context = new ReportingContext())
            {
                // FirstOrDefault yields null when no name matches; with repeated names it returns
                // one match, and no ordering fixes which.
                var cannedReport = context.CannedReports
                    .FirstOrDefault(cr => cr.Name == name);
                return cannedReport;
            }
        }

        public List<CannedReport> ListReportsForDocument(int documentId)
        {
            using (var context = new ReportingContext())
            {
                // The document id is matched against DocumentType. The result is sorted by Name
                // and is an empty list when nothing matches.
                var reports = context.CannedReports.Where(cr => cr.DocumentType == documentId)
                    .OrderBy(cr => cr.Name)
                    .ToList();
                return reports;
            }
        }

        public int CountReportsForDocument(int documentId)
        {
            using (var context = new ReportingContext())
            {
                var count = context.CannedReports.Count(cr => cr.DocumentType == documentId);
                return count;
            }
        }

        public void Update(CannedReport toUpdate)
        {
            ExecuteInTransaction(context =>
            {
                // Only the five fields below are copied onto the tracked row; other values on
                // toUpdate are ignored.
                var cannedReport = context.CannedReports.Single(cr => cr.Id == toUpdate.Id);
                cannedReport.DocumentType = toUpdate.DocumentType;
                cannedReport.IsTemplate = toUpdate.IsTemplate;
                cannedReport.Name = toUpdate.Name;
                cannedReport.ReportDefinition = toUpdate.ReportDefinition;
                cannedReport.Description = toUpdate.Description;
                context.SaveChanges();
            });

            ReportResolver.InvalidateCachedReports(new List<int> { toUpdate.Id });
        }
    }
}
