// The admin site's rules screen makes a stored condition/action (type and parameters) from its form.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrareTra.RALNOTEC.Web")]
