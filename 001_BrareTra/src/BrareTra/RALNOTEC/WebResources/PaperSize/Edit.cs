/*
 * Provides the paper size form's validation messages as static properties that return constant
 * English texts. The limits they quote are 0 to 99999.99 for costs and sizes and at most 50
 * characters for a description. This class checks none of these limits; the numbers are only text,
 * so changing a rule means editing the matching literal by hand.
 */
namespace BrareTra.RALNOTEC.WebResources.PaperSize
{
    /// <summary>
    /// Messages of the paper size form (the validation attributes of PaperSizeViewModel).
    /// </summary>
    public class Edit
    {
        /// <summary>
        /// The internal constructor keeps other assemblies from creating instances; every member is
        /// static, so an instance would carry nothing.
        /// </summary>
        internal Edit() { }

        public static string BWCostInvalidError { get { return "The black and white page cost is 0 to 99999.99."; } }
        public static string BWPageCostRequiredError { get { return "The black and white page cost is required."; } }
        public static string ColorCostInvalidError { get { return "The colour page cost is 0 to 99999.99."; } }
        public static string ColorPageCostRequiredError { get { return "The colour page cost is required."; } }
        public static string DescriptionRequiredError { get { return "A description is required."; } }
        public static string FromHeightInvalidError { get { return "The \"from\" height is 0 to 99999.99."; } }
        /// <summary>
        /// This text reads the same as ToHeightGTFromHeightError, so the height pair shows one
        /// wording whichever of the two fields reports the error.
        /// </summary>
        public static string FromHeightLTToHeightError { get { return "The \"from\" height is at most the \"to\" height."; } }
        public static string FromHeightRequiredError { get { return "The \"from\" height is required."; } }
        public static string FromWidthInvalidError { get { return "The \"from\" width is 0 to 99999.99."; } }
        public static string FromWidthLTToWidthError { get { return "The \"from\" width is at most the \"to\" width."; } }
        public static string FromWidthRequiredError { get { return "The \"from\" width is required."; } }
        public static string HeightInvalidError { get { return "The height is 0 to 99999.99."; } }
        public static string HeightRequiredError { get { return "The height is required."; } }
        /// <summary>
        /// The 50 is only prose; a new length limit has to be written into this literal as well.
        /// </summary>
        public static string MaxDescriptionLengthError { get { return "A description has at most 50 characters."; } }
        public static string ToHeightGTFromHeightError { get { return "The \"from\" height is at most the \"to\" height."; } }
        public static string ToHeightInvalidError { get { return "The \"to\" height is 0 to 99999.99."; } }
        public static string ToHeightRequiredError { get { return "The \"to\" height is required."; } }
        public static string ToWidthGTFromWidthError { get { return "The \"from\" width is at most the \"to\" width."; } }
        public static string ToWidthInvalidError { get { return "The \"to\" width is 0 to 99999.99."; } }
        public static string ToWidthRequiredError { get { return "The \"to\" width is required."; } }
        public static string WidthInvalidError { get { return "The width is 0 to 99999.99."; } }
        public static string WidthRequiredError { get { return "The width is required."; } }
    }
}
