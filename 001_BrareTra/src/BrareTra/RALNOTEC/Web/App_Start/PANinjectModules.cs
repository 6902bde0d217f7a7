using System;
using Ninject;
using Ninject.Activation;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.NinjectPA
{
    /// <summary>
    /// The data layer's bindings: the unit of work and the repositories.
    /// </summary>
    public class PADataLayerNinjectModule
    {
        /// <param name="scope">Lifetime of the instances; null makes a new one for each request of the kernel.</param>
        public void LoadPADataLayerModule(IKernel kernel, Func<IContext, object> scope)
        {
            kernel.Bind<IUnitOfWorkFactory>().To<UnitOfWorkFactory>().InScope(scope);
            kernel.Bind<IRepositoryFactory>().To<RepositoryFactory>().InScope(scope);
        }
    }

    /// <summary>
    /// The services the controllers take.
    /// </summary>
    public class PABusinessServicesNinjectModule
    {
        /// <param name="scope">Lifetime of the instances; null makes a new one for each request of the kernel.</param>
        public void LoadPABusinessServicesModule(IKernel kernel, Func<IContext, object> scope)
        {
            // the site's settings and licence cache (CachedSettings.Setup gives it its sources)
            kernel.Bind<ISettingsRetrieveService>().To<CachedSettings>().InScope(scope);
            kernel.Bind<INotificationSettingsProvider>().To<CachedSettings>().InScope(scope);
            kernel.Bind<IDirectoryCredentialsSource>().To<CachedSettings>().InScope(scope);
            // the directory over LDAP (AccountManagement replacement in stubs/): the groups screen's directory
            // import; the server is the configured AppDomain (server.settings.xml) or the one the form names
            kernel.Bind<IDirectoryService>().To<DirectoryService>().InScope(scope);
            // the licence decision the licence cache asks for (CachedSettings.Setup in Global.asax)
            kernel.Bind<BrareTra.RALNOTEC.Licensing.ILicenseService>().ToMethod(context =>
                new BrareTra.RALNOTEC.Licensing.LicensingService(context.Kernel.Get<IUnitOfWorkFactory>(), new RepositoryFactory(), null, null, null, null)).InScope(scope);
            kernel.Bind<ITransactionCodeService>().To<TransactionCodeService>().InScope(scope);
            kernel.Bind<ICustomFieldService>().To<CustomFieldService>().InScope(scope);
            kernel.Bind<IUserService>().To<UserService>().InScope(scope);
            // settings screens: the stored settings, and notification mail (settings through the site's cache)
            kernel.Bind<ISettingsService>().To<SettingsService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Notifications.INotificationService>().To<BrareTra.RALNOTEC.Notifications.NotificationService>().InScope(scope);
            kernel.Bind<IQueueService>().To<QueueService>().InScope(scope);
            kernel.Bind<IPaperSizeService>().To<PaperSizeService>().InScope(scope);
            // Google Cloud Print at app settings GoogleCloudPrintUrl and GoogleOAuthUrl
            kernel.Bind<BrareTra.RALNOTEC.GoogleIntegration.IGoogleAPIService>().ToMethod(context => new BrareTra.RALNOTEC.GoogleIntegration.GoogleAPIService(
                context.Kernel.Get<ISettingsService>(), context.Kernel.Get<IQueueService>(), context.Kernel.Get<IUserService>(),
                context.Kernel.Get<BrareTra.RALNOTEC.ClientServices.IWebApiServiceFactory>())).InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Reporting.IReportService>().To<BrareTra.RALNOTEC.Reporting.ReportService>().InScope(scope);
            kernel.Bind<IJobService>().To<JobService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.JobQueryBuilder.IJobSearchService>().To<BrareTra.RALNOTEC.JobQueryBuilder.JobSearchService>().InScope(scope);
            kernel.Bind<IQueueService>().To<QueueService>().InScope(scope);
            kernel.Bind<IPaperSizeService>().To<PaperSizeService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Secure.IReleaseService>().ToMethod(context => new BrareTra.RALNOTEC.Secure.ReleaseService()).InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Secure.ISecureService>().To<BrareTra.RALNOTEC.Secure.SecureService>().InScope(scope);
            kernel.Bind<ISecurityProfileService>().To<SecurityProfileService>().InScope(scope);
            kernel.Bind<IGroupService>().To<GroupService>().InScope(scope);
            kernel.Bind<IPrinterService>().To<PrinterService>().InScope(scope);
            kernel.Bind<IPrintProfileService>().To<PrintProfileService>().InScope(scope);
            kernel.Bind<IComputerService>().To<ComputerService>().InScope(scope);
            // rules screen
            kernel.Bind<BrareTra.RALNOTEC.Rules.IRuleService>().To<BrareTra.RALNOTEC.Rules.RuleService>().InScope(scope);
            kernel.Bind<IUserProfileService>().To<UserProfileService>().InScope(scope);
            // the client-side web API classes (the queue screen's spool printer client, the release clients)
            kernel.Bind<BrareTra.RALNOTEC.ClientServices.IWebApiServiceFactory>().To<BrareTra.RALNOTEC.ClientServices.WebApiServiceFactory>().InScope(scope);
            // company type-ahead (the groups screen takes it too, uncalled)
            kernel.Bind<ICompanyService>().To<CompanyService>().InScope(scope);
            kernel.Bind<IApplicationService>().To<ApplicationService>().InScope(scope);
            // job export screen: stored exporters on the task service; the task controllers' notifier writes to the event log
            kernel.Bind<BrareTra.RALNOTEC.JobExport.IJobExportService>().To<BrareTra.RALNOTEC.JobExport.JobExportService>().InScope(scope);
            kernel.Bind<IJobAccountingRunService>().To<JobAccountingRunService>().InScope(scope);
            kernel.Bind<INotifyTaskService>().To<WinEventNotifyTaskService>().InScope(scope);
            // user import/export screen: stored importers and exporters on the task service
            kernel.Bind<BrareTra.RALNOTEC.UserImportExport.IUserImportExportService>().ToMethod(context => new BrareTra.RALNOTEC.UserImportExport.UserImportExportService()).InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.CustomFieldImportExport.ICustomFieldImportExportService>().To<BrareTra.RALNOTEC.CustomFieldImportExport.CustomFieldImportExportService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.JobMerge.IJobMergeExportService>().To<BrareTra.RALNOTEC.JobMerge.JobMergeExportService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.JobMerge.IJobMergeImportService>().ToMethod(context => new BrareTra.RALNOTEC.JobMerge.JobMergeImportService()).InScope(scope);
            // IDM integration screen
            kernel.Bind<BrareTra.RALNOTEC.IDMIntegration.IIDMIntegrationService>().To<BrareTra.RALNOTEC.IDMIntegration.IDMIntegrationService>().InScope(scope);
            // API servers (004's service): the Lexmark screen's register form lists them
            kernel.Bind<IApiServerService>().To<ApiServerService>().InScope(scope);
            // embedded devices screen
            kernel.Bind<IEmbeddedService>().To<EmbeddedService>().InScope(scope);
            // network settings page: the copy audit service's clean-up task (the embedded copiers' service)
            kernel.Bind<BrareTra.RALNOTEC.CopyAudit.ICopyAuditService>().To<EmbeddedService>().InScope(scope);
            // embedded maker device screens: the clients that reach the devices
            kernel.Bind<BrareTra.RALNOTEC.EmbeddedCommunication.IKyoceraService>().To<BrareTra.RALNOTEC.EmbeddedCommunication.KyoceraService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.EmbeddedCommunication.IKonicaService>().To<BrareTra.RALNOTEC.EmbeddedCommunication.KonicaService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.EmbeddedCommunication.IXeroxService>().To<BrareTra.RALNOTEC.EmbeddedCommunication.XeroxService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.EmbeddedCommunication.ILexmarkService>().To<BrareTra.RALNOTEC.EmbeddedCommunication.LexmarkService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.EmbeddedCommunication.IRicohService>().To<BrareTra.RALNOTEC.EmbeddedCommunication.RicohService>().InScope(scope);
            // job data views (the job grid's column sets) and the job columns they and the reports list
            kernel.Bind<BrareTra.RALNOTEC.JobReport.IJobDataViewService>().To<BrareTra.RALNOTEC.JobReport.JobDataViewService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.JobQueryBuilder.IJobColumnService>().ToMethod(context => new BrareTra.RALNOTEC.JobQueryBuilder.JobColumnService()).InScope(scope);
            // custom job reports (the report definitions)
            kernel.Bind<BrareTra.RALNOTEC.JobReport.Service.IJobSearchCriteriaService>().To<BrareTra.RALNOTEC.JobReport.Service.JobSearchCriteriaService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Reporting.IJobCustomReportService>().To<BrareTra.RALNOTEC.Reporting.JobCustomReportService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Reporting.IReportDataService>().To<BrareTra.RALNOTEC.Reporting.ReportDataService>().InScope(scope);
            // the dashboard's components
            kernel.Bind<BrareTra.RALNOTEC.Reporting.IDashboardService>().To<BrareTra.RALNOTEC.Reporting.DashboardService>().InScope(scope);
            // canned report containers and the report screens' scheduled reports
            kernel.Bind<BrareTra.RALNOTEC.Reporting.ICannedReportService>().To<BrareTra.RALNOTEC.Reporting.CannedReportService>().InScope(scope);
            kernel.Bind<BrareTra.RALNOTEC.Services.Reporting.IReportTaskService>().To<BrareTra.RALNOTEC.Services.Reporting.ReportTaskService>().InScope(scope);
        }
    }

    /// <summary>
    /// The task scheduler's services.
    /// </summary>
    public class PASchedulerServiceNinjectModule
    {
        /// <param name="scope">Lifetime of the instances; null makes a new one for each request of the kernel.</param>
        public void LoadPASchedulerServiceModule(IKernel kernel, Func<IContext, object> scope)
        {
            kernel.Bind<IPATaskService>().To<PATaskService>().InScope(scope);
        }
    }
}
