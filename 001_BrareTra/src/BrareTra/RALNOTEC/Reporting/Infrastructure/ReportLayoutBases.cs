using Telerik.Reporting;

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    /// <summary>
    /// Base of the layouts built from the designer (Layout5); a report as the designer made it.
    /// </summary>
    public class TelerikCompatibleReport : Report
    {
    }

    /// <summary>
    /// Base of the layouts that take their data through report parameters (NumberReportDynamic,
    /// ResultToPdfMonthlyClientDetails).
    /// </summary>
    public class ReportBase : Report
    {
    }

    /// <summary>
    /// Base of the system activity layouts.
    /// </summary>
    public class BrareTraReport : Report
    {
    }

    /// <summary>
    /// Base of the summary layout (ReportSummaryLayoutStandard_TEL); its style rules select it by type.
    /// </summary>
    public class ckf : Report
    {
    }

    /// <summary>
    /// The layout the custom job report factory (JobCustomReportFactory.CreateReportLayout) makes by name.
    /// </summary>
    public class GenericReport : Report
    {
    }
}

namespace BrareTra.RALNOTEC.Reporting.Templates.Layouts.TelerikLayouts
{
    /// <summary>
    /// The page layout of a custom job report's crosstab (JobCustomReportCrosstabReport).
    /// </summary>
    public class chl : Report
    {
    }
}

namespace BrareTra.RALNOTEC.Reporting.Infrastructure
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// The designer half of the layouts whose designer file is in no part: makes the report items,
    /// sections, graph parts and data sources that a layout declares as fields, each named as its
    /// field, and puts every section in the report and every item in the section declared before it
    /// (the detail section if none is); a graph gets the coordinate systems, axes and series declared
    /// after it. Sizes, styles and data sources' commands were in the designer file and stay unset.
    /// </summary>
    public static class LayoutDesigner
    {
        public static void Create(Report layout)
        {
            var fields = layout.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => f.FieldType.Namespace == typeof(Report).Namespace && f.FieldType.GetConstructor(Type.EmptyTypes) != null).ToList();
            var made = fields.Select(f =>
            {
                var item = Activator.CreateInstance(f.FieldType);
                f.FieldType.GetProperty("Name")?.SetValue(item, f.Name);
                f.SetValue(layout, item);
                return item;
            }).ToList();

            ReportItemBase section = made.OfType<DetailSection>().FirstOrDefault();
            Graph graph = null;
            GraphCoordinateSystem coordinates = null;
            var axes = made.OfType<GraphAxis>().ToList();
            foreach (var item in made)
            {
                if (item is SectionItem)
                {
                    layout.Items.Add((ReportItemBase)item);
                    section = (ReportItemBase)item;
                }
                else if (item is ReportItemBase reportItem)
                {
                    section?.Items.Add(reportItem);
                    graph = item as Graph ?? graph;
                }
                else if (item is GraphCoordinateSystem system && graph != null)
                {
                    coordinates = system;
                    graph.CoordinateSystems.Add(system);
                    var pair = axes.SkipWhile(a => made.IndexOf(a) < made.IndexOf(system)).Take(2).ToList();
                    if (pair.Count == 2 && system is CartesianCoordinateSystem cartesian) { cartesian.XAxis = pair[0]; cartesian.YAxis = pair[1]; }
                    if (pair.Count == 2 && system is PolarCoordinateSystem polar) { polar.AngularAxis = pair[0]; polar.RadialAxis = pair[1]; }
                }
                else if (item is GraphSeries series && graph != null)
                {
                    series.CoordinateSystem = coordinates;
                    graph.Series.Add(series);
                }
            }
        }
    }
}
