/*
 * Register does nothing; calling it has no effect.
 */
using System.Web.Hosting;

namespace BrareTra.RALNOTEC.Web {
    public class EmbeddedResourceVirtualConfig {

	    public static void Register() {
	    }

    }
}
