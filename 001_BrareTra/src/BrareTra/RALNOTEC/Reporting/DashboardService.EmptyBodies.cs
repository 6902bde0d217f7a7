/*
 * A dashboard service covering template files and per-user dashboard components. Every member has
 * an empty body: the lookups, AddComponent and UpdateComponent return null, and RemoveComponent
 * and SetDefaultDashboard do nothing. Callers get null instead of an empty list or a validation
 * result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Reporting
{
    public class DashboardService : BaseService, IDashboardService
    {
        public DashboardService()
        {
        }

        /// <summary>
        /// Both factories are ignored and nothing is stored.
        /// </summary>
        public DashboardService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) { }
        public List<DashboardTemplateFile> GetTemplates() { return null; }

        public DashboardTemplateFile GetTemplate(string resourceName) { return null; }


        public List<BrareTra.RALNOTEC.Models.DashboardComponent> GetDashboard(int userId) { return null; }


        public BrareTra.RALNOTEC.Models.DashboardComponent GetComponent(int id) { return null; }


        public ValidateResult AddComponent(BrareTra.RALNOTEC.Models.DashboardComponent toCreate)
        { return null; }

        public ValidateResult UpdateComponent(BrareTra.RALNOTEC.Models.DashboardComponent toUpdate)
        { return null; }


        public void RemoveComponent(int toDelete) { }

        public void SetDefaultDashboard(int userId) { }

        private string TryConvertEncrypted(string configData) { return null; }

    }
}
