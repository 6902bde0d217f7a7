// The tests drive the tool's view models, which are internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
