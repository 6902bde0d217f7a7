using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Configuration;
using BrareTra.RALNOTEC.Embedded;

namespace BrareTra.RALNOTEC.Web.ViewModels.Embedded
{
    /// <summary>
    /// Static helpers only; the class is abstract so it is never instantiated.
    /// </summary>
    public abstract class ActivityHelper
    {
        /// <summary>
        /// Converts an Activity to a viewmodel that can be used in the user interface.
        /// </summary>
        public static ActivityViewModel ToViewModel(int embeddedId, string embeddedName, EmbeddedConfiguration config, Activity mapFrom)
        {
            // Copy activities use simple pricing (black-and-white and colour cost); all other
            // types use advanced pricing keyed by paper size.
            ActivityViewModel viewModel;
            // Map based on the activity type
            if (mapFrom.ActivityType == ActivityTypes.Copy)
                viewModel = new SimplePricingActivityViewModel { BWCost = mapFrom.BWCost, ColorCost = mapFrom.ColorCost };
            else
                viewModel = new AdvancedPricingActivityViewModel { PaperSizeId = mapFrom.PaperSizeId };

            // Map the rest of the providered properties
            SafeMapper.Map(mapFrom, viewModel);

            // Get the title of the activity
            viewModel.Title = Localization.GetLocalizedString("advanced", "embedded", $"E{embeddedId}", config.Lang, embeddedName);
            // The title is looked up per device with the embedded name as the final argument, in
            // the configuration's language; config must not be null.
            return viewModel;
        }

        /// <summary>
        /// Must stay in step with ToViewModel: Copy maps to the simple partial, everything else to
        /// the advanced one.
        /// </summary>
        public static string ViewName(Activity activity)
        {
            if (activity.ActivityType == ActivityTypes.Copy)
                return "Embedded/Activities/_SimplePricingActivity";

            return "Embedded/Activities/_AdvancedPricingActivity";
        }
    }
}
