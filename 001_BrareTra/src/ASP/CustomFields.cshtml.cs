#pragma warning disable 1591
// There is no namespace in a .cshtml file
// Create the namespace from %srcroot% form %view path%
namespace ASP
{
    #line 1 "..\C:/Dev/Vcs/Repos/RALMEVEL.Git/Source/Web/UI.Monolithic/Views/PendingJob/CustomFields.cshtml"

    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using BrareTra.RALNOTEC.Business;
    using BrareTra.RALNOTEC.Data;
    using BrareTra.RALNOTEC.Web.ViewModels.PendingJob;
    using BrareTra.Web.Filters;
    using BrareTra.Web.Infrastructure;
    using BrareTra.Web.ViewModels;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/CustomFields.cshtml")]
    public partial class _Views_PendingJob_CustomFields_cshtml : System.Web.Mvc.WebViewPage<BulkAddCustomFieldsViewModel>
    {
        public _Views_PendingJob_CustomFields_cshtml()
        {
        }
        public override void Execute()
        {

WriteLiteral("\r\n");

            
            #line 13 "..\..\Views\PendingJob\CustomFields.cshtml"
  
    Layout = null;
    var customFields = Model.Set as Set;
    if (customFields == null)
    {
        return;
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

#line 27 "..\..\Views\PendingJob\CustomFields.cshtml"
 using (Html.BeginForm("SaveCustomFields", "PendingJob", FormMethod.Post, new { id = "addCustomDataForm" }))
{
    
            #line default
            #line hidden
            #line 28 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.PA7Field(m => m.Set.CustomField1, "Custom1", "UI.App.JOBACCOUNT.CUSTOM1", false, maxChars: customFields.CustomField1Max, textHtml: new { autocomplete = "off" }));

            
            #line default
            #line hidden
            #line 29 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.PA7Field(m => m.Set.CustomField2, "Custom2", "UI.App.JOBACCOUNT.CUSTOM2", false, maxChars: customFields.CustomField2Max, textHtml: new { autocomplete = "off" }));

            
            #line default
            #line hidden
            #line 30 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.PA7Field(m => m.Set.CustomField3, "Custom3", "UI.App.JOBACCOUNT.CUSTOM3", false, maxChars: customFields.CustomField3Max, textHtml: new { autocomplete = "off" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    <div class=\"formFooter\">\r\n");

WriteLiteral("        <span>\r\n            <a href=\"\" class=\"k-button submitBtn\">");

            
            #line 33 "..\..\Views\PendingJob\CustomFields.cshtml"
                                               Write(Txt("UI.Shared.SAVE"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </span>\r\n        <span>\r\n            <a href=\"\" class=\"k-button" +
" cancelBtn\">");

            
            #line 36 "..\..\Views\PendingJob\CustomFields.cshtml"
                                                 Write(Txt("UI.Site.CANCEL"));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </span>\r\n    </div>\r\n");

            
            #line 38 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.Hidden("perDevice", this.Model.PrintDeviceID));

            
            #line default
            #line hidden
            #line 39 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.Hidden("JobId", this.Model.EncodedIds));

            
            #line default
            #line hidden
            #line 40 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.Hidden("device", this.Model.EncodedDeviceIds));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 41 "..\..\Views\PendingJob\CustomFields.cshtml"
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 42 "..\..\Views\PendingJob\CustomFields.cshtml"
}

            
            #line default
            #line hidden
        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
