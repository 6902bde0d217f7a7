// Stand-in for WPF's PresentationCore (not in Mono): the command manager the tools' view models
// tell that their commands may have changed. With no WPF window there is nothing to requery.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Input
{
    public static class CommandManager
    {
        public static void InvalidateRequerySuggested()
        {
        }
    }
}
