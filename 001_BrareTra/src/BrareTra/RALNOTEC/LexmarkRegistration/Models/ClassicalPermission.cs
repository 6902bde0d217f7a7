/*
 * Maps the permission group held in Constants.PermissionGroup to a list of function access names.
 * Both methods switch on that same value and compare it exactly and case-sensitively against
 * "Local" and "Network". Any other value, null included, yields a one-element array holding a
 * message string rather than permission names, so callers cannot detect that case by checking for
 * an empty array.
 */
using BrareTra.Common;
using BrareTra.RALNOTEC.LexmarkRegistration.Enums;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class ClassicalPermission
    {

        // Returns the classical permissions based on the selected permission group.
        public string[] GetFAC()
        {
            string[] ret;

            // For example, "Local" yields three names and "Network" yields eleven.
            switch (Constants.PermissionGroup)
            {
                case "Local":
                    ret = new[] { "FAC_COPY_FUNCTION_COLOR", "FAC_COPY_FUNCTION_BLACK_AND_WHITE", "FAC_FUNCTION_ACCESS_COPIER" };
                    break;
                case "Network":
                    ret = new[] { "FAC_FUNCTION_ACCESS_COLOR_FAX_SERVER", "FAC_FUNCTION_ACCESS_BLACK_AND_WHITE_FAX_SERVER", "FAC_FUNCTION_ACCESS_COLOR_PRINTING", "FAC_FUNCTION_ACCESS_BLACK_AMD_WHITE_PRINTING",
                                    "FAC_DESTINATION_FAX_CLIENT","FAC_DESTINATION_FAX_SERVER", "FAC_DESTINATION_EMAIL", "FAC_DESTINATION_FTP", "FAC_DESTINATION_NETWORK_PROFILE", "FAC_APPLICATION_ACCESS", "FAC_FUNCTION_ACCESS_USB_DIRECT"};
                    break;
                default:
                    ret = new[] { "No policy groups seleted." };
                    break;
            }

            return ret;
        }

        public string[] GetFunctionAccessFAC()
        {
            string[] list;

            // Several entries here end in a bracketed suffix that is kept as part of the string;
            // "Local" gives six entries and "Network" gives ten.
            switch (Constants.PermissionGroup)
            {
                case "Local":
                    list = new[] { "FAC_FUNCTION_ACCESS_COPIER", "FAC_FUNCTION_ACCESS_FAX[s*]", "FAC_FUNCTION_ACCESS_SCAN[s+]",
                                    "FAC_FUNCTION_ACCESS_PRINT_RELEASE[s+]", "FAC_FUNCTION_ACCESS_USB_PRINT[s*]", "FAC_FUNCTION_ACCESS_USB_SCAN[s*]"};
                    break;
                case "Network":
                    list = new[] {"FAC_FUNCTION_ACCESS_SUBMIT_JOB", "FAC_FUNCTION_ACCESS_JOB_HISTORY[s*]",
                                "FAC_FUNCTION_ACCESS_REMOTE_MANAGEMENT[s*]", "FAC_FUNCTION_ACCESS_FAX_SERVER[s*]",
                                "FAC_FUNCTION_ACCESS_USB_DIRECT[s*]", "FAC_HOLD_JOB_PROCESSING[s*]", "FAC_RESUME_JOB[s*]",
                                "FAC_CANCEL_JOB[s*]", "FAC_CANCEL_OWN_JOB[s*]", "FAC_PRINT_BANNER_PAGES[s*]"};
                    break;
                default:
                    list = new[] { "No policy groups seleted." };
                    break;
            }
            return list;
        }
    }
}
