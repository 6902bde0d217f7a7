// The tests drive the wizard's database service, which is internal.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
