// Replacement for Microsoft.AspNet.Web.Optimization (not served here): named bundles of script and
// style files, rendered as one <script>/<link> tag per file (no bundling or minifying).
using System.Collections.Generic;
using System.Linq;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public Bundle(string virtualPath) { Path = virtualPath; }

        public string Path { get; private set; }

        public List<string> Files { get; } = new List<string>();

        public Bundle Include(params string[] virtualPaths)
        {
            // Paths are kept as written, so patterns such as {version} or * stay unexpanded,
            // unlike System.Web.Optimization, which resolves them to the matching files.
            Files.AddRange(virtualPaths);
            return this;
        }
    }

    /// <summary>Puts a bundle's files in the order they are written out.</summary>
    public interface IBundleOrderer
    {
        IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files);
    }

    public class BundleFile
    {
        public BundleFile(string virtualPath) { VirtualPath = virtualPath; }

        public string VirtualPath { get; private set; }
    }

    public class BundleContext { }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
        /// <summary>The files a path stands for: a bundle's files, or the path itself.</summary>
        public IEnumerable<string> Resolve(string virtualPath)
        {
            var bundle = this.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
            return bundle != null ? bundle.Files : new List<string> { virtualPath };
        }
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Tags(paths, "<script src=\"{0}\"></script>");
        }

        internal static IHtmlString Tags(string[] paths, string format)
        {
            var urls = paths.SelectMany(BundleTable.Bundles.Resolve)
                .Select(p => string.Format(format, HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute(p, HostingEnvironment.ApplicationVirtualPath ?? "/"))));
            return new HtmlString(string.Join(Environment.NewLine, urls));
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return Scripts.Tags(paths, "<link href=\"{0}\" rel=\"stylesheet\"/>");
        }
    }
}
