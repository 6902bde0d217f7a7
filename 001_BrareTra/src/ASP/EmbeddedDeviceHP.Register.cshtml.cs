namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Helpers;
    using WebGrease;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDeviceHP/Register.cshtml")]
    public class _Views_EmbeddedDeviceHP_Register_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP.RegisterViewModel>
    {


        public _Views_EmbeddedDeviceHP_Register_cshtml()
        {
        }

        public override void Execute()
        {

            
            #line 1 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
  
    Html.SetTab(string.Empty);
    Layout = dtechFrontEnd.EmbedPages ? "~/Views/Shared/_BlankPage.cshtml" : "~/Views/Shared/_Layout.cshtml";

    dtechJavaScript.Require("AddScript");

            
            #line default
            #line hidden
WriteLiteral("        <!-- Main content -->\r\n        <section class=\"content\">\r\n    \r\n");


WriteLiteral("\r\n");


WriteLiteral("\r\n");









            
            #line 17 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.RenderTitle("Register an HP Embedded Device"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    \r\n    <div class=\"row\">\r\n        <form role=\"form\" method=\"post\" id=\"i" +
"tasyncsubmit-form\">\r\n            <div class=\"col-md-6\">\r\n                <div class" +
"=\"box\">\r\n                    <div class=\"box-body\">\r\n                        <" +
"div class=\"form-group\">\r\n\r\n\r\n");


            
            #line 30 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.LabelFor(m => m.Device.Name));

            
            #line default
            #line hidden
WriteLiteral("                <span class=\"text-danger\">*</span> \r\n");


            
            #line 31 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
               
    string deviceName = Html.ValueFor(m => m.Device.Name);
    deviceName = string.IsNullOrEmpty(deviceName) ? Url.GetUrlParameter("machineName") : deviceName;
    object inputControlsHtmlAttributes = new
    {
        @class = "form-control",
        @placeholder = "Enter a valid device name",
        @id = "Device_Name",
        autofocus = true,
        maxlength = "250",
        @ng_init = "Device.Name = " + HttpUtility.JavaScriptStringEncode(deviceName, true),
        @ng_value = "Device.Name",
        @spellcheck = "false"
    };
    

            
            #line default
            #line hidden
WriteLiteral("                ");


            
            #line 44 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.RevalidatingTextBoxFor(m => m.Device.Name, dtrApiSync.Instance.MachineNameAvailable, 500, inputControlsHtmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                ");


WriteLiteral("\r\n                <div class=\"alert alert-danger text-sm\" role=\"alert\" data-ng-disp" +
"lay=\"true\" data-ng-show=\"nameValidation()\">{{nameValidation()}}</div>\r\n");


            
            #line 48 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
               
    inputControlsHtmlAttributes = new
    {
        @class = "form-control",
        @placeholder = "State the room number or location of this device",
        @id = "Device_Location",
        autofocus = true,
        maxlength = "250",
        @spellcheck = "false"
    };

            
            #line default
            #line hidden
WriteLiteral("                <div class=\"row top-buffer\">\r\n                    <div class=\"c" +
"ol-md-12\">\r\n");


            
            #line 60 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.LabelFor(m => m.Device.Location));

            
            #line default
            #line hidden
WriteLiteral("                <span class=\"text-danger\">*</span>\r\n");


            
            #line 61 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.TextBoxFor(m => m.Device.Location, inputControlsHtmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral(@"                    </div>
                </div>

                    </div>
                    
                    </div>
                </div>
            </div>

            <div class=""col-md-6"">
                <div class=""box box-danger"">
                    <div class=""box-header with-border"">
                        <h3 class=""box-title"">Set HP Embedded Admin Password</h3>
                        <div class=""box-tools pull-right"">
                            <button type=""button"" class=""btn btn-box-tool"" data-widget=""collapse""><i class=""fa fa-minus""></i></button>
                        </div>
                    </div>
                    <div class=""box-body"">


                        <div class=""form-group"">
 
");


WriteLiteral(@"
                <div class=""row top-buffer"">
                    <div class=""col-md-6"">
                        <div class=""checkbox"">
");


WriteLiteral("                            <label>\r\n");


            
            #line 85 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
                                   Write(Html.CheckBoxFor(m => m.UpdateAdminPw, new { @ng_init = @"UpdateAdminPw.value = '" + Model.Device.UpdateAdminPw.ToString().ToLower() + @"'" }));

            
            #line default
            #line hidden
WriteLiteral(" Update HP Device Admin Password\r\n                            </label>\r\n   " +
"                     </div>\r\n                    </div>\r\n");


WriteLiteral("               </div>\r\n");


WriteLiteral("                <div class=\"clearfix bottom-buffer\"></div>\r\n                <div d" +
"ata-ng-show=\"UpdateAdminPw.value\">\r\n\r\n");


WriteLiteral(@"                    <!-- HP PW Box -->
                    <div class=""row top-buffer"">
                        <div class=""col-md-12 form-inline"">
                           

");


            
            #line 110 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.LabelFor(m => m.Device.AdminPw, new { @class = "col-md-5" }));

            
            #line default
            #line hidden
WriteLiteral("                \r\n");


            
            #line 112 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
               
    inputControlsHtmlAttributes = new
    {
        @id = "Device_AdminPw",
        @autocomplete = "new-password",
        @class = "form-control",
        @ng_maxlength = "250"
    };

            
            #line default
            #line hidden
WriteLiteral("                              \r\n");


            
            #line 120 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.PasswordFor(m => m.Device.AdminPw, inputControlsHtmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 121 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.RenderMessageFor(m => m.Device.AdminPw));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n                        <div class=\"col-md-12 for" +
"m-inline top-buffer\">\r\n");


            
            #line 124 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.LabelFor(m => m.Device.AdminPwConf, new { @class = "col-md-5" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 125 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
               
    inputControlsHtmlAttributes = new
    {
        @id = "Device_AdminPwConf",
        @autocomplete = "new-password",
        @class = "form-control",
        @ng_maxlength = "250"
    };

    inputControlsHtmlAttributes = Html.MergeHtmlAttributesForValidation(m => m.Device.AdminPwConf, inputControlsHtmlAttributes);
            
            #line default
            #line hidden
WriteLiteral("                        \r\n");


            
            #line 133 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.PasswordFor(m => m.Device.AdminPwConf, inputControlsHtmlAttributes));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 134 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.RenderMessageFor(m => m.Device.AdminPwConf));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n                    </div>\r\n                    <" +
"!-- HP PW Box -->\r\n\r\n");


WriteLiteral(@"

                </div>

                    </div>
                  </div>
                </div>
            </div>






            <div class=""col-md-6"">
                <div class=""box box-danger"">
                    <div class=""box-body"">


                        <div class=""pull-right"">
                            <button class=""btn btn-success pull-right"" type=""submit"" data-ng-disabled=""!f.$valid || (UpdateAdminPw.value && (!Device_AdminPw" +
@".value || !Device_AdminPwConf.value))"">Save HP Embedded Device</button>
                        </div>
                    </div>
                </div>
                <!-- /.box-body -->
                </div>
            </div>
       </form>
    </div>
    
    </section>
");


            
            #line 215 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.PartialView("~/Views/EmbeddedDeviceHP/_BackToHardwareSetup.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 216 "..\..\Views\EmbeddedDeviceHP\Register.cshtml"
Write(Html.PartialView("~/Views/Application/_ProcessingDropupModal.cshtml"));

            
            #line default
            #line hidden
WriteLiteral(@"

<script>
    var f;
    $(function () {
        f = $(""#itasyncsubmit-form"");
        $(""#itasyncsubmit-form"").intelliformasync({ showProgressModal: true, showAlertModal: true });
    });
</script>");


        }
    }
}
#pragma warning restore 1591
