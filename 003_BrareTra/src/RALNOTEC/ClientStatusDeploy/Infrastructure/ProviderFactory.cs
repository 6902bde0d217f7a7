using System.Collections.Generic;
using System.Net.NetworkInformation;
using BrareTra.Common.WPF;

namespace BrareTra.Common.MVVM
{
    /// <summary>
    /// A view model of one of the tool's windows, which opens the tool's dialogs.
    /// </summary>
    internal abstract class ClientStatusViewModelBase : BaseViewModel
    {
    }

    /// <summary>
    /// The tool's shared data providers.
    /// </summary>
    internal class ProviderFactory
    {
        private static readonly ProviderFactory Instance = new ProviderFactory();

        public static ProviderFactory GetInstance()
        {
            return Instance;
        }

        public MachinePendingProvider MachinePendingProvider { get; } = new MachinePendingProvider();
    }

    /// <summary>
    /// The computers pending deployment: the domain they are looked for in (the Open Domain
    /// dialog's), the organizational unit and the part of the name that limit the search.
    /// </summary>
    internal class MachinePendingProvider
    {
        private string[] _domains = new string[0];
        private string _computerOUs;
        private string _filterClientSearchField;

        public bool CanGetDomains() { return true; }
        public bool CanGetOUs() { return true; }
        public bool CanDoDomainSearch() { return true; }
        public bool CanParseComputerOus() { return true; }
        public bool CanParseFilterClientSearchField() { return true; }

        /// <summary>
        /// The domains chosen, else the domain this computer is a member of.
        /// </summary>
        public IEnumerable<string> GetDomains()
        {
            return _domains.Length > 0 ? _domains : new[] { IPGlobalProperties.GetIPGlobalProperties().DomainName };
        }

        public void SetDomains(string[] domains)
        {
            _domains = domains;
        }

        public string ComputerOUs()
        {
            return _computerOUs;
        }

        public void ComputerOUs(string ous)
        {
            _computerOUs = ous;
        }

        public string FilterClientSearchField()
        {
            return _filterClientSearchField;
        }

        public void FilterClientSearchField(string nameFilter)
        {
            _filterClientSearchField = nameFilter;
        }
    }
}
