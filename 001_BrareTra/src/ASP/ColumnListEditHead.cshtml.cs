namespace ASP {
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
    using ObriRia.Controllers;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterColumns/ColumnListEditHead.cshtml")]
    public class _Views_JobExport_ExporterColumns_ColumnListEditHead_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.JobExport.PAJobExporterType> {
        public _Views_JobExport_ExporterColumns_ColumnListEditHead_cshtml() {
        }
        public override void Execute() {
WriteLiteral("<tr>\r\n    <th>");

            
            #line 1 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
   Write(JobResources.Export_Columns_Select);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 2 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
   Write(JobResources.Export_Columns_ColumnHeader);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th title=\"");

            
            #line 3 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
          Write(JobResources.Export_Columns_DataSourceDescription);

            
            #line default
            #line hidden
WriteLiteral("\">");

            
            #line 3 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
                                                                                         Write(JobResources.Export_Columns_DataSourceField);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 4 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
   Write(JobResources.Export_Columns_Sample);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 5 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
   Write(JobResources.Export_Columns_ExportOrder);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 6 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
   Write(JobResources.Export_Columns_SortOrder);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 7 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
    Write(JobResources.Export_Columns_RemoveColumn);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 8 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
    Write(JobResources.Export_Columns_MoveUp);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n    <th>");

            
            #line 9 "..\..\Views\JobExport\ExporterColumns\ColumnListEditHead.cshtml"
    Write(JobResources.Export_Columns_MoveDown);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n</tr>");

        }
    }
}
