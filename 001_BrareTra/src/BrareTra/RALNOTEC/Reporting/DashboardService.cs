/*
 * Stores and reads per-user dashboard widgets in a Dashboard table with Dapper queries, and reads
 * report template markup from the ReportResources resource set for the current culture. Each
 * database method opens its own unit of work in a using block and wraps any failure in a
 * DashboardException, so callers catch one exception type. SetDefaultDashboard replaces a user's
 * widgets at ordinals 0 to 3 with four graph widgets. Each widget's Settings JSON comes from
 * DefaultRangeString, with one date range type per widget.
 */
using AutoMapper;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Identity;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Dapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Resources;
using System.Text;
using NLog;

namespace BrareTra.RALNOTEC.Reporting
{
    public class DashboardService : BaseService, IDashboardService
    {
        #region Constructors
        public DashboardService() : base()
        { }
        public DashboardService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        { }
        #endregion

        #region Implementation
        /// <summary>
        /// Builds one ReportTemplate per resource entry, using the entry Key as Schema and its
        /// Value as Markup. Because tryParents is true, a parent culture's set is used when the
        /// current culture has none. Casting a non-string resource value throws, and errors here
        /// are not wrapped in DashboardException as they are in the other methods.
        /// </summary>
        public List<ReportTemplate> GetTemplates()
        {
            List<ReportTemplate> ret = new List<ReportTemplate>();
            ResourceSet templates = ReportResources.ResourceManager.GetResourceSet(
                System.Globalization.CultureInfo.CurrentCulture,
                createIfNotExists: true,
                tryParents: true);

            foreach (DictionaryEntry template in templates)
            {
                ret.Add(new ReportTemplate()
                {
                    Schema = (string)template.Key,
                    Markup = (string)template.Value
                });
            }
            return ret;
        }

