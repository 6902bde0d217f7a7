namespace ASP {
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;
    using BrareTra.Security;
    using BrareTra.Web.Extentions;
    using BrareTra.API.Utilities.Extensions;
    using BrareTra.RALNOTEC.Web.ViewModels.Client;
    using Telerik.Reporting.Services;
    using System.Data.OleDb;
    using System.Data.Odbc;
    using System.Data.Sql;
    using System.Data.SqlClient;
    using BrareTra.API;
    using Telerik.Reporting.Services.WebApi;
    using BrareTra.Web.Models;
    using BrareTra.Model;
    
    #line 4 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceLexmark;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
    using BrareTra;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models.DeviceManagement;
#endif
    
    #line default
    #line hidden
    using BrareTra.RALNOTEC.Website;
    using Global;
    using BrareTra.RALNOTEC.Web;
    using BrareTra;
    using Newtonsoft.Json;
    using NLog;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDeviceLexmark/Register.cshtml")]
    public class _Views_EmbeddedDeviceLexmark_Register_cshtml : System.Web.Mvc.WebViewPage<RegisterViewModel>
    {
        public _Views_EmbeddedDeviceLexmark_Register_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
  
    var deviceTestResult = ViewBag.DeviceTestResult;

            
            #line default
            #line hidden
WriteLiteral("    \r\n");

            
            #line 13 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
     using (Html.BeginForm())
    {
        foreach (var result in @deviceTestResult.Results)
        {
            foreach (var command in result.Commands)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"auto-generated-report\"");

WriteLiteral(">\r\n                    <p");

WriteLiteral(" class=\"le-commands\"");

WriteLiteral(">");

            
            #line 18 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                       Write(command);

            
            #line default
            #line hidden
WriteLiteral("</");

WriteLiteral("p>\r\n                </div>\r\n");

            
            #line 20 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
            }

            
            #line default
            #line hidden
            
            #line 22 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
             if (result.LegacyXmlFile != null)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"auto-generated-report generated-xml\"");

WriteLiteral(">\r\n                    <p");

WriteLiteral(" class=\"le-commands\"");

WriteLiteral(">");

            
            #line 25 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                           Write(result.LegacyXmlFile);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                </div>\r\n");

            
            #line 27 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
            }

            
            #line default
            #line hidden
            
            #line 28 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
             if (result.NewXmlFile != null)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"auto-generated-report generated-xml new\"");

WriteLiteral(">\r\n                        <p");

WriteLiteral(" class=\"le-commands\"");

WriteLiteral(">");

            
            #line 31 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                              Write(result.NewXmlFile);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n                </div>\r\n");

            
            #line 33 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"le-response-content\"");

WriteLiteral(">\r\n                <h3");

WriteLiteral(" class=\"le-response-header\"");

WriteLiteral(">");

            
            #line 35 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                             Write(result.ResponseHeadings);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n");

            
            #line 36 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                  
                    var headers = result.ResponseHeadings.Split(',');
                    var responses = result.DeviceResponses.Split(',');
                    for (int i = 0; i < headers.Length; i++)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <p>");

            
            #line 40 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                     Write(headers[i]);

            
            #line default
            #line hidden
WriteLiteral("</p> :\r\n");

            
            #line 41 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                        if (responses.Length <= i)
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <p");

WriteLiteral(" class=\"le-response-color le-fatal\"");

WriteLiteral(">No Response</p>\r\n");

            
            #line 43 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                        }
                        else
                        {

            
            #line default
            #line hidden
WriteLiteral("                            <p");

WriteLiteral(" class=\"le-response-color\"");

WriteLiteral(">");

            
            #line 46 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                               Write(responses[i]);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n");

            
            #line 47 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                        }

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                    }
                

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n");

            
            #line 50 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
            
            if (result.ServerInfo != null)
                { 

            
            #line default
            #line hidden
WriteLiteral("                    <p><span");

WriteLiteral(" class=\"le-bold\"");

WriteLiteral(">");

            
            #line 52 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                             Write(this.Translate<Terms>(x => x.ServerInfo));

            
            #line default
            #line hidden
WriteLiteral(": </span>");

            
            #line 52 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                                                            Write(result.ServerInfo);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n");

            
            #line 53 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                }

            
            #line default
            #line hidden
            
            #line 54 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
            if (result.BoardIDCode != null)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <p><span");

WriteLiteral(" class=\"le-bold\"");

WriteLiteral(">");

            
            #line 56 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                             Write(this.Translate<Terms>(x => x.BoardIDCode));

            
            #line default
            #line hidden
WriteLiteral(": </span>");

            
            #line 56 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                                                                                               Write(result.BoardIDCode);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n");

            
            #line 57 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
                }

            
            #line default
            #line hidden

WriteLiteral("            <br/>\r\n");

            
            #line 60 "..\..\Views\EmbeddedDeviceLexmark\Register.cshtml"
        }
    }

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
