// the tests drive the wizard's view models and migration service
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.Tests")]
