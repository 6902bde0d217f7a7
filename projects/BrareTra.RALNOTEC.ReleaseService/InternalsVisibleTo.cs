// The tests drive the release service's internal card reader and print engines.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
