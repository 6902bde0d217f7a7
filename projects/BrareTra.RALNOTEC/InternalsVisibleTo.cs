// The tests reach the core library's internal services (licensing, import/export).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
