/*
 * Turns an ActivityTypes value into the matching copy-audit domain activity, view model or Razor
 * view path, so callers can create, edit and render an activity from its type alone. All three
 * switches must list the same types: a type missing from one of them makes that method return
 * null. Most types become a SimpleActivityViewModel filled from the existing domain object, while
 * NCA goes through NCAActivityMapper keyed by the copier's DeviceID.
 */
using BrareTra.RALNOTEC.CopyAuditModels;
using System;

namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public abstract class ActivityHelper
    {
        /// <summary>
        /// Returns a new, empty domain object for the given type, or null if the type has no case
        /// here.
        /// </summary>
        public static Activity DomainModel(ActivityTypes activityType)
        {
            Activity activity = null;

            switch (activityType)
            {
                case ActivityTypes.Copy:
                    activity = new BWCopyActivity();
                    break;

                case ActivityTypes.Colour:
                    activity = new ColourCopyActivity();
                    break;

                case ActivityTypes.Fax:
                    activity = new FaxActivity();
                    break;

                case ActivityTypes.NCA:
                    activity = new NCAActivity();
                    break;

                case ActivityTypes.Print:
                    activity = new PrintActivity();
                    break;
            }

            return activity;
        }

        /// <summary>
        /// Builds the edit view model for an existing domain activity; mapFrom must not be null,
        /// because its Type is read before any case is chosen.
        /// </summary>
        public static ActivityViewModel ToViewModel(Copier copier, Activity mapFrom)
        {
            ActivityViewModel vmActivity = null;

            // Each case casts mapFrom with "as", so the object's runtime class has to match its
            // Type for the view model to receive it.
            switch (mapFrom.Type)
            {
                case ActivityTypes.Copy:
                    var a = new SimpleActivityViewModel(copier);
                    a.AssignExisting(mapFrom as BWCopyActivity);
                    vmActivity = a;
                    break;

                case ActivityTypes.Colour:
                    var b = new SimpleActivityViewModel(copier);
                    b.AssignExisting(mapFrom as ColourCopyActivity);
                    vmActivity = b;
                    break;

                case ActivityTypes.Fax:
                    var c = new SimpleActivityViewModel(copier);
                    c.AssignExisting(mapFrom as FaxActivity);
                    vmActivity = c;
                    break;

                case ActivityTypes.NCA:
                    // NCA activities use the mapper rather than SimpleActivityViewModel, and the
                    // mapper needs only the copier's DeviceID, not the whole copier.
                    var d = new NCAActivityMapper(copier.DeviceID).MapToModel(mapFrom as NCAActivity);
                    vmActivity = d;
                    break;

                case ActivityTypes.Print:
                    var e = new SimpleActivityViewModel(copier);
                    e.AssignExisting(mapFrom as PrintActivity);
                    vmActivity = e;
                    break;
            }

            return vmActivity;
        }

        public static string ViewName(ActivityTypes activityType)
        {
            switch (activityType)
            {
                case ActivityTypes.Copy:
                    return "~/Views/Copiers/CopyAudit/Activities/BWCopyActivity.cshtml";
                case ActivityTypes.Colour:
                    // Colour activities render with the same BWCopyActivity view as Copy.
                    return "~/Views/Copiers/CopyAudit/Activities/BWCopyActivity.cshtml";
                case ActivityTypes.Fax:
                    return "~/Views/Copiers/CopyAudit/Activities/FaxActivity.cshtml";
                case ActivityTypes.NCA:
                    return "~/Views/Copiers/CopyAudit/Activities/NCAActivity.cshtml";
                case ActivityTypes.Print:
                    return "~/Views/Copiers/CopyAudit/Activities/PrintActivity.cshtml";
                // A null view path tells the caller that no view exists for this type.
                default:
                    return null;
            }
        }
    }
}
