#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using WebGrease.Css.Extensions;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.Extensions;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.Utilities;
    using AutoMapper;
    using Ninject;
    
    #line 1 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using Telerik.Reporting;
    
    #line default
    #line hidden
    using Telerik.Web.Mvc.UI;
    
    #line 4 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using Kendo.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using ComponentArt.Web.UI;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using RazorGenerator.Mvc;
    
    #line default
    #line hidden
    using Kendo.Mvc.UI;
    
    #line 6 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using Telerik.Web.Mvc.Extensions;
    
    #line default
    #line hidden
    using Telerik.Web.Mvc.UI.Html;
    
    #line 5 "..\..\Views\JobExport\ExporterFilter.cshtml"
    using Telerik.Web.Mvc;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/ExporterFilter.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Views_JobExport_ExporterFilter_cshtml : System.Web.Mvc.WebViewPage<BrareTra.PA7.Web.ViewModels.Shared.JobSearchCriteriaViewModel>
    {
        static _Views_JobExport_ExporterFilter_cshtml()
        {
        }
        public _Views_JobExport_ExporterFilter_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\JobExport\ExporterFilter.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";
    ViewBag.Title = Resources.BrareTra + " - " + Resources.Scheduled_Export_FilterTitle;


            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("<br />");

WriteLiteral("\r\n");

WriteLiteral("<span");

WriteLiteral(" class=\"PAUDITWEBPARTSMaintenanceTitle\"");

WriteLiteral(">");

            
            #line 6 "..\..\Views\JobExport\ExporterFilter.cshtml"
         Write(Resources.Scheduled_Export_FilterTitle);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("\r\n");

WriteLiteral("<br />\r\n");

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"brilazaShadedBox\"");

WriteLiteral(">\r\n  ");

WriteLiteral("<div>\r\n    <span");

WriteLiteral(" class=\"PAUDITWEBPARTSMaintenanceSubTitle\"");

WriteLiteral(">");

            
            #line 9 "..\..\Views\JobExport\ExporterFilter.cshtml"
                                                   Write(Resources.SearchCriteria);

            
            #line default
            #line hidden
WriteLiteral("</span> ");

WriteLiteral("\r\n    ");

