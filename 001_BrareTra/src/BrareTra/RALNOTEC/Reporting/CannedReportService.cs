/*
 * Stores canned-report containers and their reports. Each report is bound to an XML template from
 * the assembly resources and holds named parameter values. Every public method opens its own
 * ReportingUnitOfWork through GetUnitOfWork, checks rights with fixed instance and module ids,
 * reads or changes entities, then commits before disposing it. Report saves bring the stored
 * parameters in step with the incoming ones by name: missing names are removed, matching ones
 * updated and new ones added. Order within a container is kept in Sequence values spaced by 10,
 * which UpdateReportOrder swaps or shifts with KeySequenceAdjust.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Extensions;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;
using BrareTra.Services;
using System.Data.Entity;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Most private helpers take the caller's unit of work, so their reads and writes join that
    /// call's commit; ReportContainerContainsReport opens its own instead.
    /// </summary>
    public class CannedReportService : BaseService, ICannedReportService
    {
        #region Container Methods
        /// <summary>
        /// Saves a container from toCreate, taking only ContainerName from it. An id of zero or
        /// below creates a new container, and a positive id loads the stored one.
        /// </summary>
        public ValidateResult CreateDocument(CannedReportContainer toCreate)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

                // ValidateContainer only checks rights, so its result mainly serves to carry
                // NewEntityId back to the caller.
                var valid = ValidateContainer(toCreate, uow);

                if (valid.IsValid == false)
                {
                    return valid;
                }

                var newContainer = new CannedReportContainer();

                // A new container gets an empty CannedReports list, so it is saved with no
                // reports.
                if (toCreate.CannedReportContainerId <= 0)
                {
                    //new container
                    newContainer.CannedReports = new List<CannedReport>();
                    uow.ReportingRepository.Add(newContainer);
                }
                else
                {
                    // Single throws when no container has the positive id, and also when more than
                    // one does.
                    newContainer = uow.ReportingRepository.List<CannedReportContainer>(r =>
                        r.CannedReportContainerId == toCreate.CannedReportContainerId).Single();
                }

                newContainer.ContainerName = toCreate.ContainerName;

                uow.Commit();

                // Read after Commit, when the store has filled in the key of a newly added
                // container; for an existing one it is the id passed in.
                valid.NewEntityId = newContainer.CannedReportContainerId;
                return valid;
            }
        }

        /// <summary>
        /// Lowers both sides, so the comparison ignores case, and leaves out the container with
        /// containerId. Example: container 5 named "Sales" checked as ("sales", 5) gives false
        /// because its own row is excluded; checked for any other id, it gives true.
        /// </summary>
        public bool ContainerNameIsDuplicate(string containerName, int containerId = 0)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ReadDocument);

                return uow.ReportingRepository.List<CannedReportContainer>(d =>
                              d.ContainerName.ToLower() == containerName.ToLower()
                              && d.CannedReportContainerId != containerId,
                              Enumerable.Empty<string>(),
                              Enumerable.Empty<string>(),
                              Enumerable.Empty<CannedReportContainer>())
                              .Any();
            }
        }

        /// <summary>
        /// Removes the container whose id is toDelete. An unknown id commits nothing and returns an
        /// invalid result with an ObjectDoesNotExist error on the report-container property.
        /// </summary>
        public ValidateResult DeleteCannedReport(int toDelete)
        {
            ValidateResult result = new ValidateResult(true);
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ModifyDocument);

                // SingleOrDefault gives null for an unknown id and throws if the id matches more
                // than one row.
                var toRemove = uow.ReportingRepository.List<CannedReportContainer>(n => n.CannedReportContainerId == toDelete).SingleOrDefault();

                if (toRemove != null)
                {
                    uow.ReportingRepository.Remove(toRemove);
                    uow.Commit();
                }
                else
                {
                    result.IsValid = false;
                    result.Errors.Add(new ValidationError
                    {
                        Error = ValidationErrorType.ObjectDoesNotExist,
                        Description = Constants.Language.ObjectDoesNotExist,
                        PropertyName = Constants.Language.ReportContainer
                    });
                }

                return result;
            }
        }

        /// <summary>
        /// Lazy loading is turned off and CannedReports is named in the query, so the container
        /// comes back with its reports loaded; an unknown id gives null.
        /// </summary>
        public CannedReportContainer GetContainer(int containerId)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ReadDocument);
                uow.UsingLazyLoading = false;

                return uow.ReportingRepository.List<CannedReportContainer>(n => n.CannedReportContainerId == containerId, Enumerable.Empty<string>(), new[] { "CannedReports" }, Enumerable.Empty<CannedReportContainer>()).SingleOrDefault();
            }

        }

        /// <summary>
        /// Only a unit of work whose AccessChecker is in GodMode returns containers, paged by
        /// pageInfo, with totalCount set by the repository. Any other caller gets an empty list and
        /// totalCount 0.
        /// </summary>
        public List<CannedReportContainer> GetContainers(PagingInfo pageInfo, out int totalCount, int userId = 0)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ReadDocument);
                if (uow.AccessChecker.GodMode)
                {
                    return uow.ReportingRepository.List<CannedReportContainer>(pageInfo, out totalCount);
                }
                else
                {
                    totalCount = 0;
                    return new List<CannedReportContainer>();
                }
            }
        }

        /// <summary>
        /// Unlike CreateDocument, this needs an existing id.
        /// </summary>
        public ValidateResult UpdateContainer(CannedReportContainer toUpdate)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

                var valid = ValidateContainer(toUpdate, uow);

                if (valid.IsValid == false)
                {
                    return valid;
                }

                // Single throws when no container matches. SetValues then copies toUpdate's scalar
                // properties by name onto this tracked row, leaving the CannedReports collection
                // loaded here unchanged.
                var repositoryToUpdate = uow.ReportingRepository.List<CannedReportContainer>(p =>
                        p.CannedReportContainerId == toUpdate.CannedReportContainerId)
                        .Include(p => p.CannedReports)
                        .Single();

                // every field of the container forms (EditContainerMapper), the name among them
                uow.DataContext.Entry(repositoryToUpdate).CurrentValues.SetValues(toUpdate);

                uow.Commit();
                return valid;
            }
        }

        #endregion

        #region Report Methods
        /// <summary>
        /// Handles both a new report (id zero or below) and an existing one (positive id). For a
        /// new one, template parameters the caller left out are first appended to
        /// toCreate.Parameters with their defaults, and then the shared by-name sync runs.
        /// </summary>
        public ValidateResult CreateReport(CannedReport toCreate)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

                // Wraps ValidateReport's answer. For a new report, ValidateReport has already
                // rejected an unknown template name, so GetTemplate below does not return null.
                var valid = new ValidateResult(ValidateReport(toCreate, uow));

                if (valid.IsValid == false)
                {
                    return valid;
                }

                var newCannedReport = new CannedReport();

                if (toCreate.CannedReportId <= 0)
                {
                    //new report
                    uow.ReportingRepository.Add(newCannedReport);

                    var template = GetTemplate(toCreate.XmlTemplateName);


                    // Template parameters whose names the caller did not send. Example: a template
                    // with A and B, and a caller sending A=5, gives B appended with B's default,
                    // so the report stores A=5 and B's default.
                    var templateparams = template.Parameters.Where(templateParam => !toCreate.Parameters.Any(param => param.Name == templateParam.Name)).ToList();

                    templateparams.ForEach(templateParam =>
                        toCreate.Parameters.Add(new ReportParameter
                                                    {
                                                        Name = templateParam.Name,
                                                        Value = templateParam.DefaultValue
                                                    }));
                }
                else
                {
                    newCannedReport = uow.ReportingRepository.List<CannedReport>(r =>
                        r.CannedReportId == toCreate.CannedReportId, Enumerable.Empty<string>(), new string[] { "Parameters" }, Enumerable.Empty<CannedReport>()).Single();
                }

                // The order of steps matters here. Removal runs first, so the Single below only
                // sees names still wanted. The update list is built before anything is added, so
                // new parameters are never matched against themselves.
                newCannedReport.Parameters.RemoveAll(param => !toCreate.Parameters.Any(newParam => newParam.Name == param.Name));

                var parameters = toCreate.Parameters.Where(param => newCannedReport.Parameters.Any(newParam => newParam.Name == param.Name)).ToList();

                parameters.ForEach(param =>
                    {
                        // Single throws if two stored parameters share a name, so names are
                        // expected to be unique within a report.
                        var repositoryParam = newCannedReport.Parameters.Single(newParam => newParam.Name == param.Name);
                        repositoryParam.Value = param.Value;
                    });

                // Names sent but not stored; each becomes a new row pointing back at this report.
                var newParams = toCreate.Parameters.Where(param => !newCannedReport.Parameters.Any(newParam => newParam.Name == param.Name)).ToList();

                newParams.ForEach(param =>
                    newCannedReport.Parameters.Add(new ReportParameter
                        {
                            Name = param.Name,
                            Value = param.Value,
                            CannedReport = newCannedReport
                        }));


                // The container by its id: a container read through another unit of work would be
                // added to this one as a new row.
                newCannedReport.CannedReportContainerId = toCreate.CannedReportContainerId;
                newCannedReport.ReportName = toCreate.ReportName;
                // Recomputed on every save, for existing reports too, as max + 10 over the target
                // container, or 10 for an empty one. An existing report already in that container
                // counts itself in the max, so it ends up last.
                newCannedReport.Sequence = GetNextReportSequenceNumber(toCreate.CannedReportContainerId, uow);
                newCannedReport.XmlTemplateName = toCreate.XmlTemplateName;

                uow.Commit();

                valid.NewEntityId = newCannedReport.CannedReportId;
                return valid;
            }
        }

        /// <summary>
        /// True when any stored report has report's id. The container is not looked at, and the
        /// check runs in a unit of work of its own rather than the caller's.
        /// </summary>
        private bool ReportContainerContainsReport(CannedReport report)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ReadDocument);

                return uow.ReportingRepository.List<CannedReport>(r => r.CannedReportId == report.CannedReportId,
                    Enumerable.Empty<string>(), Enumerable.Empty<string>(), Enumerable.Empty<CannedReport>()).Any();
            }
        }

        /// <summary>
        /// Same shape as DeleteCannedReport but for one report, with the error naming the report
        /// property.
        /// </summary>
        public ValidateResult DeleteReport(int toDelete)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ModifyDocument);

                var result = new ValidateResult(true);
                var toRemove = uow.ReportingRepository.List<CannedReport>(n => n.CannedReportId == toDelete).SingleOrDefault();

                if (toRemove != null)
                {
                    uow.ReportingRepository.Remove(toRemove);
                    uow.Commit();
                }
                else
                {
                    result.IsValid = false;
                    result.Errors.Add(new ValidationError
                    {
                        Error = ValidationErrorType.ObjectDoesNotExist,
                        Description = Constants.Language.ObjectDoesNotExist,
                        PropertyName = Constants.Language.Report
                    });
                }


                return result;
            }
        }

        /// <summary>
        /// Lazy loading is switched off, so the returned report does not try to load related data
        /// through the disposed unit of work; an unknown id gives null.
        /// </summary>
        public CannedReport GetReport(int id)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.ReadDocument);

                uow.UsingLazyLoading = false;

                return uow.ReportingRepository.List<CannedReport>(n => n.CannedReportId == id).SingleOrDefault();
            }
        }

        /// <summary>
        /// Looks up a resource by name without any rights check; an unknown name gives null.
        /// Byte-array resources are read as UTF-8, XmlDocument resources as their InnerXml, and
        /// anything else through ToString.
        /// </summary>
        public ReportTemplate GetTemplate(string resourceName)
        {
            var resource = Properties.Resources.ResourceManager.GetObject(resourceName);
            string resourceString = null;

            if (resource == null)
            {
                return null;
            }

            if (resource is byte[])
            {
                resourceString = System.Text.Encoding.UTF8.GetString((byte[])resource);
            }
            else if (resource is System.Xml.XmlDocument)
            {
                resourceString = ((System.Xml.XmlDocument)resource).InnerXml;
            }
            else
            {
                resourceString = resource.ToString();
            }

            // Whitespace is stripped with a pattern and a replacement that are both held in
            // resources. XDocument.Parse then throws on text that is not well-formed XML.
            var newTemplate = new ReportTemplate
            {
                Document = XDocument.Parse(Regex.Replace(resourceString, Properties.Resources.RegexStripSpaces, Properties.Resources.RegexStripSpacesReplacer)),
                TemplateName = resourceName
            };
            // Each element whose local name matches the parameter element name adds one parameter,
            // read from its parent's name and default-value attributes. A parent missing either
            // attribute throws on .Value, and two matching elements under one parent give two
            // entries.
            foreach (var paraElement in newTemplate.Document.ToReportXE().Descendants().Where(d => d.Name.LocalName == Constants.ReportElements.ParameterNameString))
            {
                newTemplate.Parameters.Add(new ReportParameter
                {
                    Name = paraElement.Parent.Attribute(Constants.ReportAttributes.ParameterNameString).Value,
                    DefaultValue = paraElement.Parent.Attribute(Constants.ReportAttributes.DefaultValueString).Value
                });
            }

            return newTemplate;
        }
        /// <summary>
        /// Builds one template per entry of the zip held in the Templates resource. Like
        /// GetTemplate it does no rights check, but it skips the whitespace stripping.
        /// </summary>
        public List<ReportTemplate> GetTemplates()
        {
            var docs = new List<ReportTemplate>();
            using (Stream input = new MemoryStream(Properties.Resources.Templates))
            {

                using (var zs = new System.IO.Compression.ZipArchive(input, System.IO.Compression.ZipArchiveMode.Read))
                {
                    foreach (var archiveEntry in zs.Entries)
                    {
                        using (var ms = new MemoryStream())
                        {
                            // The entry is copied out, and the document is then loaded from a new
                            // MemoryStream over the copied bytes.
                            var e = archiveEntry.Open();
                            e.CopyTo(ms);
                            var array = ms.ToArray();
                            // The name is the text after the last "Templates/" in the entry path,
                            // or the whole path when that text is absent. Example:
                            // "Templates/Sales.xml" splits into "" and "Sales.xml", giving
                            // "Sales.xml".
                            var newDoc = new ReportTemplate
                            {
                                TemplateName = archiveEntry.FullName.Split(new[] { "Templates/" }, System.StringSplitOptions.None).Last(),
                                Document = XDocument.Load(new MemoryStream(array))
                            };
                            // Parameters are collected the same way as in GetTemplate.
                            foreach (var paraElement in newDoc.Document.ToReportXE().Descendants().Where(d => d.Name.LocalName == Constants.ReportElements.ParameterNameString))
                            {
                                newDoc.Parameters.Add(new ReportParameter
                                {
                                    Name = paraElement.Parent.Attribute(Constants.ReportAttributes.ParameterNameString).Value,
                                    DefaultValue = paraElement.Parent.Attribute(Constants.ReportAttributes.DefaultValueString).Value
                                });
                            }

                            docs.Add(newDoc);
                        }
                    }
                }
            }
            return docs;
        }

        /// <summary>
        /// Runs the same parameter sync as CreateReport but adds no template defaults, and expects
        /// an existing report, which Single below requires. Sequence is taken from the caller as
        /// given, not recomputed.
        /// </summary>
        public ValidateResult UpdateReport(CannedReport toUpdate)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

                var valid = new ValidateResult(ValidateReport(toUpdate, uow));

                if (valid.IsValid == false)
                {
                    return valid;
                }

                var repositoryReport = uow.ReportingRepository.List<CannedReport>(p =>
                    p.CannedReportId == toUpdate.CannedReportId, Enumerable.Empty<string>(), new[] { "Parameters" }, Enumerable.Empty<CannedReport>()).Single();

                repositoryReport.Parameters.RemoveAll(param => !toUpdate.Parameters.Any(newParam => newParam.Name == param.Name));

                var parameters = toUpdate.Parameters.Where(param => repositoryReport.Parameters.Any(newParam => newParam.Name == param.Name)).ToList();

                parameters.ForEach(param =>
                {
                    var repositoryParam = repositoryReport.Parameters.Single(newParam => newParam.Name == param.Name);
                    repositoryParam.Value = param.Value;
                });

                var newParams = toUpdate.Parameters.Where(param => !repositoryReport.Parameters.Any(newParam => newParam.Name == param.Name)).ToList();

                newParams.ForEach(param =>
                    repositoryReport.Parameters.Add(new ReportParameter
                    {
                        Name = param.Name,
                        Value = param.Value,
                        CannedReport = repositoryReport
                    }));

                // The container by its id (see CreateReport).
                repositoryReport.CannedReportContainerId = toUpdate.CannedReportContainerId;
                repositoryReport.ReportName = toUpdate.ReportName;
                repositoryReport.Sequence = toUpdate.Sequence;
                repositoryReport.XmlTemplateName = toUpdate.XmlTemplateName;

                uow.Commit();
                return valid;
            }
        }

        /// <summary>
        /// Moves one report within its container by rewriting Sequence values. MoveUp and MoveDown
        /// swap it with the nearest neighbour, while MoveFirst and MoveLast place it past the
        /// extreme and renumber through KeySequenceAdjust, which commits once on its own.
        /// </summary>
        public void UpdateReportOrder(int reportId, ReportSortingChangeType changeType)
        {
            using (var uow = GetUnitOfWork())
            {
                uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

                const int increment = 10;

                var report = uow.ReportingRepository.List<CannedReport>(r =>
                    r.CannedReportId == reportId,
                    Enumerable.Empty<string>(),
                    Enumerable.Empty<string>(),
                    r => r.CannedReportContainer).Single();

                // The other reports of the same container. Min and Max below need at least one,
                // and throw on an empty set.
                var sameContainerReports = uow.ReportingRepository.List<CannedReport>(r =>
                        r.CannedReportContainerId == report.CannedReportContainerId && r.CannedReportId != reportId, Enumerable.Empty<string>(),
                    Enumerable.Empty<string>(), r => r.CannedReportContainer);


                switch (changeType)
                {
                    case ReportSortingChangeType.MoveFirst:
                        // Example: others at 20 and 30 give min 20, so this report is set to 10,
                        // and KeySequenceAdjust runs from 20 by 20 - 10 + 10 = 20.
                        var min = sameContainerReports.Min(r => r.Sequence);

                        // The moved report goes one step below the lowest; the renumbering that
                        // follows shifts the container's reports stored from the lowest on, this
                        // one too unless it was first already, by the same amount.
                        report.Sequence = min - increment;

                        var currentMin = report.Sequence;
                        // min - increment never exceeds min, so this block always runs.
                        if (currentMin <= min)
                        {
                            KeySequenceAdjust(uow, report.CannedReportContainerId, min, min - currentMin + increment);
                        }
                        break;
                    case ReportSortingChangeType.MoveDown:
                        // The nearest report with a strictly higher sequence; when there is none,
                        // the report itself stands in and nothing changes. Example: this report at
                        // 20 with others at 10, 30 and 40 picks 30, and the two swap to 30 and 20.
                        // A tie at 20 is never picked.
                        var next = sameContainerReports.Where(r => r.Sequence > report.Sequence).OrderBy(r => r.Sequence)
                            .FirstOrDefault() ??
                        report;

                        if (report.Sequence < next.Sequence)
                        {
                            var nextSequence = next.Sequence;
                            next.Sequence = report.Sequence;
                            report.Sequence = nextSequence;
                        }
                        break;
                    case ReportSortingChangeType.MoveLast:
                        var max = sameContainerReports.Max(r => r.Sequence);

                        // After this assignment the value is always above max, so the following
                        // block always runs and shifts the container's reports stored from the new
                        // value on (only this one, when it was last already) by 20. Example: max
                        // 50 gives 60, then KeySequenceAdjust adds 60 - 50 + 10 = 20.
                        report.Sequence = max + increment;

                        if (report.Sequence > max)
                        {
                            KeySequenceAdjust(uow, report.CannedReportContainerId, report.Sequence, report.Sequence - max + increment);
                        }
                        break;
                    case ReportSortingChangeType.MoveUp:
                        // Mirror of MoveDown: the nearest strictly lower sequence is swapped in,
                        // so the first report finds none and stays.
                        var previous = sameContainerReports.Where(r => r.Sequence < report.Sequence)
                            .OrderByDescending(r => r.Sequence)
                            .FirstOrDefault() ??
                        report;

                        if (report.Sequence > previous.Sequence)
                        {
                            var previousSequence = previous.Sequence;
                            previous.Sequence = report.Sequence;
                            report.Sequence = previousSequence;
                        }
                        break;
                }
                // Writes the swaps of MoveUp and MoveDown; MoveFirst and MoveLast have also
                // committed once inside KeySequenceAdjust.
                uow.Commit();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Repeats the WriteDocument check its callers already made and looks at no field of
        /// container, so it returns a valid result whenever that check lets the call through.
        /// </summary>
        private ValidateResult ValidateContainer(CannedReportContainer container, ReportingUnitOfWork uow)
        {
            //check if user has access
            uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

            return new ValidateResult(true);
        }


        /// <summary>
        /// For a new report (id zero or below), the template must exist and every parameter name
        /// sent must occur in it; an empty parameter list passes, and the template is reloaded for
        /// each parameter. For a positive id, only the row's existence is checked.
        /// </summary>
        private bool ValidateReport(CannedReport toCreate, ReportingUnitOfWork uow)
        {
            uow.CheckUserAccess(AppInstanceId, AppModuleId, Constants.RightsConstants.WriteDocument);

            if (toCreate.CannedReportId <= 0)
            {
                if (GetTemplate(toCreate.XmlTemplateName) == null)
                {
                    return false;
                }

                //if adding a new document, every param must exist in the template
                return toCreate.Parameters.All(param =>
                                               GetTemplate(toCreate.XmlTemplateName).Parameters.Any(templatePara => templatePara.Name == param.Name));
            }

            //check if report exists
            return ReportExists(toCreate, uow);
        }

        /// <summary>
        /// Uses the caller's unit of work and does no rights check of its own.
        /// </summary>
        private bool ReportExists(CannedReport report, ReportingUnitOfWork uow)
        {
            return uow.ReportingRepository.List<CannedReport>(r => r.CannedReportId == report.CannedReportId).Any();
        }

        #endregion

        #region Implementation of ICannedReportService


        /// <summary>
        /// This function is used to increment the sequence of all the canned reports of the same container to make all report sequences unique when we decrement one 
        /// in order to change the order of canned reports in the container
        /// </summary>
        /// <param name="uow">Reference to Unit Of Work</param>
        /// <param name="containerId">The Container of the moved report</param>
        /// <param name="minSequence">Min Report Order in the same Container</param>
        /// <param name="increment">Amount to increment by</param>
        private void KeySequenceAdjust(ReportingUnitOfWork uow, int containerId, int minSequence, int increment)
        {
            // Matches the stored values, so the moved report counts with the sequence it had.
            var sameContainerReports = uow.ReportingRepository.List<CannedReport>(r =>
                        r.CannedReportContainerId == containerId && r.Sequence >= minSequence, Enumerable.Empty<string>(),
                    Enumerable.Empty<string>(), r => r.CannedReportContainer);

            // Every matched report moves by the same amount, so the gaps and order among them stay
            // as they were.
            foreach (var r in sameContainerReports)
            {
                r.Sequence = r.Sequence + increment;
            }

            uow.Commit();
        }

        #endregion

        #region Sequence Methods
        /// <summary>
        /// Get's a new sequence number for a report, based on it's parent container.
        /// </summary>
        int GetNextReportSequenceNumber(int containerId, ReportingUnitOfWork uow)
        {
            const int increment = 10;

            var sameContainerReports = uow.ReportingRepository.List<CannedReport>(r =>
                        r.CannedReportContainerId == containerId, Enumerable.Empty<string>(),
                    Enumerable.Empty<string>(), r => r.CannedReportContainer);

            //Avoid the exception while saving the canned report on different containers!
            if (sameContainerReports.Any().Equals(false))
                return increment;

            // Example: stored sequences 10, 20 and 40 give 50; an empty container returned 10
            // above.
            var max = sameContainerReports.Max(r => r.Sequence);

            return max + increment;
        }
        #endregion

        #region Construction and Unit Of Work
        /// <summary>
        /// The service on the BrareTra database; the acting user's policies decide each call.
        /// </summary>
        public CannedReportService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        /// <summary>
        /// Passes both factories to BaseService; GetUnitOfWork builds each unit of work from the
        /// unit-of-work factory.
        /// </summary>
        public CannedReportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        /// <summary>
        /// Set only where a call has no user (the task runner's report build): the service then
        /// passes its rights checks.
        /// </summary>
        internal bool GodMode { get; set; }

        /// <summary>
        /// The server is one application instance with one reports module; the rights are the
        /// user's policies, not scoped further by these.
        /// </summary>
        private int AppInstanceId
        {
            get { return 1; }
        }

        private int AppModuleId
        {
            get { return 1; }
        }

        /// <summary>
        /// The screen's order actions as this service's moves (First: MoveFirst, ...); NoChange
        /// moves nothing.
        /// </summary>
        void ICannedReportService.UpdateReportOrder(int reportId, ReportOrderChangeType changeType)
        {
            // Enum.Parse throws ArgumentException when a change type other than NoChange has no
            // member of the same name prefixed with "Move" in ReportSortingChangeType.
            if (changeType != ReportOrderChangeType.NoChange)
                UpdateReportOrder(reportId, (ReportSortingChangeType)System.Enum.Parse(typeof(ReportSortingChangeType), "Move" + changeType));
        }

        /// <summary>
        /// The factory's result must be a BrareTraUnitOfWork, or the cast throws
        /// InvalidCastException. GodMode is read on each call, so setting it affects only units of
        /// work created later.
        /// </summary>
        private ReportingUnitOfWork GetUnitOfWork()
        {
            return new ReportingUnitOfWork((BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork(), GodMode);
        }
        #endregion
    }
}
