// The tests reach the core library's internal services (licensing, import/export).
// The tests build job queries from the internal query-builder parts.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
