using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Threading;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The unit of work the canned report service runs on: the BrareTra context with the report
    /// repository, the context's lazy loading and the acting user's access check. A canned
    /// report's parameters travel in its ParametersBlob: unpacked when the report is read, packed
    /// before each commit.
    /// </summary>
    internal class ReportingUnitOfWork : BrareTraUnitOfWork
    {
        public ReportingUnitOfWork(BrareTraUnitOfWork unitOfWork, bool godMode)
            : base(unitOfWork.DataContext)
        {
            AccessChecker = new AccessChecker { GodMode = godMode };
            ReportingRepository = new ReportingRepository(DataContext);
            ((IObjectContextAdapter)DataContext).ObjectContext.ObjectMaterialized += (sender, e) =>
                (e.Entity as CannedReport)?.UnpackAdditionalProperties();
        }

        public ReportingRepository ReportingRepository { get; private set; }

        public AccessChecker AccessChecker { get; private set; }

        public bool UsingLazyLoading
        {
            get { return DataContext.Configuration.LazyLoadingEnabled; }
            set { DataContext.Configuration.LazyLoadingEnabled = value; }
        }

        /// <summary>
        /// Throws UnauthorizedAccessException unless the acting user may use the right (one
        /// server, so the application instance and module name no further scope).
        /// </summary>
        public void CheckUserAccess(int appInstanceId, int appModuleId, string right)
        {
            if (!AccessChecker.HasRight(right))
                throw new UnauthorizedAccessException(string.Format("The user may not {0}.", right));
        }

        public override void Commit()
        {
            foreach (var entry in DataContext.ChangeTracker.Entries<CannedReport>())
            {
                if (entry.State != EntityState.Deleted)
                    entry.Entity.PackAdditionalProperties();
            }
            base.Commit();
        }
    }

    /// <summary>
    /// The reports rights of the acting user: reading needs the policy to view reports, writing
    /// and changing the policy to manage them, held by the signed-in user's security profile.
    /// GodMode passes every check: set for calls with no user (the task runner), and held by an
    /// administrator (a profile of every policy).
    /// </summary>
    internal class AccessChecker
    {
        private PAPolicies? _held;
        private bool _godMode;

        public bool GodMode
        {
            get { return _godMode || HeldPolicies() == PAPolicies.BrareTraAdmin; }
            set { _godMode = value; }
        }

        public bool HasRight(string right)
        {
            if (GodMode)
                return true;
            var needed = right == Constants.RightsConstants.ReadDocument ? PAPolicies.CanViewReports : PAPolicies.CanManageReports;
            return (HeldPolicies() & needed) == needed;
        }

        private PAPolicies HeldPolicies()
        {
            if (_held == null)
            {
                var principal = Thread.CurrentPrincipal;
                User user = null;
                if (principal != null && principal.Identity.IsAuthenticated)
                {
                    IUserService users = new UserService();
                    user = users.GetByNetworkName(principal.Identity.Name, true) ?? users.GetByPIN(principal.Identity.Name, true);
                }
                _held = user?.SecurityProfile?.Policies ?? PAPolicies.NA;
            }
            return _held.Value;
        }
    }
}
