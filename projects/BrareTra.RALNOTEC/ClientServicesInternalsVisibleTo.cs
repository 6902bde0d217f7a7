// The client web API binds the core library's internal unit-of-work and repository factories in its kernel.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.RALNOTEC.ClientServices")]
