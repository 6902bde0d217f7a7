namespace BrareTra.RALNOTEC.Models
{
  using System;
  using System.Linq;
  using System.Text;
  /// <summary>
  /// Represents a paper size
  /// </summary>
  public class PaperSize : IModelValidate
  {
    #region static fields
    static PaperSize empty;
    #endregion

    #region properties

    /// <summary>
    /// Paper Size Id number in table.
    /// </summary>
    public int PaperSizeId { get; set; }

    /// <summary>
    /// Gets or sets the list position.
    /// </summary>
    /// <value>
    /// The position.
    /// </value>
    public int ListPosition { get; set; }

    /// <summary>
    /// To be used by the View only. Displayed only.
    /// </summary>
    public String Description { get; set; }

    /// <summary>
    /// Gets or sets the Unit type used by FromWidth, ToWidth, FromHeight, ToHeight
    /// </summary>
    public PAPaperSizeUnits UnitType { get; set; }

    /// <summary>
    /// Gets or sets the FROM width. Numerical sequential from smaller to larger widths in MM.
    /// Sizes are 25mm apart. Can have multiple PaperSize entries with the same width
    /// across a range of heights.
    /// MM = Inches X 25.4
    /// </summary>
    public int FromWidth { get; set; }

    /// <summary>
    /// Gets or sets the FROM height. Numerical sequential in MM.
    /// </summary>
    public int FromHeight { get; set; }

    /// <summary>
    /// Gets or sets the TO width. Numerical sequential from smaller to larger widths in MM.
    /// </summary>
    public int ToWidth { get; set; }

    /// <summary>
    /// Gets or sets the TO height. Numerical sequential in MM.
    /// </summary>
    public int ToHeight { get; set; }

    /// <summary>
    /// The width crap debug, used only by web interface. Use FromWidth.
    /// </summary>
    public Int32 Width { get; set; }

    /// <summary>
    /// The height crap debug, used only by web interface. Use FromHeight.
    /// </summary>
    public Int32 Height { get; set; }

    /// <summary>
    /// Gets or sets the BW page cost.
    /// </summary>
    /// <value>
    /// The BW cost.
    /// </value>
    public virtual decimal BWPageCost { get; set; }

    /// <summary>
    /// Gets or sets the color page cost.
    /// </summary>
    /// <value>
    /// The color cost.
    /// </value>
    public virtual decimal ColorPageCost { get; set; }
    #endregion

    #region private properties

    /// <summary>
    /// Gets or sets the date modified.
    /// </summary>
    /// <value>
    /// The date modified.
    /// </value>
    public DateTime DateModified { get; set; }

    /// <summary>
    /// Gets or sets the user modified.
    /// </summary>
    /// <value>
    /// The user modified.
    /// </value>
    public String UserModified { get; set; }
    #endregion

    #region functions

    /// <summary>
    /// Requires nonzero From and To values with From strictly below To on both axes. FromWidth and
    /// FromHeight must also differ once shown in this size's units to 2 decimals, so a From size
    /// that is exactly square is rejected.
    /// </summary>
    public ValidateResult Validate()
    {
      StringBuilder sb = new StringBuilder();
      if (FromWidth >= ToWidth || FromHeight >= ToHeight || FromWidth == 0 || FromHeight == 0 || ToWidth == 0 || ToHeight == 0 ||
        Decimal.Round(ToUnits(FromWidth), 2) == Decimal.Round(ToUnits(FromHeight), 2))
        sb.Append("Your From and To sizes are not valid.<br />");
      return ValidateResult.Build(sb);
    }

    /// <summary>
    /// Converts any value provided in inches or millimeters to MM
    /// </summary>
    public static int FromUnits(decimal toConvert, PAPaperSizeUnits unitType)
    {
      // Inches are scaled by 25.4 and rounded to a whole millimetre. For example, 8.5 in gives
      // 215.9, which becomes 216 mm. Decimal.Round uses banker's rounding here. Any other unit is
      // taken as millimetres and only converted to int.
      if (unitType == PAPaperSizeUnits.Inches)
        return Convert.ToInt32(Decimal.Round(toConvert * Convert.ToDecimal(25.4)));
      else
        return Convert.ToInt32(toConvert);
    }

    /// <summary>
    /// Use this to Convert any value into MM. The MM value can then be passed to other routines
    /// that would allow these values to be converted into any unit type.
    /// </summary>
    public int FromUnits(decimal toConvert)
    {
      // Interprets the value in this instance's UnitType.
      return FromUnits(toConvert, this.UnitType);
    }
    /// <summary>
    /// For example, take the from width; Convert the from width to inches using FromUnits(myfromwith);
    /// Create an eCopy paper size using the in's conversion. Now, populate all fields using the convert
    /// functions to make correct choices for a myriad of paper sizes.
    /// Converts the model width (From and To width) to inches
    /// </summary>
    public static decimal ToUnits(int toConvert, PAPaperSizeUnits unitType)
    {
      // Millimetres go to inches rounded to 2 decimals. For example, 216 mm gives 8.5039, which
      // becomes 8.50 in. Zero and non-inch units return the value unchanged.
      if (unitType == PAPaperSizeUnits.Inches && toConvert != 0)
        return Decimal.Round(Convert.ToDecimal(toConvert) / Convert.ToDecimal(25.4), 2);
      else
        return Convert.ToDecimal(toConvert);
    }

    /// <summary>
    /// Use this to Convert any model value into the unit type of this paper size.
    /// </summary>
    public decimal ToUnits(int toConvert)
    {
      return ToUnits(toConvert, this.UnitType);
    }
    /// <summary>
    /// Returns a clone of itself
    /// </summary>
    public PaperSize Clone()
    {
      // Shallow copy. DateModified, UserModified and Description are copied by value or by
      // reference to an immutable string.
      return this.MemberwiseClone() as PaperSize;
    }
    #endregion

    #region public functions
    #endregion
  }
}
