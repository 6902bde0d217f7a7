/*
 * Carries one paper size between the edit form and the controller, with each user-entered number
 * guarded by validation attributes whose error texts come from the WebResources.PaperSize.Edit
 * resource class. The width and height bounds form two From/To pairs, each ordered from both ends:
 * the From property carries LessThan against its partner and the To property carries GreaterThan
 * back. PaperSizeId, ListPosition, SelectedUnitType and the modification stamp carry no
 * attributes, so validation puts no limits on them.
 */
using BrareTra.Web.Infrastructure;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common {
    public class PaperSizeViewModel {

        public int PaperSizeId { get; set; }
        public int ListPosition { get; set; }
        public int SelectedUnitType { get; set; }

        /// <summary>
        /// Description is required and capped at 50 characters, and each failure has its own
        /// resource key.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "DescriptionRequiredError"),
        MaxLength(50, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "MaxDescriptionLengthError")]
        public string Description { get; set; }

        /// <summary>
        /// AllowEquality lets the bounds meet, so FromWidth 210 with ToWidth 210 passes. FromWidth
        /// 300 with ToWidth 210 breaks this LessThan and also the GreaterThan on ToWidth. Both
        /// bounds share the 0 to 99999.99 range.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromWidthRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromWidthInvalidError"),
        LessThan("ToWidth", ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToWidthGTFromWidthError", ErrorMessage = null, AllowEquality = true)]
        public decimal FromWidth { get; set; }

        /// <summary>
        /// Mirrors the check on FromWidth. The partner is named by a string, so it must be updated
        /// if FromWidth is renamed.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToWidthRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToWidthInvalidError"),
        GreaterThan("FromWidth", ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromWidthLTToWidthError", ErrorMessage = null, AllowEquality = true)]
        public decimal ToWidth { get; set; }

        /// <summary>
        /// Heights use the same paired ordering as widths, with equal bounds allowed.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromHeightRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromHeightInvalidError"),
        LessThan("ToHeight", ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToHeightGTFromHeightError", ErrorMessage = null, AllowEquality = true)]
        public decimal FromHeight { get; set; }

        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToHeightRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ToHeightInvalidError"),
        GreaterThan("FromHeight", ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "FromHeightLTToHeightError", ErrorMessage = null, AllowEquality = true)]
        public decimal ToHeight { get; set; }


        /// <summary>
        /// Width and Height are checked only against the range, not against the From/To bounds
        /// above.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "WidthRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "WidthInvalidError")]
        public decimal Width { get; set; }

        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "HeightRequiredError"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "HeightInvalidError")]
        public decimal Height { get; set; }

        /// <summary>
        /// UIHint("Cost") makes MVC render this field with a template named Cost. Both page costs
        /// share the same range as the dimensions.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "BWPageCostRequiredError"),
        UIHint("Cost"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "BWCostInvalidError")]
        public decimal BWPageCost { get; set; }

        [Required(ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ColorPageCostRequiredError"),
        UIHint("Cost"),
        RangeWithType(0, 99999.99, false, false, ErrorMessageResourceType = typeof(WebResources.PaperSize.Edit),
                  ErrorMessageResourceName = "ColorCostInvalidError")]
        public decimal ColorPageCost { get; set; }

        /// <summary>
        /// No attributes here, so the modification stamp passes validation whatever the form posts.
        /// </summary>
        public DateTime DateModified { get; set; }
        public string UserModified { get; set; }

    }
}
