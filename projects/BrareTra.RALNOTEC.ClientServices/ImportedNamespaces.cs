// Empty declarations of the namespaces that the client web API's controllers only import and that hold no
// type in any part (QueuesController, InfoController).
namespace BrareTra.RALNOTEC.ClientServices.Filters { }
namespace BrareTra.RALNOTEC.Common.Config { }
