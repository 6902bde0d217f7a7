#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.CodeDom.Compiler;
    using System.Text;
    using System.Security;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.Owin.Security;
    using Microsoft.CSharp.RuntimeBinder;
    using RazorGenerator.Mvc;
    using BrareTra;
    using BrareTra.Web.Html;
    using BrareTra.Web.Infrastructure;
    using BrareTra.RALNOTEC.BLL;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    
    [PageVirtualPath("~/Views/Setup/SetLicensing.cshtml")]
    #line hidden
    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    public partial class _Views_Setup_SetLicensing_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Setup.SetLicensingViewModel>
    {

        static _Views_Setup_SetLicensing_cshtml()
        {
        }
        public _Views_Setup_SetLicensing_cshtml()
                : base()
        {
        }

        public override void Execute()
        {

            
            #line 2 "..\..\Views\Setup\SetLicensing.cshtml"
  
    ViewBag.Title = "Licensing Setup Step 1 of 4";
    var getHyperlink = new Func<string, string, string>((format, fileName) => String.Format(format, fileName) + "\r\n");
    var description = String.Format(BrareTra.Web.PA7WebHelper.Localization.GetString("PAProductWasNotLicensed"), BrareTra.Web.AppLib.BrareTraProduct.Application.ProductName, "\r\n");
    var enterLicenseCode = "only the first 4 characters of each section";
    var syncControllerTimeZone = Url.GetSyncControllerTimeZoneHyperlink("licensing");

            
            #line default
            #line hidden



WriteLiteral("\r\n<div>\r\n    <h1>");



            
            #line 11 "..\..\Views\Setup\SetLicensing.cshtml"
WriteLiteral(BrareTra.Web.PA7WebHelper.Localization.GetString("titleLicenseSetup"));

            
            #line default
            #line hidden
WriteLiteral("</h1>\r\n</div>\r\n\r\n\r\n");




            
            #line 21 "..\..\Views\Setup\SetLicensing.cshtml"
Write(Html.HiddenFor(model => model.ServerId));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");



WriteLiteral("<div class=\"form-group\">\r\n    <div class=\"alert\" style=\"border-color:red;\">\r\n" +
"        ");



            
            #line 25 "..\..\Views\Setup\SetLicensing.cshtml"
   Write(new HtmlString(description));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    \r\n    <label class=\"form-text\">");



            
            #line 27 "..\..\Views\Setup\SetLicensing.cshtml"
                        Write(BrareTra.Web.PA7WebHelper.Localization.GetString("enterFirstLicCode"));

            
            #line default
            #line hidden
WriteLiteral("<label class=\"form-text\">");



            
            #line 27 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                 Write(enterLicenseCode);

            
            #line default
            #line hidden
WriteLiteral("</label>&nbsp;</label>\r\n    ");



WriteLiteral("\r\n    <div class=\"row form-group\">\r\n        <div class=\"col-md-4\">\r\n    " +
"        ");


            
            #line 30 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(Html.TextBoxFor(model => model.LicenseCode1, new
       {
           autofocus = "autofocus",
           @class = "form-control",
           id = "LicenseCode1",
           maxlength = 4,
           placeholder = "License Code 1",
           required = "required"
       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n");



WriteLiteral("    <div class=\"row form-group\">\r\n        <div class=\"col-md-7\">\r\n           " +
" ");


            
            #line 42 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(Html.TextBoxFor(model => model.LicenseCode2, new
       {
           autofocus = "autofocus",
           @class = "form-control",
           id = "LicenseCode2",
           maxlength = 19,
           pattern = "[0-9a-zA-Z]+",
           placeholder = "License Code 2"
       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <br />\r\n\r\n    <div class=\"form-group\">\r\n   " +
"     <label class=\"form-text\">");


            
            #line 55 "..\..\Views\Setup\SetLicensing.cshtml"
                        Write(BrareTra.Web.PA7WebHelper.Localization.GetString("enterSecondLicCode"));

            
            #line default
            #line hidden
WriteLiteral(" </label>&nbsp;</label>\r\n    </div>\r\n\r\n    <div class=\"row form-group\">\r\n     " +
"   <div class=\"col-md-7\">\r\n            ");


            
            #line 58 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(Html.TextBoxFor(model => model.LicenseCode3, new
       {
           autofocus = "autofocus",
           @class = "form-control",
           id = "LicenseCode3",
           maxlength = 7,
           pattern = "[a-zA-Z]+",
           placeholder = "License Code 3"
       }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n\r\n\r\n");



WriteLiteral("    <div class=\"form-group\">\r\n");



WriteLiteral("        ");



            
            #line 70 "..\..\Views\Setup\SetLicensing.cshtml"
         if (Model.LicenseFileData != null && Model.Expiration != null && Model.Expiration < DateTime.Now)
        {
            

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(new HtmlString(String.Format(BrareTra.Web.PA7WebHelper.Localization.GetString("PAProductLicenseExpirationWarning"), BrareTra.Web.AppLib.BrareTraProduct.Application.ProductName)));

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                                                                                 

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                                                                                                         
        }

            
            #line default
            #line hidden
            
            #line 74 "..\..\Views\Setup\SetLicensing.cshtml"
         if (Model.LicenseFileData != null && Model.Supportablility != null && Model.Supportablility < DateTime.Now)
        {

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(new HtmlString(String.Format(BrareTra.Web.PA7WebHelper.Localization.GetString("PAProductSupportServiceExpired"), BrareTra.Web.AppLib.BrareTraProduct.Application.ProductName)));

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                                                                                    

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                                                                                                            
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n\r\n");



WriteLiteral("    <div class=\"form-group\">\r\n        <p>\r\n           ");


            
            #line 79 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(Html.HiddenFor(m => m.LicenseFileData));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </p>\r\n");


            
            #line 81 "..\..\Views\Setup\SetLicensing.cshtml"
         if (!Model.SyncRequired)
        {

            
            #line default
            #line hidden
WriteLiteral("            <p><label class=\"control-label\">");


            
            #line 83 "..\..\Views\Setup\SetLicensing.cshtml"
                                        Write(String.Format(BrareTra.Web.PA7WebHelper.Localization.GetString("PAProductConfigFileRenewProceed"), BrareTra.Web.AppLib.BrareTraProduct.Application.ProductName));

            
            #line default
            #line hidden
WriteLiteral("</label></p>\r\n");


            
            #line 84 "..\..\Views\Setup\SetLicensing.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n\r\n    <div class=\"box-body box-profile\">\r\n");


            
            #line 87 "..\..\Views\Setup\SetLicensing.cshtml"
         if (!Model.IsLicensed)
        {

            
            #line default
            #line hidden
            
            #line 89 "..\..\Views\Setup\SetLicensing.cshtml"
       Write(new HtmlString(getHyperlink(BrareTra.Web.PA7WebHelper.Localization.GetString("PAProductNeedNewLicenseCode_link"), "https://portal.braretra.com/manage-purchases/renew-subscription")));

            
            #line default
            #line hidden
WriteLiteral("            <br />\r\n            <br />\r\n            <input type=\"button\" value=\"");



            
            #line 92 "..\..\Views\Setup\SetLicensing.cshtml"
                                    Write(BrareTra.Web.PA7WebHelper.Localization.GetString("licenseFileManualUpdateButtonCaption"));

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-block btn-default btn-sm\" onclick=\"location.href=\'");



            
            #line 92 "..\..\Views\Setup\SetLicensing.cshtml"
                                                                                                                                                     Write(Url.Action("SetLicensingManual", "Setup", new { backurl = Request.QueryString["RedirectTo"] }));

            
            #line default
            #line hidden
WriteLiteral("\'\">\r\n");


            
            #line 93 "..\..\Views\Setup\SetLicensing.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n");




            
            #line 111 "..\..\Views\Setup\SetLicensing.cshtml"
Write(new HtmlString(syncControllerTimeZone));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");




            
            #line 114 "..\..\Views\Setup\SetLicensing.cshtml"
Write(Html.Partial("pQueueViewSetupActionPanel", new ASP.pQueueViewSetupActionPanelViewModel { ActionName = "SetLicensing" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");





            WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/x-handlebars-template\"");

WriteLiteral(" id=\"uploadLicense\"");

WriteLiteral(">\r\n    ");

            
            #line 118 "..\..\Views\Setup\SetLicensing.cshtml"
Write(LicenseSetupLibrary.GetLicenseFileUploaderControl());

            
            #line default
            #line hidden
WriteLiteral("\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
