// Stand-in: the report screens' view-model namespace (001 Web/ViewModels/Dashboard) that the settings screens' precompiled views (SystemSettings/DateTimeSettings, NetworkSettings/
// AutoCleanupDetails and DirectoryCleanup) import without using a type of them. Empty; they join the real
// declarations once those view models are built.
namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard { }
