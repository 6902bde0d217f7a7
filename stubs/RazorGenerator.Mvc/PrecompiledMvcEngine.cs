// Replacement for RazorGenerator.Mvc (not served here): a view engine for the precompiled ASP.* view
// classes. Each class is found by its [PageVirtualPath]; views, partials, layouts and _ViewStart
// pages that have no class fall through to the run-time Razor engine. Where several classes (or a
// class and a plain .cshtml) stand at one path, the one whose model type takes the model rendered
// serves it; a plain .cshtml serves a model that no class takes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    public class PrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly IDictionary<string, List<Type>> _mappings;

        public PrecompiledMvcEngine(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }

            _mappings = new Dictionary<string, List<Type>>(StringComparer.OrdinalIgnoreCase);
            foreach (var type in types.Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var attribute = type.GetCustomAttribute<PageVirtualPathAttribute>();
                if (attribute == null)
                    continue;
                List<Type> classes;
                if (!_mappings.TryGetValue(attribute.VirtualPath, out classes))
                    _mappings[attribute.VirtualPath] = classes = new List<Type>();
                classes.Add(type);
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

        /// <summary>
        /// Unlike RazorGenerator.Mvc, where UsePhysicalViewsIfNewer can let a newer .cshtml on disk
        /// win, this stub answers from the precompiled classes alone.
        /// </summary>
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
            return Activator.CreateInstance(_mappings[virtualPath].Last());
        }

        public bool Exists(string virtualPath)
        {
            return _mappings.ContainsKey(virtualPath);
        }
    }

    public class PrecompiledMvcView : IView
    {
        private readonly string _virtualPath;
        private readonly IList<Type> _types;
        private readonly bool _runViewStartPages;
        private readonly IEnumerable<string> _viewStartExtensions;
        private readonly string _layoutPath;

        public PrecompiledMvcView(string virtualPath, IList<Type> types, bool runViewStartPages,
            IEnumerable<string> viewStartExtensions, string layoutPath = null)
        {
            _virtualPath = virtualPath;
            _types = types;
            _runViewStartPages = runViewStartPages;
            _viewStartExtensions = viewStartExtensions;
            _layoutPath = layoutPath;
        }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            var model = viewContext.ViewData.Model;
            var type = model == null ? _types.Last() : _types.LastOrDefault(t => ModelTypeOf(t).IsInstanceOfType(model));
            if (type == null)
            {
                if (HostingEnvironment.VirtualPathProvider != null && HostingEnvironment.VirtualPathProvider.FileExists(_virtualPath))
                {
                    new RazorView(viewContext, _virtualPath, _layoutPath, _runViewStartPages, _viewStartExtensions).Render(viewContext, writer);
                    return;
                }
                type = _types.Last();
            }

            // after an awaited call Mono resumes the action off the request's context, where the
            // page finds no layout or partial file
            var request = viewContext.HttpContext as System.Web.HttpContextWrapper;
            if (System.Web.HttpContext.Current == null && request != null && request.ApplicationInstance != null)
                System.Web.HttpContext.Current = request.ApplicationInstance.Context;

            // Pages are made with Activator.CreateInstance. RazorGenerator.Mvc instead goes
            // through an IViewPageActivator, so here no dependency resolver takes part, and each
            // page class needs a public parameterless constructor.
            var page = (WebViewPage)Activator.CreateInstance(type);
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

        /// <summary>The model type of a WebViewPage&lt;T&gt; (object for an untyped page).</summary>
        private static Type ModelTypeOf(Type page)
        {
            for (var t = page; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(WebViewPage<>))
                    return t.GetGenericArguments()[0];
            return typeof(object);
        }
    }
}
