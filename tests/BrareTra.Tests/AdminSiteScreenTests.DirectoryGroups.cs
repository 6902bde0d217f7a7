/*
 * Starts a throwaway OpenLDAP slapd on a free loopback port, loaded from DirectoryGroups.ldif, and
 * runs the groups controller's directory import against it through a controller context that has a
 * working session. TestDirectory writes a slapd.conf and bulk-loads the LDIF with slapadd before
 * the server starts. It then launches slapd and polls the port until it accepts connections;
 * disposing it kills the server and removes its folder. ImportDirectoryGroups builds the import
 * form and posts it, and the tests check the JSON group tree on success and the redisplayed form
 * on a failed bind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Group;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The groups screen's directory import, against a slapd of its own on 127.0.0.1 serving
    /// DirectoryGroups.ldif.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>
        /// Also written as the rootdn in slapd.conf, so the default username binds as the directory
        /// root.
        /// </summary>
        private const string DirectoryAdmin = "cn=admin,dc=braretra,dc=test";

        /// <summary>A throwaway slapd on a free port of 127.0.0.1; stopped when disposed.</summary>
        internal class TestDirectory : IDisposable
        {
            /// <summary>
            /// A GUID in "N" format gives each instance its own folder, holding both the config and
            /// the mdb database; Dispose deletes it recursively.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "braretra-slapd-" + Guid.NewGuid().ToString("N"));
            private readonly Process _slapd;

            public string Server { get; private set; }

            public TestDirectory()
            {
                Directory.CreateDirectory(Path.Combine(_folder, "db"));
                var config = Path.Combine(_folder, "slapd.conf");
                // The trailing empty string makes the joined file end with a newline. The suffix
                // has to cover the DNs in the LDIF, because slapadd loads them into this database.
                File.WriteAllText(config, string.Join("\n",
                    "include /etc/ldap/schema/core.schema",
                    "include /etc/ldap/schema/cosine.schema",
                    "include /etc/ldap/schema/inetorgperson.schema",
                    "modulepath /usr/lib/ldap",
                    "moduleload back_mdb",
                    "database mdb",
                    "suffix \"dc=braretra,dc=test\"",
                    "rootdn \"" + DirectoryAdmin + "\"",
                    "rootpw secret",
                    "directory " + Path.Combine(_folder, "db"), ""));
                // slapadd writes the LDIF from the test output folder straight into the database
                // files before slapd opens them. A nonzero exit code fails the Assert, so the
                // constructor throws and no server is started.
                var load = Process.Start(new ProcessStartInfo("/usr/sbin/slapadd", "-f " + config + " -l " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DirectoryGroups.ldif")) { UseShellExecute = false });
                load.WaitForExit();
                Assert.Equal(0, load.ExitCode);

                var port = FreePort();
                Server = "127.0.0.1:" + port;
                // With -d the server stays in the foreground, so this Process handle is the server
                // itself and Kill stops it; -h sets the only listen URL.
                _slapd = Process.Start(new ProcessStartInfo("/usr/sbin/slapd", "-d 0 -f " + config + " -h ldap://" + Server + "/") { UseShellExecute = false, RedirectStandardError = true });
                // Standard error is drained asynchronously into an empty handler, so the
                // redirected pipe never fills and stalls slapd.
                _slapd.ErrorDataReceived += (sender, e) => { };
                _slapd.BeginErrorReadLine();
                // Polls every 100 ms by opening a TCP connection. The filter catches only while
                // tries is below 100, so the failure at tries = 100, after about 10 seconds,
                // propagates out of the constructor.
                for (var tries = 0; ; tries++)
                    try
                    {
                        using (new TcpClient("127.0.0.1", port))
                            break;
                    }
                    catch (SocketException) when (tries < 100)
                    {
                        Thread.Sleep(100);
                    }
            }

            public void Dispose()
            {
                // Waits for the exit before deleting, because the database files live in the
                // folder.
                _slapd.Kill();
                _slapd.WaitForExit();
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// Binding port 0 lets the OS pick a free port, which is read back and released. The second
        /// test also uses it to get an address where nothing listens.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The import stores values in the session, so the dictionary-backed session lets them be
        /// read back; a missing key reads as null.
        /// </summary>
        private class SessionContext : SignedInContext
        {
            public override HttpSessionStateBase Session { get; } = new TestSession();
        }

        private class TestSession : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
            public override object this[string name]
            {
                get { return _values.TryGetValue(name, out var value) ? value : null; }
                set { _values[name] = value; }
            }
        }

        /// <summary>
        /// Callers pass null for username to leave the account off the form.
        /// </summary>
        private ActionResult ImportDirectoryGroups(string server, string password, string username = DirectoryAdmin)
        {
            var groups = Controller<GroupsController>();
            groups.ControllerContext = new ControllerContext(new SessionContext(), new RouteData(), groups);
            return groups.ImportDirectoryStructure(new GroupImportViewModel
            {
                SelectedDomainFilterType = PAImportExportADSourceFilterType.MyDomain,
                SelectedDomain = server,
                Username = username,
                Password = password
            });
        }

        [Fact]
        public void DirectoryGroupsAreReadWithTheirMembers()
        {
            using (var directory = new TestDirectory())
            {
                // On success the result is JSON whose Data is the list of group nodes, each with
                // its members as children.
                var tree = (List<TreeNode>)((JsonResult)ImportDirectoryGroups(directory.Server, "secret")).Data;

                // Bob Baker belongs to both groups, so he appears under each.
                Assert.Equal(new[] { "Accounts", "Sales" }, tree.Select(g => g.Text));
                Assert.Equal(new[] { "Alice Archer", "Bob Baker" }, tree[0].Children.Select(m => m.Text));
                Assert.Equal(new[] { "Bob Baker" }, tree[1].Children.Select(m => m.Text));
                Assert.All(tree, g => Assert.True(Guid.TryParse(g.Id, out _)));
            }
        }

        [Fact]
        public void DirectoryImportShowsTheFormAgainOnAWrongPasswordOrNoServer()
        {
            using (var directory = new TestDirectory())
                foreach (var server in new[] { directory.Server, "127.0.0.1:" + FreePort() })
                {
                    var result = (ViewResult)ImportDirectoryGroups(server, "wrong");

                    Assert.Equal("GroupsDirectoryImport", result.ViewName);
                    Assert.NotEmpty(result.ViewData.ModelState["SelectedDomain"].Errors);
                }

            // with no account on the form, the domain account of the network settings binds
            using (var directory = new TestDirectory())
            {
                BrareTra.Web.Infrastructure.CachedSettings.Setup(_kernel.Get<RALNOTEC.DataLayer.SettingsRetrieveService>(), null, null, new BrareTra.Web.Infrastructure.WebCachedSettingsStore(), new BrareTra.Web.Infrastructure.WebCachedLicenseStore());
                Controller<NetworkSettingsController>().DomainAuthenticationEdit(new RALNOTEC.Web.ViewModels.NetworkSettings.DomainAuthenticationViewModel { DomainUsername = DirectoryAdmin, DomainPassword = new RALNOTEC.Web.ViewModels.Shared.EncryptedPasswordViewModel("wrong") });
                // The stored account has a wrong password, so the form must come back rather than
                // a group tree.
                Assert.IsType<ViewResult>(ImportDirectoryGroups(directory.Server, null, null));
            }
        }
    }
}