WriteLiteral("<br />\r\n    <br />\r\n");

            
            #line 11 "..\..\Views\JobExport\ExporterFilter.cshtml"
     using (Html.BeginForm("ExporterFilter", "JobExport"))
    {

            
            #line default
            #line hidden
WriteLiteral("    <form");

WriteLiteral(" name=\"__aspnetForm\"");

WriteLiteral(" method=\"post\"");

WriteLiteral(" action=\"???\"");

WriteLiteral(" id=\"__aspnetForm\"");

WriteLiteral(" class=\"k-content\"");

WriteLiteral(">\r\n      ");

WriteLiteral("<table>\r\n        ");

WriteLiteral("<tr>\r\n          ");

WriteLiteral("<td>\r\n");

            
            #line 15 "..\..\Views\JobExport\ExporterFilter.cshtml"
             Html.RenderPartial(BrareTra.PA7.Web.MVC.Views.Shared._ZalnoBexQuery, new ViewDataDictionary<BrareTra.PA7.Web.ViewModels.Shared.JobSearchCriteriaViewModel>(Model)
            {
                { "displayExporterOptions", true },
                { "displayGo", false },
                { "controller", "JobExport" },
                { 
                    "dateRange", new { DateRangeType = Model.DateRangeType, StartDate = Model.StartDateTime, EndDate = Model.EndDateTime }
                }
            });


            
            #line default
            #line hidden
WriteLiteral("          ");

WriteLiteral("</td>\r\n        ");

WriteLiteral("</tr>\r\n        ");

WriteLiteral("<tr>\r\n          ");

WriteLiteral("<td>\r\n            ");

WriteLiteral("<hr");

WriteLiteral(" />\r\n            ");

WriteLiteral("<p>\r\n");

            
            #line 28 "..\..\Views\JobExport\ExporterFilter.cshtml"
               var includeInactiveJobFields = Model != null && Model.IncludeInactiveJobFields;

              
            
            #line default
            #line hidden
WriteLiteral("              ");

WriteLiteral(@"<span class=""PAUDITWEBPARTSbodyText"">
                <label class=""pa-chkbox"">
                  <input type=""checkbox"" id=""chkIncludeInactiveJobFields"" name=""IncludeInactiveJobFields"" value=""true""");

WriteLiteral(" ");

            
            #line 32 "..\..\Views\JobExport\ExporterFilter.cshtml"
                                                                                                         if (includeInactiveJobFields)  { 
            
            #line default
            #line hidden
WriteLiteral("                  ");

WriteLiteral("checked=\"checked\"");

            
            #line 32 "..\..\Views\JobExport\ExporterFilter.cshtml"
                                                                                                                                      } 
            
            #line default
            #line hidden
WriteLiteral(" />\r\n");

WriteLiteral("                 ");

            
            #line 33 "..\..\Views\JobExport\ExporterFilter.cshtml"
            Write(Resources.Include_Inactive_Job_Fields);

            
            #line default
            #line hidden
WriteLiteral("\r\n                ");

WriteLiteral("</label>\r\n              ");

WriteLiteral("</span>\r\n            ");

WriteLiteral("</p>\r\n          ");

WriteLiteral("</td>\r\n        ");

WriteLiteral("</tr>\r\n");

WriteLiteral("        ");

WriteLiteral("<tr>\r\n          ");

WriteLiteral("<td>\r\n");

            
            #line 38 "..\..\Views\JobExport\ExporterFilter.cshtml"
              int index = 0;

            
            #line default
            #line hidden
WriteLiteral("            ");

WriteLiteral("<table");

WriteLiteral(" class=\"pa-filter-tbl\"");

WriteLiteral(">\r\n              ");

WriteLiteral("<thead>\r\n                ");

WriteLiteral("<tr");

WriteLiteral(" class=\"pa-thd\"");

WriteLiteral(">\r\n                  ");

WriteLiteral("<th");

WriteLiteral(" class=\"pa-thd-name\"");

WriteLiteral(">\r\n                    ");

            
            #line 42 "..\..\Views\JobExport\ExporterFilter.cshtml"
               Write(Resources.Field_Name);

            
            #line default
            #line hidden
WriteLiteral("\r\n                  ");

WriteLiteral("</th>\r\n                  ");

WriteLiteral("<th");

WriteLiteral(" class=\"pa-thd-val\"");

WriteLiteral(">\r\n                    ");

            
            #line 45 "..\..\Views\JobExport\ExporterFilter.cshtml"
               Write(Resources.Field_Value);

            
            #line default
            #line hidden
WriteLiteral("\r\n                  ");

WriteLiteral("</th>\r\n                ");

WriteLiteral("</tr>\r\n              ");

WriteLiteral("</thead>\r\n              ");

WriteLiteral("<tbody");

WriteLiteral(" class=\"pa-tbd\"");

WriteLiteral(">\r\n");

            
            #line 48 "..\..\Views\JobExport\ExporterFilter.cshtml"
                
                Int32 customerId = Mapper.Map<CustomerModel, BrareTra.PA7.Web.ViewModels.Shared.CustomerViewModel>(Model.Customer).Id;

                BrareTra.Report? reportId = null;
                  
                if (Request.QueryString["r"] != null)
                {
                  reportId = (BrareTra.Report?)int.Parse(Request.QueryString["r"]);
                }
                else if (Model.RptType != BrareTra.PA7.Web.ViewModels.Shared.JobSearchCriteriaViewModel.ReportType.NONE)
                {
                  reportId = Attributes.JobSearchCriteritaReportAttribute.GetReportId(Model.RptType);
                }

                var customerBrareTraConfiguration = new CustomerBrareTraConfigurationServiceApiModel();

                if (reportId.HasValue)
                {
                  customerBrareTraConfiguration = (CustomerBrareTraConfigurationServiceApiModel)new CustomerBrareTraConfigurationServiceApiModel
                  {
                      BrareTra = new BrareTraServiceApiModel(),
                      CustomerId = customerId
                  }.Select(User.Identity.Name.ToUser().CultureName, reportId.Value);

                  if (customerBrareTraConfiguration.BrareTra.CustomerIdfield == null)
                  {
                    foreach (var item in Model.CustomFields)
                    {
            
            #line default
            #line hidden
WriteLiteral("                    ");

WriteLiteral("<tr>\r\n                      ");

WriteLiteral("<td>\r\n                        ");

            
            #line 74 "..\..\Views\JobExport\ExporterFilter.cshtml"
                   Write(item.DefaultFieldName);

            
            #line default
            #line hidden
WriteLiteral("\r\n                      ");

WriteLiteral("</td>\r\n                      ");

WriteLiteral("<td>\r\n                        ");

WriteLiteral("<label");

WriteLiteral(" class=\"PAUDITWEBPARTSbodyText\"");

WriteLiteral("><em>\"");

            
            #line 76 "..\..\Views\JobExport\ExporterFilter.cshtml"
         Write(item.CustomFieldValue);

            
            #line default
            #line hidden
WriteLiteral("\"</em></label>\r\n");

WriteLiteral("                        ");

            
            #line 77 "..\..\Views\JobExport\ExporterFilter.cshtml"
                   Write(Html.HiddenFor(model => model.CustomFields[index].FieldId));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 77 "..\..\Views\JobExport\ExporterFilter.cshtml"
                                                              Write(Html.HiddenFor(model => model.CustomFields[index].JobEntry));

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 77 "..\..\Views\JobExport\ExporterFilter.cshtml"
                                                                                                                          Write(Html.HiddenFor(model => model.CustomFields[index].CustomFieldValue));

            
            #line default
            #line hidden
WriteLiteral("\r\n                      ");

WriteLiteral("</td>\r\n                    ");

WriteLiteral("</tr>\r\n                    ");

            
            #line 79 "..\..\Views\JobExport\ExporterFilter.cshtml"
               index = index + 1;

            
            #line default
            #line hidden
WriteLiteral("                    ");

WriteLiteral("<!--");

WriteLiteral("-- Job File End-Date-Time ");

WriteLiteral("--");

WriteLiteral(">\r\n");

            
            #line 80 "..\..\Views\JobExport\ExporterFilter.cshtml"
                    }
                  }
                }

            
            #line default
            #line hidden
WriteLiteral("              ");

WriteLiteral("</tbody>\r\n            ");

WriteLiteral("</table>\r\n          ");

WriteLiteral("</td>\r\n        ");

WriteLiteral("</tr>\r\n      ");

WriteLiteral("</table>\r\n\r\n      ");

WriteLiteral("<hr");

WriteLiteral(" />\r\n\r\n      ");

WriteLiteral("<div");

WriteLiteral(" style=\"text-align: right; padding-right: 5px;\"");

WriteLiteral(">\r\n        ");

WriteLiteral("<input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" value=\"");

            
            #line 88 "..\..\Views\JobExport\ExporterFilter.cshtml"
                       Write(Resources.Next);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"button k-button\"");

WriteLiteral(" />\r\n      ");

WriteLiteral("</div>\r\n    ");

WriteLiteral("</form>\r\n");

            
            #line 90 "..\..\Views\JobExport\ExporterFilter.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("  ");

WriteLiteral("</div>\r\n");

WriteLiteral("</div>\r\n");

WriteLiteral("<br />\r\n\r\n");

WriteLiteral("<script>\r\n  $(document).ready(function ()\r\n  {\r\n    $(\"#jsunkey-selkey\")" +
".change(function ()\r\n    {\r\n      var value = $(\"#jsunkey-selkey\").val();\r\n      $" +
"(\"#dsunkey-selkey\").val(value).change();\r\n    });\r\n\r\n    $(\"#pack-selkey\").change" +
"(function ()\r\n    {\r\n      var value = $(\"#pack-selkey\").val();\r\n      $(\"#packd-se" +
"lkey\").val(value).change();\r\n    });\r\n  });\r\n</script>\r\n");

WriteLiteral("\r\n\r\n");

DefineSection("Head", () => {

WriteLiteral("  ");

            
            #line 111 "..\..\Views\JobExport\ExporterFilter.cshtml"
Write(Html.StyleSheet("~/Content/css/pa-apps.css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n  ");

            
            #line 112 "..\..\Views\JobExport\ExporterFilter.cshtml"
Write(Html.StyleSheet("~/Content/css/2012.1.214/kendo.default.min.css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n  ");

WriteLiteral(@"<style>
    .pa-chkbox {
        position: relative;
        cursor: pointer;
        -webkit-user-select: none !important; /*Chrome, Safari, Opera */
        -moz-user-select: none !important; /*Firefox */
        -ms-user-select: none !important; /*Internet Explorer/Edge */
        user-select: none !important;
    }
    .pa-chkbox > input {
        float: left;
        width: auto;
        margin-top: -1px;
        margin-bottom: -1px;
        padding: 0px;
    }
  </style>");

});

        }
    }
}
#pragma warning restore 1591
