/*
 * Serves a virtual path from a resource embedded in the executing assembly by mapping the path to
 * a manifest resource name.
 */
using System.Reflection;
using System.Web.Hosting;

namespace BrareTra.Web.Infrastructure
{
    /// <summary>
    /// VirtualFile to provide back assembly resources as needed.
    /// </summary>
    public class EmbeddedResourceVirtualFile : VirtualFile
    {
        public EmbeddedResourceVirtualFile(string virtualPath) : base(virtualPath)
        {
        }

        public override System.IO.Stream Open()
        {
            var assembly = Assembly.GetExecutingAssembly();
            // For example, ~/CSS/site.css in assembly App becomes App.CSS.site.css.
            return assembly.GetManifestResourceStream(assembly.GetName().Name + VirtualPath.Replace("~/CSS", ".CSS").Replace("/", "."));
        }
    }
}
