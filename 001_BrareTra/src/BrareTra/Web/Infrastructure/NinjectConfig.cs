/*
 * Registers one factory binding per service with Ninject. Each factory builds its service by
 * asking the kernel for CachedSettings, and some also ask for JobService or SetupService. The
 * factories run only when a type is resolved, not when Load runs, so a binding can depend on one
 * registered further down the list. No binding names a scope, so Ninject's default transient scope
 * applies: every Get calls the factory again and builds a new instance along with new instances of
 * its dependencies.
 */
using System.Web;
using Ninject;
using Ninject.Modules;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.CopyAudit;
using BrareTra.RALNOTEC.CustomFieldImportExport;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DirectoryServices;
using BrareTra.RALNOTEC.EmbeddedCommunication;
using BrareTra.RALNOTEC.GoogleIntegration;
using BrareTra.RALNOTEC.IDMIntegration;
using BrareTra.RALNOTEC.Interfaces;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.JobReport;
using BrareTra.RALNOTEC.JobReport.Service;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Notifications;
using BrareTra.RALNOTEC.Publish;
using BrareTra.RALNOTEC.Reporting;
using BrareTra.RALNOTEC.Reporting.Services;
using BrareTra.RALNOTEC.Rules;
using BrareTra.RALNOTEC.Secure;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// Ninject module for the application
    /// </summary>
    public class NinjectConfig : NinjectModule
    {
        /// <summary>
        /// Create the bindings
        /// </summary>
        public override void Load()
        {
            // JobService is bound further down at its own line, which is fine because this lambda
            // calls Get only at resolution time, after Load has registered every binding.
            this.Bind<ApiServerService>().ToMethod(context => new ApiServerService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<ApplicationService>().ToMethod(context => new ApplicationService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<CannedReportService>().ToMethod(context => new CannedReportService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<SetupService>()));
            this.Bind<CompanyService>().ToMethod(context => new CompanyService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<ComputerService>().ToMethod(context => new ComputerService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<CopierService>().ToMethod(context => new CopierService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<CopyAuditService>().ToMethod(context => new CopyAuditService(context.Kernel.Get<CachedSettings>()));
            this.Bind<CustomFieldService>().ToMethod(context => new CustomFieldService(context.Kernel.Get<CachedSettings>()));
            this.Bind<CustomFieldImportExportService>().ToMethod(context => new CustomFieldImportExportService(context.Kernel.Get<CachedSettings>()));
            // Every Get returns whatever CachedSettings.Current holds at that moment, so a service
            // sees the settings current when it was built. The Rebind further down supersedes this
            // binding, so any change to how settings are supplied must be made there.
            this.Bind<CachedSettings>().ToMethod(context => CachedSettings.Current);
            this.Bind<DirectoryService>().ToMethod(context => new DirectoryService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            // A single resolution here reaches CachedSettings.Current three times: once directly,
            // once inside the JobService factory and once inside the SetupService factory. It also
            // builds one new JobService and one new SetupService just for this DashboardService.
            this.Bind<DashboardService>().ToMethod(context => new DashboardService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>(), context.Kernel.Get<SetupService>()));
            this.Bind<EmbeddedService>().ToMethod(context => new EmbeddedService(context.Kernel.Get<CachedSettings>()));
            this.Bind<GoogleAPIService>().ToMethod(context => new GoogleAPIService(context.Kernel.Get<CachedSettings>()));
            this.Bind<GroupService>().ToMethod(context => new GroupService(context.Kernel.Get<CachedSettings>()));
            this.Bind<HPService>().ToMethod(context => new HPService(context.Kernel.Get<CachedSettings>()));
            this.Bind<IDMIntegrationService>().ToMethod(context => new IDMIntegrationService(context.Kernel.Get<CachedSettings>()));
            this.Bind<KyoceraService>().ToMethod(context => new KyoceraService(context.Kernel.Get<CachedSettings>()));
            this.Bind<LexmarkService>().ToMethod(context => new LexmarkService(context.Kernel.Get<CachedSettings>()));
            this.Bind<LicenseService>().ToMethod(context => new LicenseService(context.Kernel.Get<CachedSettings>()));
            this.Bind<JobAccountingRunService>().ToMethod(context => new JobAccountingRunService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<JobCustomReportService>().ToMethod(context => new JobCustomReportService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<SetupService>()));
            this.Bind<JobColumnService>().ToMethod(context => new JobColumnService(context.Kernel.Get<CachedSettings>()));
            this.Bind<JobDataViewService>().ToMethod(context => new JobDataViewService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<SetupService>()));
            this.Bind<JobMergeExportService>().ToMethod(context => new JobMergeExportService(context.Kernel.Get<CachedSettings>()));
            this.Bind<JobMergeImportService>().ToMethod(context => new JobMergeImportService(context.Kernel.Get<CachedSettings>()));
            this.Bind<JobSearchService>().ToMethod(context => new JobSearchService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            // JobService depends only on CachedSettings, and many other factories resolve it. If
            // its factory ever asked for a service whose factory in turn asks for JobService, the
            // nested lambdas would call each other endlessly, so it should stay free of those
            // services.
            this.Bind<JobService>().ToMethod(context => new JobService(context.Kernel.Get<CachedSettings>()));
            this.Bind<JobSearchCriteriaService>().ToMethod(context => new JobSearchCriteriaService(context.Kernel.Get<CachedSettings>()));
            this.Bind<KonicaService>().ToMethod(context => new KonicaService(context.Kernel.Get<CachedSettings>()));
            this.Bind<NotificationService>().ToMethod(context => new NotificationService(context.Kernel.Get<CachedSettings>()));
            // Resolving this type has a side effect: its constructor stores the new instance in
            // the static NotificationService.NotifyTask, so each Get replaces the notifier
            // registered before. Task-cancel and task-start events then go to the Windows event
            // log as errors. It needs no settings.
            this.Bind<WinEventNotifyTaskService>().ToMethod(context => new WinEventNotifyTaskService());
            this.Bind<PaperSizeService>().ToMethod(context => new PaperSizeService(context.Kernel.Get<CachedSettings>()));
            this.Bind<PATaskService>().ToMethod(context => new PATaskService(context.Kernel.Get<CachedSettings>()));
            // Printer, print profile, queue and release services follow the same pattern. Each
            // resolution gets its own JobService instead of sharing one with other services built
            // in the same request.
            this.Bind<PrinterService>().ToMethod(context => new PrinterService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<PrintProfileService>().ToMethod(context => new PrintProfileService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<QueueService>().ToMethod(context => new QueueService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<ReleaseService>().ToMethod(context => new ReleaseService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<RicohService>().ToMethod(context => new RicohService(context.Kernel.Get<CachedSettings>()));
            this.Bind<ReportDataService>().ToMethod(context => new ReportDataService(context.Kernel.Get<CachedSettings>()));
            this.Bind<ReportTaskService>().ToMethod(context => new ReportTaskService(context.Kernel.Get<CachedSettings>()));
            this.Bind<ReportService>().ToMethod(context => new ReportService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<RuleService>().ToMethod(context => new RuleService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<SecureService>().ToMethod(context => new SecureService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            this.Bind<SecurityProfileService>().ToMethod(context => new SecurityProfileService(context.Kernel.Get<CachedSettings>()));
            // CachedSettings is rebound here with the same factory; Rebind replaces the earlier
            // binding, so a plain Get for it finds exactly one matching binding.
            this.Rebind<CachedSettings>().ToMethod(context => CachedSettings.Current);
            this.Bind<SettingsService>().ToMethod(context => new SettingsService(context.Kernel.Get<CachedSettings>()));
            // SetupService is the second shared dependency, used by the canned report, dashboard,
            // custom report, data view and Web API factory bindings. Like JobService, it needs
            // only CachedSettings.
            this.Bind<SetupService>().ToMethod(context => new SetupService(context.Kernel.Get<CachedSettings>()));
            this.Bind<TransactionCodeService>().ToMethod(context => new TransactionCodeService(context.Kernel.Get<CachedSettings>()));
            this.Bind<UserImportExportService>().ToMethod(context => new UserImportExportService(context.Kernel.Get<CachedSettings>()));
            this.Bind<UserProfileService>().ToMethod(context => new UserProfileService(context.Kernel.Get<CachedSettings>()));
            // UserService takes both settings and a fresh JobService, like the other services
            // above that work with jobs.
            this.Bind<UserService>().ToMethod(context => new UserService(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<JobService>()));
            // The factory gets its own SetupService when it is resolved, so settings reach it
            // through that service as well as directly.
            this.Bind<WebApiServiceFactory>().ToMethod(context => new WebApiServiceFactory(context.Kernel.Get<CachedSettings>(), context.Kernel.Get<SetupService>()));
            // This is the last registration. Every service a controller or other component
            // resolves from this module must appear in this list with a factory that supplies its
            // constructor arguments.
            this.Bind<XeroxService>().ToMethod(context => new XeroxService(context.Kernel.Get<CachedSettings>()));
        }
    }

}
