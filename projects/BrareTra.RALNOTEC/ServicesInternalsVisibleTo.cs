// The two Windows services start the core library's internal log and language-resource helpers.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.RALNOTEC.TaskRunnerService")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.RALNOTEC.ReleaseService")]
