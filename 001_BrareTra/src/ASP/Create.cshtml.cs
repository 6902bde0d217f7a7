#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web;
    using System.Web.UI;
    using System.Web.Helpers;
    
    #line 1 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
    using BrareTra.RALNOTEC.Models;
    
    #line default
    #line hidden
    
    #line 2 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice;
    
    #line default
    #line hidden
    
    #line 3 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
    using BrareTra.Resources;
    
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDevice/Create.cshtml")]
    public class _Views_EmbeddedDevice_Create_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel>
    {
        #line hidden
        
        public _Views_EmbeddedDevice_Create_cshtml()
        {
        }
        
        #pragma warning disable 1591
        public override void Execute()
        {
            
            #line 7 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
  
    ViewBag.Title = "Create";

            
            #line default
            #line hidden
            WriteLiteral("<h2>Create</h2>\r\n\r\n");
            
            #line 11 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.Partial("_StatusMessage"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 13 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.UIValidationSummary("* " + @PA.FixTheErrorsInTheForm));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n");
            
            #line 15 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
 using (Html.BeginForm("Create", "EmbeddedDevice", FormMethod.Post, new { id = "createEmbeddedDeviceForm", @class = "ajaxSelectForm" }))
{
    
            
            #line default
            #line hidden
            
            #line 17 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 18 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.EmbeddedDeviceId));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 19 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.IsActive));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 20 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.DateCreated));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 21 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.CreatedBy));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 22 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.LastModified));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 23 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.LastModifiedBy));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 24 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.IsDeleted));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 25 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.PACode));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 26 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.EmbeddedDevice.PAType));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 27 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model=>model.ReturnURL));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 28 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model => model.PAType));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 29 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model => model.ButtonTypeClicked));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 30 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model => model.ModalId));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 31 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model => model.SelectedTabContainer));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 32 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.HiddenFor(model => model.FormType));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 33 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.UIHiddenWithModelError(m => m.PAType));

            
            #line default
            #line hidden
            WriteLiteral(@"
	<div class=""row"">
		<div class=""input-field col m4 s12"">
			<label for=""EmbeddedDevice_BrandId"" class=""col-form-label"">Brand</label>
			<select data-control-type=""select"" name=""EmbeddedDevice.BrandId"" id=""EmbeddedDevice_BrandId"">
");
            WriteLiteral("\t\t\t\t");
            
            #line 37 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.Raw((Request.QueryString["returnhelp"] == "true") ? "<option value=\"-1\">&lt;click to search&gt;</option>" : ""));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t");
            
            #line 38 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.Raw(Model.EmbeddedDevice.BrandOptionsHTML));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</select>\r\n\t\t</div>\r\n\t\t<div class=\"input-field col m4 s12\">\r\n\t\t\t<label for=\"EmbeddedDevice_SerialNumber\" class=\"col-form-label\">");
            
            #line 41 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                       Write(PA.SerialNumber);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n\t\t\t<input type=\"text\" readonly=\"readonly\" data-control-type=\"textbox\"  placeholder=\"");
#line 42 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                     Write(PA.ClickTheButtonToTheRightToScanForSerialNumber);

#line default
#line hidden
            WriteLiteral("\" id=\"EmbeddedDevice_SerialNumber\" name=\"EmbeddedDevice.SerialNumber\"");
            WriteLiteral(" value=\"");
            
            #line 42 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                                                                                                                      Write(Model.EmbeddedDevice.SerialNumber);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t</div>\r\n\t\t<div class=\"input-field col m4s 12\">\r\n\r\n\r\n");
            
            #line 45 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
             Html.BeginForm("Create", "EmbeddedDevice", FormMethod.Post, new { @class = "ajaxSelectForm", @data_post_action = Url.Action("GetEmbeddedDeviceDetails", "EmbeddedDevice") });
		{
			//SCAN BUTTON

            
            #line default
            #line hidden
            WriteLiteral("\t\t\t  ");
            Write(Html.UIHidden(m => m.ModalId));

            WriteLiteral("\r\n\t\t\t  <a data-action=\"scan\" data-control-type=\"button\"");

            WriteLiteral(" href=\"#ip-scan\"");

            WriteLiteral(" class=\"col s12 btn-flat left green-text\"");

            WriteLiteral(">Scan</a>\r\n");
            
            #line 49 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
		}

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t</div>\r\n\t</div>\r\n\t<div class=\"row\">\r\n\t\t<div class=\"input-field col m4 s12\">\r\n\t\t\t");
            
            #line 54 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UILabel(m => m.EmbeddedDevice.Model));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t");
            
            #line 55 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UITextBoxMR(m => m.Model, m => m.EmbeddedDevice.Model, "col m4 s12"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t</div>\r\n");
            
            #line 57 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
         Html.BeginForm("Create", "EmbeddedDevice", FormMethod.Post, new { @class = "ajaxSelectForm", @data_post_action = Url.Action("EmbeddedDeviceSoftwaresDeviceVersions", "EmbeddedDevice") });
            {

            
            #line default
            #line hidden
            WriteLiteral("\t\t<div class=\"input-field col m4 s12 \">\r\n\t\t\t\t  <label");

            WriteLiteral(" for=\"EmbeddedDevice_EmbeddedDeviceGoldenMasterId\"");

            WriteLiteral(">");
            
            #line 61 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                        Write(PA.SoftwareVersion);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n\t");
            WriteLiteral("\t\t                 <select");

            WriteLiteral(" data-control-type=\"select\"");

            WriteAttribute("name", Tuple.Create(" name=\"", 2230), Tuple.Create("\"", 2271)
            
            #line 62 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
, Tuple.Create(Tuple.Create("", 2237), Tuple.Create<System.Object, System.Int32>(Html.IdFor(m => m.EmbeddedDevice.EmbeddedDeviceGoldenMasterId)
            
            #line default
            #line hidden
            , 2237), false)
);

            WriteAttribute("id", Tuple.Create(" id=\"", 2272), Tuple.Create("\"", 2315)
            
            #line 62 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
, Tuple.Create(Tuple.Create("", 2277), Tuple.Create<System.Object, System.Int32>(Html.IdFor(m => m.EmbeddedDevice.EmbeddedDeviceGoldenMasterId)
            
            #line default
            #line hidden
            , 2277), false)
);

            WriteLiteral(">\r\n                            ");
            
            #line 63 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                       Write(Html.Raw((Request.QueryString["returnhelp"] == "true") ? "<option value=\"-1\">&lt;click to search&gt;</option>" : ""));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                            ");
            
            #line 64 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                       Write(Html.Raw(Model.EmbeddedDevice.EmbeddedDeviceGoldenMasterFriendlyVersionOptions));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </select>\r\n\r\n\t\t\t</div>\r\n");
            
            #line 67 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
		}

            
            #line default
            #line hidden
            WriteLiteral("\t\t");
            
#line 69 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
   Write(Html.UILabelFor(m => m.IPAddress));

#line default
#line hidden
            WriteLiteral("\r\n        <div class=\"input-field col m4 s12\">\r\n\t\t\t");
            
            #line 71 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UITextBoxMR(m => m.IPAddress, m => m.EmbeddedDevice.IPAddress, "col m4 s12"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t</div>\r\n\t</div>\r\n\r\n");
            WriteLiteral(@"
	<div class=""row"">
            <div class=""input-field col m4 s12"">
                <select data-control-type=""select"" data-if-var-not-selected-enable=""#EmbeddedDevice_ConnectionName"" id=""EmbeddedDevice_ConnectionType"" name=""EmbeddedDevice.ConnectionType"">
			");
            
            #line 77 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.Raw((Request.QueryString["returnhelp"] == "true") ? "<option value=\"-1\">&lt;click to search&gt;</option>" : ""));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t");
            
            #line 78 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.Raw(Model.EmbeddedDevice.ConnectionTypeOptionsHTML));

            
            #line default
            #line hidden
            WriteLiteral(" \r\n                </select>\r\n                ");
            
            #line 80 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UILabel(m=>m.EmbeddedDevice.ConnectionType));

            
            #line default
            #line hidden
            WriteLiteral(" \r\n            </div>\r\n");
            
            #line 82 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"

             Html.BeginForm("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice", FormMethod.Post, new { @class = "ajaxSelectForm", @data_post_action = Url.Action("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice") });
            {
                
            
            #line default
            #line hidden
            WriteLiteral("                    <div id=\"Div1\" class=\"input-field col m4 s12\">\r\n                " +
"        <select data-control-type=\"select\"");

            WriteLiteral(" id=\"EmbeddedDevice_ConnectionName\"");

            WriteLiteral(" name=\"EmbeddedDevice.ConnectionName\"");

            WriteLiteral(">\r\n                                ");
            
            #line 86 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                           Write(Html.Raw((Request.QueryString["returnhelp"] == "true") ? "<option value=\"-1\">&lt;click to search&gt;</option>" : ""));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t\t\t\t");
            
            #line 87 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                       Write(Html.Raw(Model.EmbeddedDevice.ConnectionNameOptionsHTML));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                            </select>\r\n                            ");
            
            #line 89 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                       Write(Html.UILabel(m => m.EmbeddedDevice.ConnectionName));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </div>\r\n");
            
            #line 91 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("            ");
            
            #line 92 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UILabel(m => m.EmbeddedDevice.MacAddress));

            
            #line default
            #line hidden
            WriteLiteral("\r\n            <div class=\"input-field col m4 s12\">\t\r\n\t\t\t");
            
            #line 93 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UITextBoxMR(m => m.MacAddress, m => m.EmbeddedDevice.MacAddress, "col m4 s12" ));

            
            #line default
            #line hidden
            WriteLiteral(@"
		</div>
	</div>
	<div class=""row"">
		<div class=""col m12"">
			<ul class=""tabs dynamic-tabs"">
				<li class=""tab col m6""><a href=""#Snmp"" class=""tooltipped"" data-position=""bottom"" data-delay=""50"" data-tooltip=""Click here to view Snmp Record details.""><i class=""material-icons left"">local_printshop</i>");
            
            #line 98 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                                                                                                                                                                                                                              Write(@PA.Snmp);

            
            #line default
            #line hidden
            WriteLiteral("</a></li>\r\n\t\t\t\t<li class=\"tab col m6\"><a href=\"#Hardware\" class=\"tooltipped\" data-position=\"bottom\" data-delay=\"50\" data-tooltip=\"Click here to view Hardware Record details.\"><i class=\"material-icons left\">print</i>");
            
            #line 99 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                                                                                                                                                                                                                              Write(@PA.Hardware);

            
            #line default
            #line hidden
            WriteLiteral(@"</a></li>
			</ul>
	  </div>
	  <div id=""Snmp"" class=""col m12"">
			<div class=""row"">
				<div class=""input-field col m6 s12"">
					<label for=""EmbeddedDevice_DeviceMultiFunctionVersion"" class=""col-form-label"">");
            
            #line 104 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                                            Write(PA.Version);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n\t\t\t\t\t");
            
            #line 105 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
               Write(Html.UITextBoxMR("EmbeddedDevice.DeviceMultiFunctionVersion", Model.EmbeddedDevice.SNMPSystemVersion, "col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t\t<div class=\"input-field col m6 s12\">\r\n\t\t\t\t\t");
            
            #line 107 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
               Write(Html.UILabel(m => m.EmbeddedDevice.OfficeMachineDetailID));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                       ");
            
            #line 108 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
               Write(Html.UITextBoxMR("EmbeddedDevice.DeviceMultiFunctionName", Model.EmbeddedDevice.OfficeMachineDetailName, "col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n");
            
            #line 111 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"

			Html.BeginForm("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice", FormMethod.Post, new { @class = "ajaxSelectForm", @data_post_action = Url.Action("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice") });
			{
			
            
            #line default
            #line hidden
            WriteLiteral("\t\t\t\t<div class=\"row\">\r\n\t\t\t\t\t<div id=\"TroubleShootingBatteryCode\" class=\"input-fi" +
"eld col m6 s12\">\r\n                        ");
            
            #line 114 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                   Write(Html.UILabel(m=>m.TroubleshootingMonoPrintCount));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                       ");
            
            #line 115 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                   Write(Html.UITextBoxMR("EmbeddedDevice.MonoPrintCount", Model.TroubleshootingMonoPrintCount, "col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t<div class=\"input-field col m6 s12\">\r\n\t\t\t\t\t\t");
            
            #line 117 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                   Write(Html.UILabel(m=>m.TroubleshootingColourPrintCount));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                       ");
            
            #line 118 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                   Write(Html.UITextBoxMR("EmbeddedDevice.ColourPrintCount", Model.TroubleshootingColourPrintCount, "col m12 s12 blue-grey white-text", new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t");
            
            #line 120 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
		}

            
            #line default
            #line hidden
            WriteLiteral(@"
		<div class=""row"">
            <div class=""input-field col m6 s12 s12"">
					<label for=""EmbeddedDevice_HardwareVersion"" class=""col-form-label"">");
            
            #line 123 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                                                                                    Write(PA.Version);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n\t\t\t\t");
            
            #line 124 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UITextBoxMR("EmbeddedDevice.HardwareVersion", Model.EmbeddedDevice.HardwareVersion, "col m12 s12 blue-grey white-text", new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n            </div>\r\n                     <div class=\"input-field col m6 s12\">\r\n\t\t\t\t\t");
            
            #line 127 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
               Write(Html.UILabel(m => m.TroubleshootingFirmwareDate));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        ");
            
            #line 128 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
                      Write(Html.UITextBoxMR("EmbeddedDevice.HardwareVersion", Convert.ToDateTime(Model.TroubleshootingFirmwareDate).ToString("yyyy-MM-dd"), "datepicker col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t<div class=\"row\">\r\n\t\t\t<div class=\"input-field col m6 s12\"" +
">\r\n\t\t\t\t");
            
            #line 132 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UILabel("EmbeddedDevice.HardwareName", "Name"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t");
            
            #line 133 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UITextBoxMR("EmbeddedDevice.HardwareName", Model.EmbeddedDevice.OfficeMachineHardware != null ? Model.EmbeddedDevice.OfficeMachineHardware.Name : string.Empty, "col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t<div class=\"input-field col m6 s12\">\r\n\t\t\t\t");
            
            #line 135 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UILabel("EmbeddedDevice.HardwareDescription", @PA.description));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t");
            
            #line 136 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UITextBoxMR("EmbeddedDevice.HardwareDescription", Model.EmbeddedDevice.OfficeMachineHardware != null ? Model.EmbeddedDevice.OfficeMachineHardware.Description : string.Empty, "col m12 s12 blue-grey white-text", new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral(@"
			</div>
		</div>
	  </div>
	<div id=""Hardware"" class=""col m12"">	
	<!-- end of content -->

");
            
            #line 142 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
         Html.BeginForm("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice", FormMethod.Post, new { @class = "ajaxSelectForm", @data_post_action = Url.Action("EmbeddedDdeviceHardwareConnectionNames", "EmbeddedDevice") });
        {
            
            #line default
            #line hidden
            WriteLiteral("\t\t<div class=\"row\">\r\n\t\t\t<div class=\"input-field col m6 s12\">\r\n\t\t\t\t");
            
            #line 145 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UILabel("EmbeddedDevice.PAFirmwareVersion", PA.Firmware));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t");
            
            #line 146 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UITextBoxMR("EmbeddedDevice.PAFirmwareVersion", Model.EmbeddedDevice.PAFirmwareVersion, "col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t<div class=\"input-field col m6 s12\">\r\n\t\t\t\t");
            
            #line 148 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UILabel(m => m.PAFirmwareDate));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t");
            
            #line 149 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
           Write(Html.UITextBoxMR(r=>r.EmbeddedDevice.PAFirmwareDate, Convert.ToDateTime(Model.PAFirmwareDate).ToString("yyyy-MM-dd"), "datepicker col m12 s12 blue-grey white-text" , new {placeholder="" , @readonly=true}));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n");
            
            #line 152 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
		}
            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n\r\n\t<div class=\"row\">\r\n\t\t<div class=\"col m12\">\r\n\t\t\t");
            
            #line 156 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
       Write(Html.UIFileInput(PA.DragAndDropFileHere, "progressBar fileUpload"));

            
            #line default
            #line hidden
            WriteLiteral(@"
		</div>
	</div>
");
            
            #line 158 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
}

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 160 "D:\DevProjects\BrareTra.Web\BrareTra.Web\Views\EmbeddedDevice\Create.cshtml"
Write(Html.RenderPartialFor(m => m.ModalId, m => m.Scan));

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
