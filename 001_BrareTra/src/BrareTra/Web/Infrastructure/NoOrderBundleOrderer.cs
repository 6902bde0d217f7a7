/*
 * Keeps bundle files in the order they were added, returning the sequence unchanged.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Optimization;

namespace BrareTra.Web.Infrastructure
{
    public class NoOrderBundleOrderer : IBundleOrderer
    {
        public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
        {
            return files;
        }
    }
}
