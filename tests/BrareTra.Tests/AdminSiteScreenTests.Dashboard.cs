/*
 * Checks the dashboard for the signed-in user. Dashboard rows are inserted straight into the
 * Dashboard table, then listed, retitled, refreshed and added through DashboardController.
 * DataLayerFactory.UserService is pointed at the test kernel first, so the dashboard code resolves
 * users through the same setup.
 */
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Dashboard;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The dashboard (DashboardController on Reporting.DashboardService and the Dashboard table).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void DashboardShowsTheSignedInUsersComponentsRetitlesOneAndAddingStopsAtItsTSql()
        {
            // This assigns a static factory, which stays set for later code in the process.
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            _database.Execute(@"INSERT INTO User (UserId, UserName, NetworkName, DateModified) VALUES (5, 'admin', 'admin', '2026-01-01'), (6, 'bob', 'bob', '2026-01-01');
                INSERT INTO Dashboard (UserId, TemplateSchema, Title, Settings, Ordinal) VALUES (5, 'graphTemplate', 'This Week', '{}', 1), (6, 'graphTemplate', 'Bob''s', '{}', 1);");

            // Bob's row is excluded, so Single shows that the listing is limited to the admin
            // user's component.
            var shown = (IndexViewModel)((ViewResult)Controller<DashboardController>().Index()).Model;
            var component = shown.Components.Single();
            Assert.Equal("This Week", component.Title);

            var edit = new AddEditViewModel { DashboardComponentId = component.DashboardComponentId, Title = "Last Week", SelectedTemplateResourceName = "graphTemplate", Position = 1 };
            // A successful edit answers with an EmptyResult.
            Assert.IsType<EmptyResult>(Controller<DashboardController>().EditComponent(edit));
            // The refresh reads the component back with its new title.
            var refreshed = (DashboardComponentViewModel)((PartialViewResult)Controller<DashboardController>().RefreshComponent(component.DashboardComponentId)).Model;
            Assert.Equal("Last Week", refreshed.Title);
            // the graph template names no query: no rows
            Assert.Equal(0, refreshed.DataTable.Rows.Count);

            // INSERT … OUTPUT INSERTED.Id is T-SQL
            Assert.Throws<DashboardException>(() => Controller<DashboardController>().AddComponent(edit));
        }

        /// <summary>
        /// When the new title is already used by another of the same user's components, the edit
        /// answers with content and the stored title is kept.
        /// </summary>
        [Fact]
        public void DashboardComponentKeepsItsTitleWhenRetitledAsAnotherOfTheUsersComponents()
        {
            DataLayerFactory.UserService = () => _kernel.Get<IUserService>();
            _database.Execute(@"INSERT INTO User (UserId, UserName, NetworkName, DateModified) VALUES (5, 'admin', 'admin', '2026-01-01');
                INSERT INTO Dashboard (Id, UserId, TemplateSchema, Title, Settings, Ordinal) VALUES (1, 5, 'graphTemplate', 'This Week', '{}', 1), (2, 5, 'graphTemplate', 'Last Week', '{}', 2);");

            var edit = new AddEditViewModel { DashboardComponentId = 1, Title = "Last Week", SelectedTemplateResourceName = "graphTemplate", Position = 1 };
            // A ContentResult here, unlike the EmptyResult of a successful edit, marks the refused
            // retitle.
            Assert.IsType<ContentResult>(Controller<DashboardController>().EditComponent(edit));

            // The check reads the table directly, so it does not depend on any controller.
            Assert.Equal("This Week", _database.Query("SELECT Title FROM Dashboard WHERE Id = 1"));
        }
    }
}
