namespace ASP {
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using WebGrease;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.AppBaseUIModels.ListItems;
    using BrareTra.RALNOTEC.AppExceptions;
    using BrareTra.RALNOTEC.BusinessLogic;
    using BrareTra.RALNOTEC.BusinessLogic.Listener.AutoDelete;
    using BrareTra.RALNOTEC.BusinessLogic.Listener.RetentionPolicy;
    using BrareTra.RALNOTEC.BusinessLogic.LogFilter;
    using BrareTra.RALNOTEC.BusinessLogic.LogParser;
    using BrareTra.RALNOTEC.BusinessLogic.Monitors;
    using BrareTra.RALNOTEC.BusinessLogic.Quote;
    using BrareTra.RALNOTEC.BusinessLogic.Replacers;
    using BrareTra.RALNOTEC.BusinessLogic.Services;
    using BrareTra.RALNOTEC.BusinessLogic.TransformationEngine;
    using BrareTra.RALNOTEC.BusinessLogic.UpdateManager;
    using BrareTra.RALNOTEC.Data;
    using BrareTra.RALNOTEC.JobImport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Helpers;
    using BrareTra.RALNOTEC.Infrastructure;
    using BrareTra.RALNOTEC.Legacy.Infrastructure.FileLoader.XML;
    using BrareTra.RALNOTEC.PCAccess;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Print;
    using BrareTra.RALNOTEC.Security;
    using BrareTra.RALNOTEC.Services;
    using BrareTra.RALNOTEC.Settings;
    using BrareTra.RALNOTEC.XmlImportReports;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.ChartObjects;
    using BrareTra.RALNOTEC.Web.JobViewer.Authentication;
    using BrareTra.RALNOTEC.Web.JobViewer.TagFilters;
    using BrareTra.RALNOTEC.Web.LogParser;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.DashboardRules;
    using BrareTra.RALNOTEC.Web.ViewModels.Survey;
    using BrareTra.RALNOTEC.Web.ViewModels.Exporting;
    using BrareTra.RALNOTEC.Web.ViewModels.ImportersConfigurations;
    using BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.LdapServerList;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings.GroupMembershipProviders;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUserProfileSyncSettings.LdapProviders;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared.EmailSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.CannedReport;
    using BrareTra.RALNOTEC.Web.ViewModels.SQLReplacementTable;
    using BrareTra.RALNOTEC.Web.ViewModels.GeoLocation;
    using BrareTra.RALNOTEC.Web.ViewModels.DataCarousel;
    using BrareTra.RALNOTEC.Web.ViewModels.IpLocation;
    using ObriRia.Resources;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CannedReport/EditSubReportParameters.cshtml")]
    public class _Views_CannedReport_EditSubReportParameters_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CannedReport.SubReportViewModel> {
        public _Views_CannedReport_EditSubReportParameters_cshtml() {
        }
        public override void Execute() {
            
            #line 1 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                        
    IEnumerable<BrareTra.RALNOTEC.Models.ReportParameter> reportParameters = (IEnumerable<BrareTra.RALNOTEC.Models.ReportParameter>)Model.Parameters;

    int paramCount = 0;

            
            #line default
            #line hidden
WriteLiteral("                    \r\n\r\n");

WriteLiteral("<div>\r\n    <p>");

            
            #line 8 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
  Write(JobResources.InsertChildReport_selectParamsToSave);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n    <div style=\"height:300px; overflow:auto;\">\r\n        <table class=\"tableUser tableReportRun display\">\r\n");

            
            #line 11 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
             foreach (var reportParameter in reportParameters)
            {
                paramCount = paramCount + 1;
                var cellColour = paramCount % 2 == 0 ? "#d3d3d3":"#ffffff";

            
            #line default
            #line hidden
WriteLiteral("                <tr>\r\n                    <td>\r\n                        <div class=\"s" +
"ubReportRun-checkbox\" style=\"vertical-align:middle; text-align:center;\">\r\n    " +
"                        ");

            
            #line 17 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                    Write(Html.DisplayFor(model => reportParameter.Stored));

            
            #line default
            #line hidden
WriteLiteral("\r\n                            ");

            
            #line 18 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                       Write(Html.DisplayFor(model => reportParameter.Pos));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        </div>\r\n                    </td>\r\n                " +
"    <td style=\"background-color:");

            
            #line 21 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                                          Write(cellColour);

            
            #line default
            #line hidden
WriteLiteral("\" >\r\n                        ");

            
            #line 22 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                   Write(Html.DisplayFor(model => reportParameter.Name));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </td>\r\n                    <td style=\"background-color:");

            
            #line 24 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                                          Write(cellColour);

            
            #line default
            #line hidden
WriteLiteral("\" >\r\n                        ");

            
            #line 25 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                   Write(Html.Hidden("UID_" + paramCount, (Model.RelatedReport.XmlId + "|" + reportParameter.ShortId)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        ");

            
            #line 26 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                   Write(Html.HiddenFor(model => reportParameter.ParameterId));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        ");

            
            #line 27 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                   Write(Html.EditorFor(model => reportParameter.Value, "ReportParameter"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");

            
            #line 30 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </table>\r\n    </div>\r\n    <div>\r\n        <p>");

            
            #line 33 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
      Write(JobResources.InsertChildReport_paramCount);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 33 "..\..\Views\CannedReport\EditSubReportParameters.cshtml"
                                                                   Write(paramCount);

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
