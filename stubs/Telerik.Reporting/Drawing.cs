// Stand-in for Telerik.Reporting.Drawing (not served here): measures and styles the layouts set.
// They are kept as given; the plain renderer in Processing.cs does not draw them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType { Pixel, Point, Pica, Inch, Mm, Cm, Percent, Em, Ex }

    public struct Unit
    {
        public Unit(double value, UnitType type) { Value = value; Type = type; }
        public double Value { get; }
        public UnitType Type { get; }
        public static readonly Unit Empty = new Unit(0, UnitType.Pixel);
        public static Unit Zero => Empty;
        public static Unit Inch(double value) => new Unit(value, UnitType.Inch);
        public static Unit Cm(double value) => new Unit(value, UnitType.Cm);
        public static Unit Mm(double value) => new Unit(value, UnitType.Mm);
        public static Unit Point(double value) => new Unit(value, UnitType.Point);
        public static Unit Pixel(double value) => new Unit(value, UnitType.Pixel);

        /// <summary>Pixels at the given resolution, taken as given.</summary>
        public static Unit Dpi(double value, double dpi) => new Unit(value / dpi, UnitType.Inch);
        public static Unit Dpi(double value) => Dpi(value, 96);

        public Unit To(UnitType type)
        {
            var inches = ToInches();
            switch (type)
            {
                case UnitType.Inch: return new Unit(inches, type);
                case UnitType.Cm: return new Unit(inches * 2.54, type);
                case UnitType.Mm: return new Unit(inches * 25.4, type);
                case UnitType.Point: return new Unit(inches * 72, type);
                default: return new Unit(inches * 96, UnitType.Pixel);
            }
        }

        /// <summary>"2.5in", "3cm", "12pt", "4mm", "10px".</summary>
        public static Unit Parse(string value)
        {
            var text = (value ?? "").Trim().ToLowerInvariant();
            foreach (var suffix in new[] { ("in", UnitType.Inch), ("cm", UnitType.Cm), ("mm", UnitType.Mm), ("pt", UnitType.Point), ("px", UnitType.Pixel) })
                if (text.EndsWith(suffix.Item1))
                    return new Unit(double.Parse(text.Substring(0, text.Length - suffix.Item1.Length), CultureInfo.InvariantCulture), suffix.Item2);
            return new Unit(double.Parse(text, CultureInfo.InvariantCulture), UnitType.Pixel);
        }

        public double ToInches()
        {
            switch (Type)
            {
                case UnitType.Inch: return Value;
                case UnitType.Cm: return Value / 2.54;
                case UnitType.Mm: return Value / 25.4;
                case UnitType.Point: return Value / 72;
                default: return Value / 96;
            }
        }

        public Unit Add(Unit other) => new Unit(ToInches() + other.ToInches(), UnitType.Inch);
        public Unit Subtract(Unit other) => new Unit(ToInches() - other.ToInches(), UnitType.Inch);
        public static Unit operator +(Unit a, Unit b) => a.Add(b);
        public static Unit operator -(Unit a, Unit b) => a.Subtract(b);
        public static bool operator >(Unit a, Unit b) => a.ToInches() > b.ToInches();
        public static bool operator <(Unit a, Unit b) => a.ToInches() < b.ToInches();
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture) + Type.ToString().ToLowerInvariant();
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height) { Width = width; Height = height; }
        public Unit Width { get; set; }
        public Unit Height { get; set; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y) { X = x; Y = y; }
        public Unit X { get; set; }
        public Unit Y { get; set; }
    }

    public class MarginsU
    {
        public MarginsU() { }
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }

    public enum BorderType { None, Solid, Dashed, Dotted, Double, Groove, Ridge, Inset, Outset }
    public enum HorizontalAlign { Left, Center, Right, Justify }
    public enum VerticalAlign { Top, Middle, Bottom }
    public enum LineStyle { Solid, Dashed, Dotted }
    public enum ImageSizeMode { AutoSize, Center, Normal, Stretch, ScaleProportional }
    public static class ImageSizingMode
    {
        public const ImageSizeMode AutoSize = ImageSizeMode.AutoSize;
        public const ImageSizeMode ScaleProportional = ImageSizeMode.ScaleProportional;
    }

    /// <summary>One value per side plus a default for all four.</summary>
    public class Sides<T>
    {
        public T Default { get; set; }
        public T Left { get; set; }
        public T Right { get; set; }
        public T Top { get; set; }
        public T Bottom { get; set; }
    }

    public class BorderStyle : Sides<BorderType> { }
    public class BorderColor : Sides<Color> { }
    public class BorderWidth : Sides<Unit> { }
    public class Padding : Sides<Unit> { }

    public class Font
    {
        public string Name { get; set; }
        public Unit Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikeout { get; set; }
        public bool Strikethrough { get => Strikeout; set => Strikeout = value; }
    }

    public class Style
    {
        public Font Font { get; } = new Font();
        public Color Color { get; set; }
        public Color BackgroundColor { get; set; }
        public BorderStyle BorderStyle { get; } = new BorderStyle();
        public BorderColor BorderColor { get; } = new BorderColor();
        public BorderWidth BorderWidth { get; } = new BorderWidth();
        public Padding Padding { get; } = new Padding();
        public Unit PaddingLeft { get => Padding.Left; set => Padding.Left = value; }
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public Color LineColor { get; set; }
        public LineStyle LineStyle { get; set; }
        public Unit LineWidth { get; set; }
        public bool Visible { get; set; } = true;
        public Telerik.Reporting.ItemList<StyleRule> StyleRules { get; } = new Telerik.Reporting.ItemList<StyleRule>();
    }

    public interface ISelector { }

    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type) { Type = type; }
        public Type Type { get; }
    }

    public class StyleSelector : ISelector
    {
        public StyleSelector(string styleName) { StyleName = styleName; }
        /// <summary>
        /// The type argument is dropped in this stub, while Telerik's StyleSelector keeps the type
        /// along with the style name.
        /// </summary>
        public StyleSelector(Type type, string styleName) { StyleName = styleName; }
        public string StyleName { get; }
    }

    public class DescendantSelector : ISelector
    {
        public DescendantSelector(params ISelector[] selectors) { Selectors = selectors; }
        public ISelector[] Selectors { get; }
    }

    public class StyleRule
    {
        public List<ISelector> Selectors { get; } = new List<ISelector>();
        public Style Style { get; } = new Style();
    }
}
