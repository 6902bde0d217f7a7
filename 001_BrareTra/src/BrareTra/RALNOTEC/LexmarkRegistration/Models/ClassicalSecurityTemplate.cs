/*
 * Builds security template markup for the device as plain strings. GetTemplate wraps three private
 * pieces in an auth-template-map root that has two security-object sections. GetUMgroup and
 * GetAuthzName each return one security-object section whose content depends on
 * Constants.SessionIdRequired and, through GetPermissionSet, on Constants.PermissionGroup.
 * Bracketed tokens such as [lt], [gt], [sl], [sp], [w*] and [s*] appear beside literal angle
 * brackets, and every string is returned exactly as written with no escaping or validation, so an
 * edit has to follow the token forms already used around it.
 */
using System;
using BrareTra.Common;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class ClassicalSecurityTemplate
    {
        /// <summary>
        /// Fixed content that GetTemplate places first inside the UserGroupMapping section; nothing
        /// in it depends on state.
        /// </summary>
        private string GetSASAPinRulesContent()
        {
            return "<SASAPinRulesManager[sp[ rules=\"SASA:Pin\" authRequired=\"SASAServiceGroup\"[gt][lt]/SASAPinRulesManager[sp[gt]";
        }

        /// <summary>
        /// Fixed text for three user groups, Log_Out, Login_Default and SASAServiceGroup, each with
        /// a CDATA condition on ea; GetTemplate appends it right after the PIN rules content.
        /// </summary>
        private string GetUserGroupMappingContent()
        {
            // Because this is a verbatim string, each doubled quote comes out as a single quote
            // character in the result.
            return @"<UserGroupMapping PersistencyGroup=""Lexmark_Internal_Group_Security_Template"" PersistencyContext=""Security"" static[s*]=""true""[gt]<userGroup[sp]groupId=""Log_Out""[gt]<userBased[sp][sl][gt]<![CDATA[[t*]ea.toLowerCase() === ""guest""]]><[sl]userBased[gt][lt]<[sl]userGroup[gt]<userGroup[sp]groupId=""Login_Default""[gt]<userBased[sp][sl][gt]<![CDATA[[t*]ea.toLowerCase() !== ""guest""]]><[sl]userBased[gt][lt]<[sl]userGroup[gt]<userGroup[sp]groupId=""SASAServiceGroup""[gt]<userBased[sp][sl][gt]<![CDATA[[t*]ea.toLowerCase() !== ""guest""]]><[sl]userBased[gt][lt]<[sl]userGroup[gt][lt][sl]UserGroupMapping[gt]";
        }

        /// <summary>
        /// Three Authzname entries that all reference No_Functional_Access, followed by Local and
        /// Network PermissionSet lists. These lists are written out here and not taken from
        /// ClassicalPermission, so changing one place does not change the other.
        /// </summary>
        private string GetAuthzNameContent()
        {
            return @"[lt]Authzname[sp]name=""FAC_PA_UG_SASA_Log_Out""[gt][lt]permissionSetRef[sp]name=""No_Functional_Access""/[gt][lt][sl]Authzname[gt]" +
        @"[lt]Authzname[sp]name=""FAC_PA_UG_SASA_Login_Default_(Default)[s*]""[gt][lt]permissionSetRef[sp]name=""No_Functional_Access""/[gt][lt][sl]Authzname[gt]" +
        @"[lt]Authzname[sp]name=""FAC_PA_UG_SASA_SASAServiceGroup[s*]""[gt][lt]permissionSetRef[sp]name=""No_Functional_Access""/[gt][lt][sl]Authzname[gt]" +
        @"[lt]PermissionSet[sp]name=""FAC_PA_PG_Local_Permissions""[gt][lt]permission[sp]function=""FAC_COPY_FUNCTION_COLOR""/[gt][lt]permission[sp]function=""FAC_COPY_FUNCTION_BLACK_AND_WHITE""/[gt][lt]permission[sp]function=""FAC_FUNCTION_ACCESS_COPIER""/[gt][lt][sl]PermissionSet[gt][lt]PermissionSet[sp]name=""FAC_PA_PG_Network_Permissions""[gt][lt]permission[sp]function=""FAC_FUNCTION_ACCESS_COLOR_FAX_SERVER""/[gt][lt]permission[sp]function=""FAC_FUNCTION_ACCESS_BLACK_AND_WHITE_FAX_SERVER""/[gt][lt]permission[sp]function=""FAC_FUNCTION_ACCESS_COLOR_PRINTING""/[gt][lt]permission[sp]function=""FAC_FUNCTION_ACCESS_BLACK_AMD_WHITE_PRINTING""/[gt][lt]permission[sp]function=""FAC_DESTINATION_FAX_CLIENT""/[gt][lt]permission[sp]function=""FAC_DESTINATION_FAX_SERVER""/[gt][lt]permission[sp]function=""FAC_DESTINATION_EMAIL""/[gt][lt]permission[sp]function=""FAC_DESTINATION_FTP""/[gt][lt]permission[sp]function=""FAC_DESTINATION_NETWORK_PROFILE""/[gt][lt]permission[sp]function=""FAC_APPLICATION_ACCESS""/[gt][lt]/PermissionSet[gt]";

        }

        //Returns the classical security template.

        public string GetTemplate()
        {
            // The order of the pieces matters: the PIN rules come before the user group mapping
            // inside the first security-object, and the Authzname section follows it. The
            // timestamp attribute is a fixed literal, not the current time.
            return "<auth-template-map version=\"1.0\"[s+]timestamp=\"2015-10-21T20:46:12.933Z\">" +

                "<security-object type=\"UserGroupMapping\" static=\"true\">" +
                GetSASAPinRulesContent() +
                GetUserGroupMappingContent() +
                "</security-object>" +

                "<security-object type=\"Authzname\">" +
                GetAuthzNameContent() +
                "</security-object>" +
                "</auth-template-map>";

        }

        /// <summary>
        /// Returns one UserGroupMapping security-object holding Log_In, Log_Out and
        /// SASAServiceGroup groups, followed by a BrareTra_Profile group.
        /// </summary>
        public string GetUMgroup()
        {
            string content;
            // The "Yes" branch and the default branch build identical text, since the extra + ""
            // adds nothing, so the result does not depend on SessionIdRequired.
            switch(Constants.SessionIdRequired)
            {
                case "Yes":
                    // The [user_id] text is left literally in the condition; nothing here
                    // substitutes a value for it, so any replacement has to be done on the
                    // returned string.
                    content = @"[lt]userGroup[sp]groupId=""BrareTra_Profile""[gt][lt]userBased[sp][sl][gt]<![CDATA[" +
                        "[w*](ea.toLowerCase()[s*]=[s*]\"guest\")[s*]&&[s*]((pa.externalcardid[s*]==[s*]\"[user_id]\")[s*]"+"" +
                        "||[s*](pa.externalcardid[s*]==[s*]dc))[w*]" +
                        "]]><[sl]userBased[gt][lt][sl]userGroup[gt]";
                    break;
                default:
                    content = @"[lt]userGroup[sp]groupId=""BrareTra_Profile""[gt][lt]userBased[sp][sl][gt]<![CDATA[" +
                        "[w*](ea.toLowerCase()[s*]=[s*]\"guest\")[s*]&&[s*]((pa.externalcardid[s*]==[s*]\"[user_id]\")[s*]" +
                        "||[s*](pa.externalcardid[s*]==[s*]dc))[w*]" +
                        "]]><[sl]userBased[gt][lt][sl]userGroup[gt]";
                    break;
            }
            // The chosen profile group is inserted last, inside the CDATA block that is opened
            // before Log_In and closed just before the section's end token.
            return "[lt]security-object[sp]type=\"UserGroupMapping\"[s+]PersistencyGroup=\"Lexmark_Internal_Group_Security_Template\"[s+]PersistencyContext=\"Security\"[s+]static=\"true\"[gt]" +
                    "[lt]![CDATA[" +
                    "[w*]<userGroup[s+]groupId=\"Log_In\"[gt]<userBased[gt]<![CDATA[[w*]ea.toLowerCase() === \"guest\"[w*]]]><[sl]userBased[gt][lt][sl]userGroup[gt]" +
                    "[w*]<userGroup[s+]groupId=\"Log_Out\"[gt]<userBased[gt]<![CDATA[[w*]ea.toLowerCase() !== \"guest\"[w*]]]><[sl]userBased[gt][lt][sl]userGroup[gt]" +
                    "[w*]<userGroup[s+]groupId=\"SASAServiceGroup\"[gt]<userBased[gt]<![CDATA[[w*]ea.toLowerCase() !== \"guest\"[w*]]]><[sl]userBased[gt][lt][sl]userGroup[gt]" +
                    "[w*]" + content +
                    "[w*]]]>"+
                    "[lt]/security-object[gt]";

        }

        //Returns the authorization content for the classical security template

        public string GetAuthzName()
        {
            // Builds an Authzname section from fixed entries and then appends
            // GetPermissionSet(Constants.SessionIdRequired), which adds a permission set only when
            // that value is "No". The CDATA opened at the start is closed after the section's end
            // token, so the final "]]>" comes after the section.
            return "[lt]security-object[sp]type=\"Authzname\"[gt]<![CDATA[[w*]" +
                "[sl]Authzname[gt]" +
                "[w*][lt]Authzname[s+]name=\"FAC_PA_UG_BrareTra_Profile\"[gt]" +
                    "[lt]extendedAcl/[gt]"+

                "<Authzname[s+]name=\"FAC_PA_UG_SASA_Log_Out\"[gt]" +
                    "[w*]<extendedAcl[s+]permissionRef=\"Function(xx)\"[gt]" +
                    "[s+]<expr[gt]ea.upn=\"[user_id]\" || ea.homedir=\"[user_id]\""+

                    "[s*]|[wbs]||[wbs]*[wbs]*/userName=\\\"[user_id]\\\"[wbs]*[wbs]*[wbs]*/A0\" and echo.Attributes.ea.userSessionId=\"****\" and echo.Attributes.ea.authenticationKey=\"****\"[\\sl]/expr[gt]"+
                    "</extendedAcl[gt]" +
                    "[w*]<permissionSetRef[s+]name=\"No_Functional_Access\"/[gt]" +
                "[lt][sl]Authzname[gt]" +
                "[lt]PermissionSet[s+]name=\"Action_(xx)\"[gt]" +
                    "[w*]<permission[s+]function=\"FAC_FUNCTION_ACCESS_ACTIONS\"/>" +
                    "[w*]<permission[s+]function=\"FAC_USER_INTERFACE_ACTIONS\"/>" +
                    "[w*]<permission[s+]function=\"FAC_USER_INTERFACE_SOLUTION_CONTROL\"/>" +
                "[lt][sl]PermissionSet[gt]" +

                "[w*][lt]Authzname[s+]name=\"FAC_PA_UG_SASA_Login_Default_(Default)[s*]\"/[gt]"+
                   "[w*]<extendedAcl[s+]permissionRef=\"Function(xx)\"[gt]" +
                    "[s][s][s]<expr[gt]\\Guest \\@ %m\\[lt][sl]expr[gt]"+
                    "[w*]</extendedAcl[gt]" +
                    "[w*]<permissionSetRef[s+]name=\"No_Functional_Access\"/[gt]" +
                "[lt][sl]Authzname[gt]" +

                "[w*][lt]Authzname[s+]name=\"FAC_PA_UG_SASA_SASAServiceGroup[s*]\"[gt]"+
                    "[w*]<extendedAcl[s+]permissionRef=\"Action_(xx)\"[gt]" +
                    "[s][s][s]<expr[gt]\\Admin \\@ %m[lt][sl]expr[gt]" +
                    "[w*]</extendedAcl[gt]" +
                    "[w*]<permissionSetRef[s+]name=\"No_Functional_Access\"/[gt]" +
                "[lt][sl]Authzname[gt]" +
                GetPermissionSet(Constants.SessionIdRequired) +

                "[lt]/security-object[gt]" +
                "]]>";
        }

        /// <summary>
        /// All comparisons are exact and case-sensitive. If req is "No" and PermissionGroup is
        /// "Network", the Network set is returned. If req is "No" and the group has any other
        /// value, null included, the Local set is returned. Any other req, null included, returns
        /// an empty string.
        /// </summary>
        private string GetPermissionSet(String req)
        {
            if(req == "No")
            {
                if(Constants.PermissionGroup == "Network")
                {
                    // This Network list has twelve names; unlike the one in GetAuthzNameContent,
                    // it includes USB_PRINT and USB_SCAN.
                    return "[w*][lt]PermissionSet[s+]name=\"PA_PG_Network_Permissions\"[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_COLOR_FAX_SERVER\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_BLACK_AND_WHITE_FAX_SERVER\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_COLOR_PRINTING\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_BLACK_AMD_WHITE_PRINTING\"/[gt]" +

                        "[w*][lt]permission[s+]function=\"FAC_DESTINATION_FAX_CLIENT\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_DESTINATION_FAX_SERVER\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_DESTINATION_EMAIL\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_DESTINATION_FTP\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_DESTINATION_NETWORK_PROFILE\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_APPLICATION_ACCESS\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_USB_PRINT\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_USB_SCAN\"/[gt]" +


                        "[w*][lt][sl]PermissionSet[gt][w*]";
                }
                else
                {
                    // Holds the same three names as the Local list of ClassicalPermission.GetFAC,
                    // but the set is named Local_Permissions here.
                    return "[w*][lt]PermissionSet[s+]name=\"Local_Permissions\"[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_COPY_FUNCTION_COLOR\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_COPY_FUNCTION_BLACK_AND_WHITE\"/[gt]" +
                        "[w*][lt]permission[s+]function=\"FAC_FUNCTION_ACCESS_COPIER\"/[gt]" +

                        "[w*][lt]/PermissionSet[gt][w*]";
                }
            }
            else { return ""; }
        }
    }
}
