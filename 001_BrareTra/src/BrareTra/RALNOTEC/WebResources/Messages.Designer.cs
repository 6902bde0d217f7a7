using System;

namespace BrareTra.RALNOTEC.WebResources {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SharedResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SharedResource() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.WebResources.SharedResource", typeof(SharedResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Add.
        /// </summary>
        public static global::System.String AddButtonText {
            get {
                return ResourceManager.GetString("AddButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to All.
        /// </summary>
        public static global::System.String AllText {
            get {
                return ResourceManager.GetString("AllText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to and.
        /// </summary>
        public static global::System.String AndText {
            get {
                return ResourceManager.GetString("AndText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Any.
        /// </summary>
        public static global::System.String AnyCompanyText {
            get {
                return ResourceManager.GetString("AnyCompanyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Any.
        /// </summary>
        public static global::System.String AnyText {
            get {
                return ResourceManager.GetString("AnyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to PrintVision 8.
        /// </summary>
        public static global::System.String ApplicationTitle {
            get {
                return ResourceManager.GetString("ApplicationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Back.
        /// </summary>
        public static global::System.String BackButtonText {
            get {
                return ResourceManager.GetString("BackButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Back to List.
        /// </summary>
        public static global::System.String BackToList {
            get {
                return ResourceManager.GetString("BackToList", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0} Color Pages.
        /// </summary>
        public static global::System.String BalanceColorPages {
            get {
                return ResourceManager.GetString("BalanceColorPages", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0} Mono Color Pages.
        /// </summary>
        public static global::System.String BalanceMonoColorPages {
            get {
                return ResourceManager.GetString("BalanceMonoColorPages", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0} Mono Pages.
        /// </summary>
        public static global::System.String BalanceMonoPages {
            get {
                return ResourceManager.GetString("BalanceMonoPages", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to N/A.
        /// </summary>
        public static global::System.String BalanceNone {
            get {
                return ResourceManager.GetString("BalanceNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0} Total Pages.
        /// </summary>
        public static global::System.String BalanceTotalPages {
            get {
                return ResourceManager.GetString("BalanceTotalPages", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Browse.
        /// </summary>
        public static global::System.String BrowseButtonText {
            get {
                return ResourceManager.GetString("BrowseButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cancel.
        /// </summary>
        public static global::System.String CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Change.
        /// </summary>
        public static global::System.String ChangeButtonText {
            get {
                return ResourceManager.GetString("ChangeButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Clear.
        /// </summary>
        public static global::System.String ClearButtonText {
            get {
                return ResourceManager.GetString("ClearButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Close.
        /// </summary>
        public static global::System.String CloseButtonText {
            get {
                return ResourceManager.GetString("CloseButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Yes.
        /// </summary>
        public static global::System.String ConfirmationButtonText {
            get {
                return ResourceManager.GetString("ConfirmationButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Yes, delete known references and remove them.
        /// </summary>
        public static global::System.String ContinueWithDeleteButtonText {
            get {
                return ResourceManager.GetString("ContinueWithDeleteButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Copy.
        /// </summary>
        public static global::System.String CopyButtonText {
            get {
                return ResourceManager.GetString("CopyButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to © {0} BrareTra. All rights reserved.
        /// </summary>
        public static global::System.String CopyRightLabelFormat {
            get {
                return ResourceManager.GetString("CopyRightLabelFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Create.
        /// </summary>
        public static global::System.String CreateButtonText {
            get {
                return ResourceManager.GetString("CreateButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to $.
        /// </summary>
        public static global::System.String CurrencySign {
            get {
                return ResourceManager.GetString("CurrencySign", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Custom Fields.
        /// </summary>
        public static global::System.String CustomFieldsHeading {
            get {
                return ResourceManager.GetString("CustomFieldsHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to /.
        /// </summary>
        public static global::System.String DateSeperator {
            get {
                return ResourceManager.GetString("DateSeperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Please wait.
        /// </summary>
        public static global::System.String DefaultBusyMessage {
            get {
                return ResourceManager.GetString("DefaultBusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Delete All.
        /// </summary>
        public static global::System.String DeleteAllButtonText {
            get {
                return ResourceManager.GetString("DeleteAllButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Delete.
        /// </summary>
        public static global::System.String DeleteButtonText {
            get {
                return ResourceManager.GetString("DeleteButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Are you sure you want to delete the data selected?.
        /// </summary>
        public static global::System.String DeleteMessage {
            get {
                return ResourceManager.GetString("DeleteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Delete Selected.
        /// </summary>
        public static global::System.String DeleteSelectedButtonText {
            get {
                return ResourceManager.GetString("DeleteSelectedButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Deregister.
        /// </summary>
        public static global::System.String DeregisterButtonText {
            get {
                return ResourceManager.GetString("DeregisterButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Disable.
        /// </summary>
        public static global::System.String DisableButtonText {
            get {
                return ResourceManager.GetString("DisableButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Done.
        /// </summary>
        public static global::System.String DoneButtonText {
            get {
                return ResourceManager.GetString("DoneButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Download.
        /// </summary>
        public static global::System.String DownloadButtonText {
            get {
                return ResourceManager.GetString("DownloadButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Edit.
        /// </summary>
        public static global::System.String EditButtonText {
            get {
                return ResourceManager.GetString("EditButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Edit Selected.
        /// </summary>
        public static global::System.String EditSelectedButtonText {
            get {
                return ResourceManager.GetString("EditSelectedButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Enable.
        /// </summary>
        public static global::System.String EnableButtonText {
            get {
                return ResourceManager.GetString("EnableButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cannot connect to the server.  Please check your network connection..
        /// </summary>
        public static global::System.String ErrorCannotConnectToDB {
            get {
                return ResourceManager.GetString("ErrorCannotConnectToDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid characters have been detected.  Please try again..
        /// </summary>
        public static global::System.String ErrorInvalidCharacters {
            get {
                return ResourceManager.GetString("ErrorInvalidCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to You are not authorized to {0} this resource..
        /// </summary>
        public static global::System.String ErrorNotAuthorized {
            get {
                return ResourceManager.GetString("ErrorNotAuthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to The requested resource was unable to be located..
        /// </summary>
        public static global::System.String ErrorNotFound {
            get {
                return ResourceManager.GetString("ErrorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to We apologize for the inconvenience, but an error has occurred.  If you continue to experience problems, please contact your system administrator..
        /// </summary>
        public static global::System.String ErrorServerError {
            get {
                return ResourceManager.GetString("ErrorServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to False.
        /// </summary>
        public static global::System.String FalseText {
            get {
                return ResourceManager.GetString("FalseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Security Profile.
        /// </summary>
        public static global::System.String FilterBySecurityProfileLabel {
            get {
                return ResourceManager.GetString("FilterBySecurityProfileLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to User Profile.
        /// </summary>
        public static global::System.String FilterByUserProfileLabel {
            get {
                return ResourceManager.GetString("FilterByUserProfileLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Find.
        /// </summary>
        public static global::System.String FindButtonText {
            get {
                return ResourceManager.GetString("FindButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to First.
        /// </summary>
        public static global::System.String FirstButtonText {
            get {
                return ResourceManager.GetString("FirstButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to A general error has occured.
        /// </summary>
        public static global::System.String GeneralApplicationError {
            get {
                return ResourceManager.GetString("GeneralApplicationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Settings.
        /// </summary>
        public static global::System.String GeneralSettingsHeading {
            get {
                return ResourceManager.GetString("GeneralSettingsHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Generate.
        /// </summary>
        public static global::System.String Generate {
            get {
                return ResourceManager.GetString("Generate", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to {0} - {1}.
        /// </summary>
        public static global::System.String GenericEditPageHeaderFormat {
            get {
                return ResourceManager.GetString("GenericEditPageHeaderFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to An error has occurred.  If you continue to encounter the same error, please contact the system administrator..
        /// </summary>
        public static global::System.String GenericErrorMessage {
            get {
                return ResourceManager.GetString("GenericErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Create Question.
        /// </summary>
        public static global::System.String GoCreateQuestionLinkText {
            get {
                return ResourceManager.GetString("GoCreateQuestionLinkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Last.
        /// </summary>
        public static global::System.String LastButtonText {
            get {
                return ResourceManager.GetString("LastButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Last Modified By.
        /// </summary>
        public static global::System.String LastModifiedByLabel {
            get {
                return ResourceManager.GetString("LastModifiedByLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Last Modified.
        /// </summary>
        public static global::System.String LastModifiedLabel {
            get {
                return ResourceManager.GetString("LastModifiedLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Set up has detected a294 problem where installing & setting up {0} software may not work properly..
        /// </summary>
        public static global::System.String LicenseErrorDireFormat {
            get {
                return ResourceManager.GetString("LicenseErrorDireFormat", resourceCulture);
            }
        }

        /// <summary>
        ///  Looks up a localized string similar to Set up has detected a potential problem where installing {0} software may not work properly..
        /// </summary>
        public static global::System.String LicenseErrorWarningFormat {
            get {
                return ResourceManager.GetString("LicenseErrorWarningFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Members.
        /// </summary>
        public static global::System.String MembersButtonText {
            get {
                return ResourceManager.GetString("MembersButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Next.
        /// </summary>
        public static global::System.String NextButtonText {
            get {
                return ResourceManager.GetString("NextButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to None selected.
        /// </summary>
        public static global::System.String NoneSelected {
            get {
                return ResourceManager.GetString("NoneSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No.
        /// </summary>
        public static global::System.String NoText {
            get {
                return ResourceManager.GetString("NoText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Off.
        /// </summary>
        public static global::System.String OffText {
            get {
                return ResourceManager.GetString("OffText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to OK.
        /// </summary>
        public static global::System.String OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to On.
        /// </summary>
        public static global::System.String OnText {
            get {
                return ResourceManager.GetString("OnText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Move selected item(s) down one item in the order..
        /// </summary>
        public static global::System.String OrderDown {
            get {
                return ResourceManager.GetString("OrderDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Move selected item(s) to the top in the order..
        /// </summary>
        public static global::System.String OrderFirst {
            get {
                return ResourceManager.GetString("OrderFirst", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Move selected item(s) to the bottom in the order..
        /// </summary>
        public static global::System.String OrderLast {
            get {
                return ResourceManager.GetString("OrderLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Move selected item(s) up one item in the order..
        /// </summary>
        public static global::System.String OrderUp {
            get {
                return ResourceManager.GetString("OrderUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Previous.
        /// </summary>
        public static global::System.String PreviousButtonText {
            get {
                return ResourceManager.GetString("PreviousButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Refresh this page.
        /// </summary>
        public static global::System.String RefreshPage {
            get {
                return ResourceManager.GetString("RefreshPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Register.
        /// </summary>
        public static global::System.String RegisterButtonText {
            get {
                return ResourceManager.GetString("RegisterButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Remove.
        /// </summary>
        public static global::System.String RemoveButtonText {
            get {
                return ResourceManager.GetString("RemoveButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Save.
        /// </summary>
        public static global::System.String SaveButtonText {
            get {
                return ResourceManager.GetString("SaveButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Set.
        /// </summary>
        public static global::System.String SetButtonText {
            get {
                return ResourceManager.GetString("SetButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Start.
        /// </summary>
        public static global::System.String StartButtonText {
            get {
                return ResourceManager.GetString("StartButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Stop.
        /// </summary>
        public static global::System.String StopButtonText {
            get {
                return ResourceManager.GetString("StopButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Success.
        /// </summary>
        public static global::System.String SuccessHeader {
            get {
                return ResourceManager.GetString("SuccessHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Test.
        /// </summary>
        public static global::System.String TestButtonText {
            get {
                return ResourceManager.GetString("TestButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to :.
        /// </summary>
        public static global::System.String TimeSeperator {
            get {
                return ResourceManager.GetString("TimeSeperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to to.
        /// </summary>
        public static global::System.String ToText {
            get {
                return ResourceManager.GetString("ToText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to True.
        /// </summary>
        public static global::System.String TrueText {
            get {
                return ResourceManager.GetString("TrueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to All Printers.
        /// </summary>
        public static global::System.String TypeaheadAllPrintersOption {
            get {
                return ResourceManager.GetString("TypeaheadAllPrintersOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to All Users.
        /// </summary>
        public static global::System.String TypeaheadAllUsersOption {
            get {
                return ResourceManager.GetString("TypeaheadAllUsersOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Matching {0} entries shown. Begin typing to filter the list..
        /// </summary>
        public static global::System.String TypeaheadTopMatchesOnlyMesgFormat {
            get {
                return ResourceManager.GetString("TypeaheadTopMatchesOnlyMesgFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to UnRegister.
        /// </summary>
        public static global::System.String UnRegisterButtonText {
            get {
                return ResourceManager.GetString("UnRegisterButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Update.
        /// </summary>
        public static global::System.String UpdateText {
            get {
                return ResourceManager.GetString("UpdateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Version.
        /// </summary>
        public static global::System.String VersionLabel {
            get {
                return ResourceManager.GetString("VersionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Warning.
        /// </summary>
        public static global::System.String WarningHeader {
            get {
                return ResourceManager.GetString("WarningHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Yes.
        /// </summary>
        public static global::System.String YesText {
            get {
                return ResourceManager.GetString("YesText", resourceCulture);
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class SharedErrorResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SharedErrorResource() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrareTra.RALNOTEC.WebResources.SharedErrorResource", typeof(SharedErrorResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to The field {0} must be a number.
        /// </summary>
        public static global::System.String ConversionError {
            get {
                return ResourceManager.GetString("ConversionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to The field {0} must be a string or array type with a maximum length of &apos;{1}&apos;..
        /// </summary>
        public static global::System.String RangeError {
            get {
                return ResourceManager.GetString("RangeError", resourceCulture);
            }
        }

    }
}
