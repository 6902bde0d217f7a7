using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.JobQueryBuilder.Resources;
using BrareTra.RALNOTEC.Models.Enums;

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    using ColumnAttributes = BrareTra.RALNOTEC.Models.PAJobColumnAttributes;

    /// <summary>
    /// What the column service (JobColumnService) and the custom report query read of a column: its key and number,
    /// the table it is read from, the operators a restriction on it takes, its default value, unit and list of values,
    /// and the physical job columns a report offers.
    /// </summary>
    internal partial class Column
    {
        private static readonly List<string> ValueOperators = Enum.GetNames(typeof(Restriction.Comparison.ComparisonType)).ToList();

        /// <summary>The name the column is found and titled by (JobPropTitles): the column class's name.</summary>
        public virtual string Key => GetType().Name;

        /// <summary>A physical column's number: its PAColumnType.</summary>
        public virtual string ID => ((ushort)ColumnType).ToString();

        /// <summary>The table the column is read from.</summary>
        public Table Path => Table;

        public virtual List<string> Operators => ValueOperators;

        public virtual object DefaultValue() => null;

        public virtual string Unit => null;

        /// <summary>The values to pick from, by the resource key of their title; null for a free value.</summary>
        public virtual Dictionary<string, object> List => null;

        /// <summary>Every physical job column, each a new instance.</summary>
        public static List<Column> PhysicalColumns => new List<Column>
        {
            new DateField(), new TimeField(), new Pages(), new Copies(), new Color(), new Duplex(), new MediaSize(),
            new InputTray(), new OutputTray(), new RealCost(), new RealTotalCost()
        };

        public static List<Column> DefaultColumns => PhysicalColumns.Where(c => Attribute(c).IsDefault).ToList();

        /// <summary>The columns no longer offered: none of this schema's job columns is.</summary>
        public static List<Column> DeprecatedColumns => new List<Column>();

        public static List<Column> AvailableReportFields => PhysicalColumns;

        /// <summary>The physical column of that key, null for none.</summary>
        public static Column CreatePhysical(string key)
        {
            return PhysicalColumns.FirstOrDefault(c => c.Key == key);
        }

        private static ColumnAttributes Attribute(Column column)
        {
            return (ColumnAttributes)System.Attribute.GetCustomAttribute(column.GetType(), typeof(ColumnAttributes));
        }
    }

    /// <summary>The job columns (table Job of BrareTra.sql; trays and duplex as the job query's T-SQL names them).</summary>
    [ColumnAttributes(PAColumnType.LocalDate, 90, true)]
    internal class DateField : Column
    {
        public DateField() : base(TableDefinitions.JobTable, "j.DatePrinted", PAColumnType.DateField) { }
    }

    [ColumnAttributes(PAColumnType.DateTime, 70, false)]
    internal class TimeField : Column
    {
        public TimeField() : base(TableDefinitions.JobTable, "j.DatePrinted", PAColumnType.TimeField) { }
    }

    [ColumnAttributes(PAColumnType.Integer, 50, true)]
    internal class Pages : Column
    {
        public Pages() : base(TableDefinitions.JobTable, "j.LogicalPages", PAColumnType.Pages) { }

        public override string Unit => JobPropTitles.PagesUnit;
    }

    [ColumnAttributes(PAColumnType.Integer, 50, true)]
    internal class Copies : Column
    {
        public Copies() : base(TableDefinitions.JobTable, "j.Copies", PAColumnType.Copies) { }
    }

    [ColumnAttributes(PAColumnType.Bool, 50, false)]
    internal class Color : Column
    {
        public Color() : base(TableDefinitions.JobTable, "j.IsColor", PAColumnType.Color) { }

        public override Dictionary<string, object> List => new Dictionary<string, object> { { "YesText", true }, { "NoText", false } };
    }

    [ColumnAttributes(PAColumnType.Bool, 50, false)]
    internal class Duplex : Column
    {
        public Duplex() : base(TableDefinitions.JobTable, "j.IsDuplex", PAColumnType.Duplex) { }

        public override Dictionary<string, object> List => new Dictionary<string, object> { { "YesText", true }, { "NoText", false } };
    }

    [ColumnAttributes(PAColumnType.String, 80, false)]
    internal class MediaSize : Column
    {
        public MediaSize() : base(TableDefinitions.JobTable, "j.PaperSize", PAColumnType.PaperSize) { }
    }

    [ColumnAttributes(PAColumnType.String, 80, false)]
    internal class InputTray : Column
    {
        public InputTray() : base(TableDefinitions.JobTable, "j.InputTray", PAColumnType.InputTray) { }
    }

    [ColumnAttributes(PAColumnType.String, 80, false)]
    internal class OutputTray : Column
    {
        public OutputTray() : base(TableDefinitions.JobTable, "j.OutputTray", PAColumnType.OutputTray) { }
    }

    /// <summary>The cost of one copy of the job.</summary>
    [ColumnAttributes(PAColumnType.Cost, 60, false)]
    internal class RealCost : Column
    {
        public RealCost() : base(TableDefinitions.JobTable, "(j.TotalCost / j.Copies)", PAColumnType.RealCost) { }

        public override object DefaultValue() => 0m;
    }

    [ColumnAttributes(PAColumnType.Cost, 60, true)]
    internal class RealTotalCost : Column
    {
        public RealTotalCost() : base(TableDefinitions.JobTable, "j.TotalCost", PAColumnType.RealTotalCost) { }

        public override object DefaultValue() => 0m;
    }

    /// <summary>
    /// A custom field as the column service lists it: its key and number are the field's id; a drop-down field is
    /// read as two columns, its code and its description.
    /// </summary>
    [ColumnAttributes(PAColumnType.Text, 100, false)]
    internal partial class CustomFieldColumn
    {
        // the custom field values each job carries (table JobCustomValue)
        private static readonly Table JobCustomValues = new Table("JobCustomValue", "jcv", "JobId");

        public CustomFieldColumn(int fieldId, PAJobColumnAttributes attributes = PAJobColumnAttributes.None)
            : base(JobCustomValues, attributes == PAJobColumnAttributes.CustomFieldCode ? "jcv.Code" : "jcv.Description", PAColumnType.String, attributes)
        {
            FieldId = fieldId;
        }

        public override string Key => FieldId.ToString();

        public override string ID => Key;

        public int CustomFieldId => FieldId;

        /// <summary>The field's display type: Text unless the field is a drop-down list.</summary>
        public PAColumnType DisplayType { get; set; } = PAColumnType.Text;

        public List<Column> GetDistinctColumns()
        {
            return new List<Column>
            {
                new CustomFieldColumn(FieldId, PAJobColumnAttributes.CustomFieldCode) { DisplayType = DisplayType },
                new CustomFieldColumn(FieldId, PAJobColumnAttributes.CustomFieldDescription) { DisplayType = DisplayType }
            };
        }
    }
}

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// What a column class says of itself to the column service: its display type, average width, whether it is shown
    /// by default, and where its title comes from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PAJobColumnAttributes : Attribute
    {
        public PAJobColumnAttributes(Enums.PAColumnType displayType, int averageWidth, bool isDefault)
        {
            DisplayType = displayType;
            AverageWidth = averageWidth;
            IsDefault = isDefault;
        }

        public Enums.PAColumnType DisplayType { get; }
        public int AverageWidth { get; }
        public bool IsDefault { get; }
        public JobColumnDisplayName DisplayNameHelper => JobColumnDisplayName.Instance;
    }

    /// <summary>
    /// A column's title by its key, from JobPropTitles; a key with no title is shown as it is.
    /// </summary>
    public class JobColumnDisplayName
    {
        internal static readonly JobColumnDisplayName Instance = new JobColumnDisplayName();

        public string Get(string key)
        {
            return JobQueryBuilder.Resources.JobPropTitles.ResourceManager.GetString(key, System.Globalization.CultureInfo.CurrentCulture) ?? key;
        }
    }

    /// <summary>One value of a column's list and its title.</summary>
    public class JobColumnListItem
    {
        public JobColumnListItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; }
        public string Text { get; }
    }
}

namespace BrareTra.RALNOTEC.JobQueryBuilder
{
    internal partial class ColumnFactory
    {
        /// <summary>A path of the custom report query: the job table under the alias that names it (TS, PS, PC).</summary>
        public Table CreatePath(string alias)
        {
            return new Table(TableDefinitions.JobTable.Name, alias, TableDefinitions.JobTable.JoinOnColumn);
        }
    }
}
