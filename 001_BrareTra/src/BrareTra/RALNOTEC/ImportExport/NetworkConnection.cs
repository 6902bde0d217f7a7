using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// A login whose user may be given with its domain in one string (DOMAIN\user), as a network
    /// folder source holds it.
    /// </summary>
    public class NetworkCredential : System.Net.NetworkCredential
    {
        public NetworkCredential() { }

        public NetworkCredential(string userName, string password) : base(userName, password) { }

        public string DomainAndUsername
        {
            get { return string.IsNullOrEmpty(this.Domain) ? this.UserName : this.Domain + "\\" + this.UserName; }
            set
            {
                var parts = (value ?? string.Empty).Split(new[] { '\\' }, 2);
                this.Domain = parts.Length == 2 ? parts[0] : string.Empty;
                this.UserName = parts[parts.Length - 1];
            }
        }
    }

    /// <summary>
    /// An open connection to a network folder: a share mounted on this machine, or a local folder.
    /// The folder is read with the rights of the process running the task, so the credential is
    /// kept but no login of its own is made with it.
    /// </summary>
    public class NetworkConnection : IDisposable
    {
        public NetworkConnection(string uncPath, NetworkCredential credential)
        {
            this.Credential = credential;
            this.Proxy = new NetworkFolderProxy(uncPath);
        }

        public NetworkCredential Credential { get; }

        public NetworkFolderProxy Proxy { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// What a connection reaches of its folder: the folder's path, its files, and the errors met
    /// while opening it.
    /// </summary>
    public class NetworkFolderProxy
    {
        private readonly string _uncPath;
        private readonly ValidateResult _errors = new ValidateResult();

        public NetworkFolderProxy(string uncPath)
        {
            _uncPath = uncPath;
            if (string.IsNullOrEmpty(this.GetUnmappedRemotePath()))
                _errors.AddError("The folder " + uncPath + " cannot be reached.", "UNCPath");
        }

        public List<ValidationError> Errors => _errors.Errors;

        /// <summary>
        /// The files in the folder, by their full paths.
        /// </summary>
        public List<string> UNCPaths => Directory.GetFiles(_uncPath).ToList();

        /// <summary>
        /// The folder's path as this machine reaches it; empty when it cannot be reached.
        /// </summary>
        public string GetUnmappedRemotePath()
        {
            return !string.IsNullOrEmpty(_uncPath) && Directory.Exists(_uncPath) ? _uncPath : string.Empty;
        }
    }

    /// <summary>
    /// Runs work as the user a network folder is reached with. This machine has no Windows logon to
    /// impersonate, so the work runs with the rights of the process, as the folder is read.
    /// </summary>
    public static class ImpersonateUser
    {
        public static void RunAs(Action action)
        {
            action();
        }
    }
}
