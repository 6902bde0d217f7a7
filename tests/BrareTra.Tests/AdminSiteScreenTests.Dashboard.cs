using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Reporting;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The dashboard's components (Reporting.DashboardService, as the site binds it).
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        [Fact]
        public void DashboardComponentIsReadForItsUserAndRetitledOnlyByItsOwnerAddingStopsAtItsTSql()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)new UnitOfWorkFactory().CreateUnitOfWork())
            {
                unitOfWork.DataContext.Database.ExecuteSqlCommand("INSERT INTO Dashboard (UserId, TemplateSchema, Title, Settings, Ordinal) VALUES (5, 'graphTemplate', 'This Week', '{}', 1)");
            }
            var service = _kernel.Get<IDashboardService>();
            Assert.Equal("graphTemplate", service.GetTemplates().Single().Schema);

            var component = service.GetDashboard(5).Single();
            Assert.Equal(new object[] { "graphTemplate", "This Week", 1 }, new object[] { component.TemplateSchema, component.Title, component.Ordinal });
            component.Title = "Last Week";
            component.UserId = 6;
            Assert.Equal(0, service.UpdateComponent(component).SavedId);
            component.UserId = 5;
            Assert.Equal(1, service.UpdateComponent(component).SavedId);
            Assert.Equal("Last Week", service.GetComponent(component.Id).Title);

            // INSERT … OUTPUT INSERTED.Id is T-SQL
            Assert.Throws<DashboardException>(() => service.AddComponent(component));
        }
    }
}
