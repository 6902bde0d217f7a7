using System;

namespace BrareTra.RALNOTEC.Models
{
  /// Represents a Pages Printed in a job for a specific Paper Size.
  [Serializable]
  public class PageSet
  {
    #region static fields
    internal static PageSet empty;
    #endregion

    #region fields

    #endregion

    #region constructors

    /// .NET Serialization, default constructor
    public PageSet()
    {

    }

    /// Creates a page set
    /// <param name="sizeName">The size name</param>
    /// <param name="height">The height</param>
    /// <param name="width">The width</param>
    /// <param name="pageUnits">The page units</param>
    public PageSet(String sizeName, int height, int width, PAPaperSizeUnits pageUnits)
    {
      this.SizeName = sizeName;
      this.Height = height;
      this.Width = width;
      this.PageUnits = pageUnits;
    }

    #endregion

    #region methods
    
    /// <summary>
    /// Clones the page set into another page set.
    /// </summary>
    /// <typeparam name="T">The type to clone into.</typeparam>
    public T Clone<T>() where T : PageSet, new()
    {
      // Builds the target type with new() and copies each stored property, so a derived type comes
      // back with its own extra members at their defaults.
      T obj = new T();
      obj.BWPages = this.BWPages;
      obj.ColorPages = this.ColorPages;
      obj.Height = this.Height;
      obj.Width = this.Width;
      obj.BaseBWUnitCost = this.BaseBWUnitCost;
      obj.BaseColorUnitCost = this.BaseColorUnitCost;
      obj.PageUnits = this.PageUnits;
      obj.SizeName = this.SizeName;
      return obj;
    }
    #endregion

    #region public properties

    ///<summary>
    ///Size name for this page set
    ///</summary>
    public string SizeName { get; set; }

    /// <summary>
    /// Width of the page size
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// Height of the page size
    /// </summary>
    public int Height { get; set; }

    /// <summary>
    /// The page units for this page set.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public PAPaperSizeUnits PageUnits { get; set; }

    /// <summary>
    /// The page unit serialization
    /// </summary>
    [System.Xml.Serialization.XmlElement("PageUnits")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public int PageUnitsSerialize
    {
      // PageUnits is XML-ignored. This integer mirror is what gets written as the PageUnits
      // element, and reading it casts the number back without range checks.
      get { return (int)this.PageUnits; }
      set { this.PageUnits = (PAPaperSizeUnits)value; }
    }

    /// <summary>
    /// The number of black and white pages for this page size
    /// </summary>
    public int BWPages { get; set; }

    /// <summary>
    /// The number of color pages for this page size
    /// </summary>
    public int ColorPages { get; set; }

    /// <summary>
    /// The base black and white unit cost
    /// </summary>
    public decimal BaseBWUnitCost { get; set; }

    /// <summary>
    /// The base color unit cost
    /// </summary>
    public decimal BaseColorUnitCost { get; set; }
    #endregion
    #region public methods

    /// <summary>
    ///  Calculates the true price for the PageSet object given a Price option.
    /// </summary>
    public Decimal CalculateUnitsPerPage(PAPriceOption priceOption)
    {
      decimal totalCost;
      Decimal bwCost;
      decimal colorCost;
      // Page counts are taken as percentages. For example, 50 BW pages gives a ratio of 0.5, and a
      // BaseBWUnitCost of 0.10 then yields 0.20.
      Decimal bwPageRatio = this.BWPages / 100m;
      Decimal colorPageRatio = this.ColorPages / 100m;
      if (priceOption == PAPriceOption.GottenFromMedia || priceOption == PAPriceOption.Manual)
        return Decimal.MaxValue;

      bwCost = bwPageRatio == 0 ? 0 : (this.BaseBWUnitCost / bwPageRatio);
      // A zero colour count gives a colour cost of 0 instead of dividing by it.
      colorCost = colorPageRatio == 0 ? 0 : (this.BaseColorUnitCost / colorPageRatio);
      // The larger of the BW and colour figures wins. For example, 0.20 BW against 0 colour
      // returns 0.20.
      totalCost = Math.Max(bwCost, colorCost);

      return totalCost;
    }
    #endregion
  }
}
