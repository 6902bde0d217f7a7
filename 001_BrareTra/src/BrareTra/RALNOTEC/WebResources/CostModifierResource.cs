/*
 * Provides fixed English validation texts for the cost modifier form as static properties.
 */
namespace BrareTra.RALNOTEC.WebResources
{
    /// <summary>
    /// Messages of the cost modifier form (CostModifierViewModel).
    /// </summary>
    public class CostModifierResource
    {
        /// <summary>
        /// With an internal constructor, no instance can be made outside this assembly; every
        /// member is static in any case.
        /// </summary>
        internal CostModifierResource() { }

        public static string BWCostModifierRequired { get { return "A black and white cost is required."; } }
        public static string ColorCostModifierRequired { get { return "A color cost is required."; } }
        public static string JobModifierRequired { get { return "A job cost is required."; } }
        /// <summary>
        /// The three percent texts state a whole-number range of 0 to 9999; the check itself is not
        /// here.
        /// </summary>
        public static string BWCostModifierPercent { get { return "The black and white percentage is a whole number from 0 to 9999."; } }
        public static string ColorCostModifierPercent { get { return "The color percentage is a whole number from 0 to 9999."; } }
        public static string JobModifierPercent { get { return "The job percentage is a whole number from 0 to 9999."; } }
    }
}
