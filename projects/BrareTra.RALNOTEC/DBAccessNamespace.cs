// The namespace the job query builders import; no part declares a type in it.
namespace BrareTra.RALNOTEC.DBAccess { }
