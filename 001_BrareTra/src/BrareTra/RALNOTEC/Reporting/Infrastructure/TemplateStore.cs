/*
 * Builds ReportTemplate descriptions from embedded text resources and caches them by resource name
 * for the life of the process. GetTemplates selects resource names from the calling assembly that
 * contain a given string and resolves each one through GetTemplate. GetTemplate reads the shared
 * cache and parses new entries with MakeTemplate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    internal static class TemplateStore
    {

        static TemplateStore()
        {
            Cache = new System.Collections.Concurrent.ConcurrentDictionary<string, ReportTemplate>();
        }

        private static System.Collections.Concurrent.ConcurrentDictionary<string, ReportTemplate> Cache;
        public static ReportTemplate GetTemplate(string resourceName)
        {
            try
            {
                // MakeTemplate's result is passed as a value, so the resource is read and parsed
                // on every call even when the name is already cached, and the stored entry is then
                // returned. A null from a failed parse is cached like any other value.
                return Cache.GetOrAdd(resourceName, MakeTemplate(resourceName));
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        public static List<ReportTemplate> GetTemplates(string templateNamespace)
        {
            var templates = System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceNames().Where(name => name.Contains(templateNamespace));
            // Names match by substring, and templates that failed to parse appear as null entries.
            return templates.Select(template => GetTemplate(template)).Cast<ReportTemplate>().ToList();
        }

        private static ReportTemplate MakeTemplate(string resourceName)
        {
            try
            {
                var manifest = System.Reflection.Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName);
                var reader = new System.IO.StreamReader(manifest);
                var z = reader.ReadToEnd();
                // Hyphen-separated fields between <p> and </p>: name, description, then
                // single-letter flags. For example, Sales-Totals-j-t sets SupportsUnprintedJobs
                // and SupportsTrackingPages.
                var m = System.Text.RegularExpressions.Regex.Match(z, @"((?<=\<p\>).*(?=\<\/p\>))");
                var attributes = m.Value.Split("-".ToCharArray());
                var template = new ReportTemplate();
                template.Name = attributes[0];
                template.Description = attributes[1];
                attributes = attributes.Skip(2).ToArray();
                template.Disabled = resourceName.ToLowerInvariant().Contains("disabled");
                template.SupportsUnprintedJobs = attributes.Contains("j");
                template.SupportsTrackingPages = attributes.Contains("t");
                template.SupportsPrintDocuments = attributes.Contains("p");
                template.SupportsMonthMonitor = attributes.Contains("m");
                template.SupportsOfflineMonitor = attributes.Contains("o");
                return template;
            }
            catch (Exception)
            {
                // A missing resource, no <p> match or fewer than two fields all end here as null.
                return null;
            }
        }

    }
}
