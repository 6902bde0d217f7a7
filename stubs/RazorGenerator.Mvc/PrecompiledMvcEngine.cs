// Replacement for RazorGenerator.Mvc (not served here): a view engine for the precompiled ASP.* view
// classes. Each class is found by its [PageVirtualPath]; views, partials, layouts and _ViewStart
// pages that have no class fall through to the run-time Razor engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly IDictionary<string, Type> _mappings;

        public PrecompiledMvcEngine(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

            _mappings = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in types.Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var attribute = type.GetCustomAttribute<PageVirtualPathAttribute>();
                if (attribute != null)
                    _mappings[attribute.VirtualPath] = type;
            }

            AreaViewLocationFormats = AreaMasterLocationFormats = AreaPartialViewLocationFormats = new[]
            {
                "~/Areas/{2}/Views/{1}/{0}.cshtml",
                "~/Areas/{2}/Views/Shared/{0}.cshtml"
            };
            ViewLocationFormats = MasterLocationFormats = PartialViewLocationFormats = new[]
            {
                "~/Views/{1}/{0}.cshtml",
                "~/Views/Shared/{0}.cshtml"
            };
            FileExtensions = new[] { "cshtml" };
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return Exists(virtualPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            return new PrecompiledMvcView(partialPath, _mappings[partialPath], false, FileExtensions);
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            return new PrecompiledMvcView(viewPath, _mappings[viewPath], true, FileExtensions, masterPath);
        }

        public object CreateInstance(string virtualPath)
        {
            return Activator.CreateInstance(_mappings[virtualPath]);
        }

        public bool Exists(string virtualPath)
        {
            return _mappings.ContainsKey(virtualPath);
        }
    }

    public class PrecompiledMvcView : IView
    {
        private readonly string _virtualPath;
        private readonly Type _type;
        private readonly bool _runViewStartPages;
        private readonly IEnumerable<string> _viewStartExtensions;
        private readonly string _layoutPath;

        public PrecompiledMvcView(string virtualPath, Type type, bool runViewStartPages,
            IEnumerable<string> viewStartExtensions, string layoutPath = null)
        {
            _virtualPath = virtualPath;
            _type = type;
            _runViewStartPages = runViewStartPages;
            _viewStartExtensions = viewStartExtensions;
            _layoutPath = layoutPath;
        }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            var page = (WebViewPage)Activator.CreateInstance(_type);
            page.VirtualPath = _virtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.InitHelpers();
            if (!string.IsNullOrEmpty(_layoutPath))
                page.Layout = _layoutPath;

            WebPageRenderingBase startPage = null;
            if (_runViewStartPages)
                startPage = StartPage.GetStartPage(page, "_ViewStart", _viewStartExtensions);

            page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
        }
    }
}
