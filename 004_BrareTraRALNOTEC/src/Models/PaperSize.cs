/*
 * Models the page sets and paper sizes used to cost print jobs. A PageSet carries a named size
 * with its units, its black-and-white and colour page counts and two base unit costs, and works
 * out the sides and sheets those pages need. PaperSize stores its dimensions as whole millimetres.
 * FromUnits turns entered values into millimetres and ToUnits turns them back for display, both
 * using the size's UnitType.
 */
using System;
using BrareTra.RALNOTEC.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
	{
	[Serializable]
	public class PageSet
		{
		public PageSet()
			{
			}

		public PageSet(string sizeName, int height, int width,
			PAPaperSizeUnits pageUnits)
			{
			}

		/// <summary>
		/// Makes the requested subclass through its parameterless constructor and copies only the
		/// size, units and the two base costs. BWPages and ColorPages are not copied, so the copy
		/// keeps whatever its constructor set for them.
		/// </summary>
		public T Clone<T>() where T : PageSet, new()
			{
			T retVal = Activator.CreateInstance<T>();

			retVal.Width = Width;
			retVal.Height = Height;
			retVal.SizeName = SizeName;
			retVal.PageUnits = PageUnits;
			retVal.BaseBWUnitCost = this.BaseBWUnitCost;
			retVal.BaseColorUnitCost = this.BaseColorUnitCost;

			return retVal;
			}

		public string SizeName
			{
			get;
			set;
			}

		public int Width
			{
			get;
			set;
			}

		public int Height
			{
			get;
			set;
			}

		/// <summary>
		/// XmlSerializer skips the enum property itself. PageUnitsSerialize writes it instead, as
		/// an integer in a "PageUnits" element.
		/// </summary>
		[XmlIgnore]	
		public PAPaperSizeUnits PageUnits
			{
			get;
			set;
			}

		/// <summary>
		/// Reading the XML casts the stored integer back into PageUnits. The attributes hide this
		/// member from designers and IntelliSense.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[XmlElement("PageUnits")]
		public int PageUnitsSerialize
			{
			get
				{
				return ((int)PageUnits);
				}
			set
				{
				PageUnits = (PAPaperSizeUnits)value;
				}
			}

		public int BWPages
			{
			get;
			set;
			}

		public int ColorPages
			{
			get;
			set;
			}

		public decimal BaseBWUnitCost
			{
			get;
			set;
			}

		public decimal BaseColorUnitCost
			{
			get;
			set;
			}

		/// <summary>
		/// The per-page costs of this page set (price option PerPageByPageSet).
		/// </summary>
		public decimal CostPerBWPage => BaseBWUnitCost;

		public decimal CostPerColorPage => BaseColorUnitCost;

		public bool HasColorPages()
			{
			return ColorPages > 0;
			}

		public PageSet Clone()
			{
			return Clone<PageSet>();
			}

		/// <summary>
		/// Same calculation as the overload below, with the sheet count thrown away.
		/// </summary>
		public void CalculateImposition(bool isDuplex, out int bwPages, out int colorPages)
			{
			int sheets;
			CalculateImposition(isDuplex, out bwPages, out colorPages, out sheets);
			}

		/// <summary>
		/// The printed sides in black and white and in colour, and the sheets they take: two
		/// sides a sheet when printed duplex.
		/// </summary>
		public void CalculateImposition(bool isDuplex, out int bwPages, out int colorPages, out int sheets)
			{
			bwPages = BWPages;
			colorPages = ColorPages;
			var sides = bwPages + colorPages;
			// With duplex, odd side counts round up: 5 sides give (5+1)/2 = 3 sheets, and 4 sides
			// give 2. Printed one-sided, each side takes its own sheet.
			sheets = isDuplex ? (sides + 1) / 2 : sides;
			}

		public decimal CalculateUnitsPerPage(PAPriceOption priceOption)
			{
			return (0);
			}
		}

	public class PaperSize:IModelValidate
		{
		public int PaperSizeId
			{
			get;
			set;
			}

		public int ListPosition
			{
			get;
			set;
			}

		public string Description
			{
			get;set;
			}

		public PAPaperSizeUnits UnitType
			{
			get; set;
			}

		public int FromWidth
			{
			get; set;
			}
		public int FromHeight
			{
			get; set;
			}
		public int ToWidth
			{
			get; set;
			}
		public int ToHeight
			{
			get; set;
			}
		public int Width
			{
			get; set;
			}
		public int Height
			{
			get; set;
			}

		public virtual decimal BWPageCost
			{
			get;
			set;
			}

		public virtual decimal ColorPageCost
			{
			get;
			set;
			}

		public DateTime DateModified
			{
			get;
			set;
			}

		public string UserModified
			{
			get;
			set;
			}

		public ValidateResult Validate()
			{
			return (null);
			}

		/// <summary>
		/// Sizes are stored in millimetres: inches are scaled by 25.4 and rounded to a whole
		/// millimetre, other units taken as millimetres.
		/// </summary>
		public static int FromUnits(decimal toConvert, PAPaperSizeUnits unitType)
			{
			// For example, 8.5 inches × 25.4 = 215.9, which becomes 216 mm. Decimal.Round and
			// Convert.ToInt32 both round midpoints to even, so 210.5 mm is stored as 210.
			if (unitType == PAPaperSizeUnits.Inches)
				return Convert.ToInt32(Decimal.Round(toConvert * 25.4m));
			return Convert.ToInt32(toConvert);
			}

		public int FromUnits(decimal toConvert)
			{
			return FromUnits(toConvert, UnitType);
			}

		/// <summary>
		/// Millimetres back to the unit: inches rounded to 2 decimals.
		/// </summary>
		public static decimal ToUnits(int toConvert, PAPaperSizeUnits unitType)
			{
			// For example, 216 mm / 25.4 = 8.5039…, which is shown as 8.50. Other units return the
			// millimetre value unchanged.
			if (unitType == PAPaperSizeUnits.Inches && toConvert != 0)
				return Decimal.Round(toConvert / 25.4m, 2);
			return toConvert;
			}

		public decimal ToUnits(int toConvert)
			{
			return ToUnits(toConvert, UnitType);
			}

		public PaperSize Clone()
			{
			return (null);
			}
		}
	}