        /// <summary>
        /// Schema repeats the requested name. ResourceSet.GetString returns null for an unknown
        /// name, so Markup can come back null without any exception.
        /// </summary>
        public ReportTemplate GetTemplate(string resourceName)
        {
            try
            {
                System.Resources.ResourceSet resources = ReportResources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentCulture, true, true);

                return new ReportTemplate()
                {
                    Schema = resourceName,
                    Markup = resources.GetString(resourceName)
                };
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public List<DashboardComponent> GetDashboard(int userId)
        {
            try
            {
                var templates = new List<DashboardComponent>();

                using (var uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    // Settings and UserId are not selected, so those properties keep their
                    // defaults on every returned item. A user with no rows gets an empty list.
                    string sql = @"SELECT Id, TemplateSchema, Title, Ordinal FROM Dashboard WHERE UserId = @UserId";

                    templates = uow.Connection.Query<DashboardComponent>(sql, new { UserId = userId }).AsList();
                }

                return templates;
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public DashboardComponent GetComponent(int id)
        {
            DashboardComponent component = new DashboardComponent();

            try
            {
                using (var uow = this.UnitOfWorkFactory.GetUnitOfWork())
                {
                    string sql = @"SELECT Id, UserId, TemplateSchema, Title, Settings, Ordinal FROM Dashboard WHERE Id = @Id";

                    // QuerySingle throws when no row or more than one row has this id, and the
                    // caller sees that as a DashboardException. The component created before the
                    // try is never returned with its initial values.
                    component = uow.Connection.QuerySingle<DashboardComponent>(sql, new { Id = id });
                }

                return component;
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public ValidateResult AddComponent(DashboardComponent toCreate)
        {
            // Created and Updated both get this one instant, so a new row starts with equal
            // stamps.
            var now = System.DateTime.UtcNow;

            ValidateResult result;

            try
            {
                using (var uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    // OUTPUT INSERTED.Id makes the insert return the new identity value, which
                    // ExecuteScalar reads. The (int) cast requires that column to come back as an
                    // int. Id, Created and Updated on toCreate are not used.
                    var sql = @"INSERT INTO Dashboard (UserId, TemplateSchema, Title, Settings, Ordinal, Created, Updated)
                        OUTPUT INSERTED.Id
                        VALUES (@UserId, @TemplateSchema, @Title, @Settings, @Ordinal, @Created, @Updated)";

                    result = new ValidateResult()
                    {
                        SavedId = (int)uow.Connection.ExecuteScalar(sql, new
                        {
                            UserId = toCreate.UserId,
                            TemplateSchema = toCreate.TemplateSchema,
                            Title = toCreate.Title,
                            Settings = toCreate.Settings,
                            Ordinal = toCreate.Ordinal,
                            Created = now,
                            Updated = now
                        })
                    };
                }

                return result;
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public ValidateResult UpdateComponent(DashboardComponent toUpdate)
        {
            // Update the time stamp.
            var now = System.DateTime.UtcNow;
            var result = new ValidateResult();

            try
            {
                using (var uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    string sql = @"UPDATE Dashboard SET Title = @Title, Settings = @Settings, Updated = @Updated
                                        WHERE Id = @Id AND UserId = @UserId";

                    // SavedId here holds the affected row count, not a key: 0 means no row matched both
                    // the id and the owning user, so another user's widget is never updated.
                    result.SavedId = uow.Connection.Execute(sql, new
                    {
                        Title = toUpdate.Title,
                        Settings = toUpdate.Settings,
                        Updated = now,

                        UserId = toUpdate.UserId,
                        Id = toUpdate.Id
                    });
                }

                return result;
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public void RemoveComponent(int toDelete)
        {
            try
            {
                using (var uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    // Deletes by id alone, with no owner condition. An id that matches no row
                    // deletes nothing and does not raise an error.
                    string sql = @"DELETE FROM Dashboard WHERE Id = @Id";

                    uow.Connection.Execute(sql, new { Id = toDelete });
                }
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        public void SetDefaultDashboard(int userId)
        {
            // All four default rows share this one timestamp for both Created and Updated.
            var now = System.DateTime.UtcNow;
            try
            {
                using (var uow = UnitOfWorkFactory.GetUnitOfWork())
                {
                    // Each call builds a separate Settings JSON whose RangeType is the enum
                    // member's name, for example "Yesterday".
                    var item1 = DefaultRangeString(PADateRangeType.Yesterday.ToString());

                    var item2 = DefaultRangeString(PADateRangeType.LastWeek.ToString());

                    var item3 = DefaultRangeString(PADateRangeType.LastMonth.ToString());

                    // Only the ThisMonth widget then has its empty chartSchema and zero
                    // daysPerReference changed to "bar" and 7. The Replace pattern must match
                    // DefaultRangeString's text exactly, including the space after the comma,
                    // otherwise the call changes nothing.
                    var item4 = DefaultRangeString(PADateRangeType.ThisMonth.ToString());

                    //bar chart
                    item4 = item4.Replace(@"""chartSchema"":"""", ""daysPerReference"":0,", @"""chartSchema"":""bar"", ""daysPerReference"":7,");

                    // The delete and the four inserts are sent as one batch in a single Execute
                    // call. Removing ordinals 0 to 3 first keeps a rerun from duplicating the
                    // defaults, while the user's rows at other ordinals stay. Ordinals go in as
                    // string literals and the titles are fixed text.
                    string sql = @"DELETE Dashboard WHERE (UserId = @UserId AND ordinal IN (0,1,2,3));
                                       INSERT INTO Dashboard (UserId, TemplateSchema, ordinal, settings, title, created, updated)
                                                        VALUES (@UserId, @Schema, '0', @item1, 'This Letter', @Now, @Now);

                                        INSERT INTO Dashboard (UserId, TemplateSchema, ordinal, settings, title, created, updated)
                                                        VALUES (@UserId,  @Schema, '1', @item2, 'Last Week', @Now, @Now);
                                         
                                        INSERT INTO Dashboard (UserId, TemplateSchema, ordinal,settings, title, created, updated)
                                                        VALUES (@UserId,  @Schema, '2', @item3, 'Last Month', @Now, @Now);

                                        INSERT INTO Dashboard (UserId, TemplateSchema, ordinal, settings, title, created, updated)
                                                        VALUES (@UserId, @Schema, '3', @item4, 'Month to Date', @Now, @Now)";

                    // Every row gets ReportResources.graphTemplateResourceName as its
                    // TemplateSchema, and each settings string binds to its own @itemN parameter.
                    uow.Connection.Execute(sql, new { UserId = userId, 
                                                      Schema = ReportResources.graphTemplateResourceName, 
                                                      item1 = item1, 
                                                      item2 = item2,
                                                      item3 = item3,
                                                      item4 = item4,
                                                      Now = now });
                }
            }
            catch (System.Exception exc)
            {
                throw new DashboardException(exc);
            }
        }

        /// <summary>
        /// Builds the widget Settings JSON by string concatenation, without a serializer. The
        /// result has the shape {"Parameters":[{DateRange
        /// parameter}],"Report":{"ReportDefinitionId":23,"ReportDefinitionKey":{"Id":23}},"controllerSchema":"",...}.
        /// No value is escaped, so rangeType must not contain a quote.
        /// </summary>
        private string DefaultRangeString(string rangeType)
        {
            // The "o" format gives an ISO 8601 round-trip string. It is used for both
            // CustomRangeStart and CustomRangeEnd, so the two custom bounds are equal.
            string now = System.DateTime.UtcNow.ToString("o");

            string parameterXML = @"{" +
                                    @"""controllerSchema"":"""",""chartSchema"":"""", ""daysPerReference"":0, " +
                                    @"""validate"":{""State"":"""",""ValidationMessages"":[]}}";


            string dataSourceParameter = @"{" +
                                         @"""Name"":""DateRange"",""Type"":""DateRange"",""IsVisible"":false,""Title"":""DateRange"",""AreAutoDefaultsChosen"":false,""Value"":{},""Default"":{},""ValidValues"":null," +
                                                         @"""CascadingParameters"":null,""AvailableValues"":[],""AutoDefaults"":[],""ParameterSets"":null," +
                                                         @"""CustomRangeStart"":""" + now + @""",""CustomRangeEnd"":""" + now + @""",""RangeType"":""this_week"",""LinkedKeys"":""PrintStartDate=StartRange,PrintEndDate=EndRange,CopyStartDate=StartRange,CopyEndDate=EndRange,ScanStartDate=StartRange,ScanEndDate=EndRange""}";

            // Build Parameters array
            string parameterString = @"{""Parameters"":[";
            // Swaps the "this_week" placeholder for the requested range name. Replace changes
            // every occurrence, and in this template only the RangeType value contains that text.
            string parameter = dataSourceParameter.Replace("this_week", rangeType);

            // Closes the Parameters array and adds a trailing comma, so the Report object can
            // follow directly.
            parameterString = parameterString + parameter + @"],";

            //Put the parameters and the report reference ahead of the chart settings
            parameterXML = parameterString + @"""Report"":{" +
                                            @"""ReportDefinitionId"":23," +
                                            @"""ReportDefinitionKey"":{""Id"":23}}," +
                                            parameterXML.Substring(1);

            return parameterXML;
        }
        #endregion
    }
}
