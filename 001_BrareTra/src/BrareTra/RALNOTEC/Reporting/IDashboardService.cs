/*
 * Keeps each user's dashboard as a list of components, keyed by user id. Components are added,
 * updated and removed one at a time.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public interface IDashboardService
    {
        ReportTemplate GetTemplate(string resourceName);
        List<ReportTemplate> GetTemplates();

        List<DashboardComponent> GetDashboard(int userId);
        DashboardComponent GetComponent(int id);
        ValidateResult AddComponent(DashboardComponent toCreate);
        ValidateResult UpdateComponent(DashboardComponent toUpdate);
        void RemoveComponent(int idToDelete);
        void SetDefaultDashboard(int userId);
    }
}
