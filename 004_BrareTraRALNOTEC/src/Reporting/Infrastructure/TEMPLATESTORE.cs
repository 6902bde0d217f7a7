/*
 * Loads report templates embedded as assembly resources, pairing each .trdx layout with a JSON
 * metadata resource. Both are turned into a ReportTemplate with its parameters, queries and raw
 * template bytes. GetTemplate finds one template by name and keeps the result in a static
 * thread-safe cache for the life of the process. GetTemplates scans every metadata resource and
 * builds a fresh list on each call without the cache. Both log problems instead of throwing:
 * GetTemplate returns null, and GetTemplates skips the faulty entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.IO;
using NLog;
using NLog.Fluent;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting.Enums;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    /// <summary>
    /// Cached access to embedded report template resources.
    /// Resources are stored as .trdx files with a matching .metadata.json resource.
    /// </summary>
    internal abstract class TemplateStore
    {
        /// <summary>
        /// Cache of the loaded templates.
        /// </summary>
        private static ConcurrentDictionary<string, ReportTemplate> _storeTemplates;

        /// <summary>
        /// Initializes the <see cref="TemplateStore"/> class.
        /// </summary>
        static TemplateStore()
        {
            _storeTemplates = new ConcurrentDictionary<string, ReportTemplate>();
        }

        /// <summary>
        /// Gets the template by resource name
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns></returns>
        public static ReportTemplate GetTemplate(string resourceName)
        {
            // The cache key is the name exactly as passed and is compared case-sensitively, while
            // the resource search ignores case, so names that differ only in case load and cache
            // separately. A null result from a failed load is cached too, so later calls for that
            // name return null without retrying. If several threads make the first call at once,
            // the factory may run more than once, but only one result is kept.
            return _storeTemplates.GetOrAdd(resourceName, (key) =>
            {
                try
                {
                    var assembly = Assembly.GetExecutingAssembly();

                    // Look for any resource that ends with the specified name (handles different namespaces)
                    var fullResourceName = assembly.GetManifestResourceNames()
                        .FirstOrDefault(name => name.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase) && name.EndsWith(".trdx", StringComparison.OrdinalIgnoreCase));

                    // Both conditions apply to the same name, so resourceName must itself end in
                    // .trdx to match anything, e.g. Sales.trdx finds Ns.Sales.trdx.
                    if (fullResourceName == null || fullResourceName.Length == 0)
                    {
                        LogManager.GetCurrentClassLogger().Error("Could not find any matching resource name for {0}", key);
                        return null;
                    }

                    // The metadata resource name is the template name plus .metadata.json, e.g.
                    // Ns.Sales.trdx.metadata.json, the same pairing that GetTemplates relies on.
                    var metadataResourceName = assembly.GetManifestResourceNames()
                        .FirstOrDefault(name => name.EndsWith(resourceName + (".metadata.json"), StringComparison.OrdinalIgnoreCase));

                    if (metadataResourceName == null || metadataResourceName.Length == 0)
                    {
                        LogManager.GetCurrentClassLogger().Error("Could not find any matching metadata resource name for {0}", key);
                        return null;
                    }

                    // Both streams are disposed when this block ends, after the template bytes
                    // have been copied into an array.
                    using (var stream = assembly.GetManifestResourceStream(fullResourceName))
                    using (var meta = assembly.GetManifestResourceStream(metadataResourceName))
                    {
                        var metadata = JsonConvert.DeserializeObject<TemplateMetadata>(new StreamReader(meta).ReadToEnd());

                        // Enum.Parse throws if the metadata Type is not the name of a
                        // ReportTemplateType member; like any other error, this ends in the catch
                        // and yields null.
                        var template = new ReportTemplate
                        {
                            Use = metadata.Use,
                            Description = metadata.Description,
                            Type = (ReportTemplateType)Enum.Parse(typeof(ReportTemplateType), metadata.Type),
                            Parameters = GetParameters(metadata.Parameters),
                            Queries = GetQueries(metadata.Queries),
                            Template = GetBytes(stream)
                        };

                        return template;
                    }
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error("Error reading template {0}\r\n{1}", key, ex);
                }

                return null;
            });
        }

        /// <summary>
        /// Gets all templates embedded in the assembly.
        /// </summary>
        /// <param name="templateNamespace">The template namespace.</param>
        /// <returns></returns>
        public static List<ReportTemplate> GetTemplates(string templateNamespace)
        {
            List<ReportTemplate> templates = new List<ReportTemplate>();
            var assembly = Assembly.GetExecutingAssembly();

            // Look for any resource that ends with the Metadata.Json resource name (handles different namespaces)
            var names = assembly.GetManifestResourceNames()
                .Where(r =>  r.EndsWith(".Metadata.json", StringComparison.OrdinalIgnoreCase));

            // Each resource is handled in its own try block, so a broken template is logged and
            // skipped while the rest are still returned.
            foreach (var item in names) 
            {
                try
                {
                    using (var meta = assembly.GetManifestResourceStream(item))
                    {
                        var metadata = JsonConvert.DeserializeObject<TemplateMetadata>(new StreamReader(meta).ReadToEnd());

                        // Fourteen is the length of .metadata.json, so Ns.Sales.trdx.metadata.json
                        // becomes Ns.Sales.trdx, which the prefix search below then finds.
                        var resourceName = item.Substring(0, item.Length - 14); //Remove .metadata.json

                        //Find the matching trdx (Should only be one, but not guaranteed so we just take the first.)
                        var fullResourceName = assembly.GetManifestResourceNames()
                        .FirstOrDefault(name => name.StartsWith(resourceName, StringComparison.OrdinalIgnoreCase) && name.EndsWith(".trdx", StringComparison.OrdinalIgnoreCase));

                        // A metadata resource with no matching .trdx is logged and left out of the
                        // result.
                        if (fullResourceName == null || fullResourceName.Length==0 )
                        {
                            LogManager.GetCurrentClassLogger().Error("Could not find any matching resource name for {0}", item);
                            continue;
                        }

                        using (var stream = assembly.GetManifestResourceStream(fullResourceName))
                        {
                            var template = new ReportTemplate
                            {
                                Use = metadata.Use,
                                Description = metadata.Description,
                                Type = (ReportTemplateType)Enum.Parse(typeof(ReportTemplateType), metadata.Type),
                                Parameters = GetParameters(metadata.Parameters),
                                Queries = GetQueries(metadata.Queries),
                                Template = GetBytes(stream)
                            };

                            templates.Add(template);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error("Error reading template {0}\r\n{1}", item, ex);
                    continue;
                }
            }

            return templates;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        private static List<ReportParameter> GetParameters(List<ParameterMetadata> parameters)
        {
            // Always returns a list, empty when the metadata has no parameters, so callers need no
            // null check.
            var reportParameters = new List<ReportParameter>();

            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    reportParameters.Add(new ReportParameter { Name = parameter.Name, ValueType = parameter.ValueType });
                }
            }

            return reportParameters;
        }

        /// <summary>
        /// Gets the queries.
        /// </summary>
        /// <param name="queries">The queries.</param>
        /// <returns></returns>
        private static List<ReportQuery> GetQueries(List<QueryMetadata> queries)
        {
            // As in GetParameters, a missing query list yields an empty list rather than null.
            var reportQueries = new List<ReportQuery>();

            if (queries != null)
            {
                foreach (var query in queries)
                {
                    reportQueries.Add(new ReportQuery { Name = query.Name, Query = query.Query });
                }
            }

            return reportQueries;
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        private static byte[] GetBytes(System.IO.Stream input)
        {
            using (var ms = new MemoryStream())
            {
                // Copies from the stream's current position to its end; a freshly opened resource
                // stream starts at 0, so the whole template is read.
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
