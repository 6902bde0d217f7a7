// Stand-in for the front-end library some precompiled device pages (the HP and Xerox widget pages)
// were written on, which no part holds and no registry serves: only the members those pages call.
// A page's scripts are written where the page adds them; its asset sets are the site's bundles.
using System;
using System.Web;
using System.Web.Optimization;
using System.Web.WebPages;

/// <summary>Whether pages are shown inside another page (then they take the blank layout).</summary>
public static class dtechFrontEnd
{
    public static bool EmbedPages { get; set; }
}

/// <summary>A page's script blocks.</summary>
public static class dtechJavaScript
{
    /// <summary>A script library the page needs; the site's layout loads its bundles on every page.</summary>
    public static void Require(string library)
    {
    }

    /// <summary>Writes the script block into the page being rendered, where the page adds it.</summary>
    public static void AddScript(Func<dynamic, object> script)
    {
        var page = (WebPageBase)WebPageContext.Current.Page;
        page.Output.Write(script(null));
    }
}

/// <summary>The pages' asset sets (Assets.As&lt;set&gt;().Get.Css.Scripts).</summary>
public static class Assets
{
    public static AssetSet<T> As<T>() where T : new()
    {
        return new AssetSet<T>(new T());
    }
}

public class AssetSet<T>
{
    public AssetSet(T set)
    {
        Get = set;
    }

    public T Get { get; private set; }
}

/// <summary>An object written into a page as JSON.</summary>
public class JsonNetResult : IHtmlString
{
    private readonly object data;

    public JsonNetResult(object data)
    {
        this.data = data;
    }

    public string ToHtmlString()
    {
        return System.Web.Helpers.Json.Encode(data);
    }
}

namespace dtechHtml.ResourceSets
{
    /// <summary>The HP widget pages' assets: the site's style bundle.</summary>
    public class dtstkHPMVC09
    {
        public AssetFiles Css
        {
            get { return new AssetFiles("~/Content/css"); }
        }
    }

    public class AssetFiles
    {
        private readonly string bundle;

        public AssetFiles(string bundle)
        {
            this.bundle = bundle;
        }

        /// <summary>The tags that load the files.</summary>
        public IHtmlString Scripts
        {
            get { return Styles.Render(bundle); }
        }
    }
}

/// <summary>The front end's API client: the addresses the pages' scripts call.</summary>
public class dtrApiSync
{
    private static readonly dtrApiSync instance = new dtrApiSync();

    public static dtrApiSync Instance
    {
        get { return instance; }
    }

    /// <summary>The address that answers whether a machine name is free (the register page checks the name typed).</summary>
    public string MachineNameAvailable
    {
        get { return VirtualPathUtility.ToAbsolute("~/api/dtr/MachineNameAvailable"); }
    }
}
