namespace ASP {
    #line 1 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.ClientServices;
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line 3 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
    using BrareTra.RALNOTEC.Web.Membership;
    
    #line default
    #line hidden
    using RazorGenerator.Mvc;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecureJobs/Index.cshtml")]
    public partial class _Views_SecureJobs_Index_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.IndexViewModel> {
        public _Views_SecureJobs_Index_cshtml() {
        }
        public override void Execute() {
            
            #line 7 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
  
    ViewBag.Title = "Queued Jobs";

    WriteLiteral("<h1 class=\"page-header\">Secure (Held) Jobs</h1>\r\n");

    WriteLiteral("\r\n<div class=\"row\">\r\n    <div class=\"page-header-actions\">\r\n        <div class=\"btn-" +
                    "group btn-group-sm\">\r\n            <a href=\"#export-modal\" data-toggle=\"modal\" class="+
                    "\"btn btn-default\"><i class=\"fa fa-table\"></i>&nbsp;Export</a>\r\n\r\n            <" +
                    "a href=\"/SecureJobs/CreateReport\" class=\"btn btn-primary btn-sm\"><i class=\"fa f" +
                    "a-area-chart\"></i>&nbsp;&nbsp;Create Report...</a>\r\n            \r\n            <" +
                    "a id=\"form-submit-btn\" class=\"btn btn-warning btn-sm hidden\"><i class=\"fa fa-check" +
                    "\"></i>&nbsp;&nbsp;Release</a>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=" +
                    "\"row pa-toolbar\">\r\n    <div class=\"col-xs-12\">\r\n                        <div cla" +
                    "ss=\"btn-toolbar\">\r\n                    <div class=\"btn-group btn-group-sm\">\r\n      " +
                    "              ");

            
            #line 30 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                   Write(Html.Partial("_SiteListComponentToolbarButton"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        ");

            
            #line 31 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                   Write(Html.Partial("_StatusComponentToolbarButton"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        ");

            
            #line 32 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
     Write(Html.Partial("_UserComponentDropDown"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                        ");

            
            #line 33 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
   Write(Html.Partial("_QueueComponentToolbarButton"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n\r\n                    <div class=\"btn-group btn-group" +
                    "-sm date-range-component\">\r\n                        <a type=\"button\" class=" +
                    "\"btn btn-default\" id=\"seqJobStartDate\"></a>\r\n                        <a type=\"" +
                    "button\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dropdown\">\r\n     " +
                    "                       <i class=\"fa fa-caret-down\"></i>\r\n                       " +
                    " </a>\r\n\r\n                        ");

            
            #line 42 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                   Write(Html.Partial("_DateRanceComponentDropDown"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                    </div>\r\n\r\n                </div>\r\n\r\n            </div>\r\n    \r" +
                    "\n    </div>\r\n</div>\r\n\r\n");

WriteLiteral("<div class=\"row\">\r\n    <div class=\"col-xs-12 tabbable\">\r\n        <ul class=\"nav nav-tabs" +
                    " sr-only\" role=\"tablist\">\r\n            <li role=\"presentation\" class=\"active\"><a " +
                    "href=\"#seq-list-tab\" aria-controls=\"seq-list-tab\" role=\"tab\" data-toggle=\"tab\"><s" +
                    "pan class=\"fa fa-lock\"></span>&nbsp;&nbsp;Secure Jobs</a></li>\r\n        </ul>\r" +
                    "\n\r\n        <div class=\"tab-content\">\r\n            <div role=\"tabpanel\" class=\"tab" +
                    "-pane active\" id=\"seq-list-tab\"></div>\r\n        </div>\r\n\r\n        <div id=\"export" +
                    "-modal\" class=\"modal fade\">\r\n            <div class=\"modal-dialog\">\r\n           " +
                    "     <div class=\"modal-content\">\r\n                    <div class=\"modal-header\">\r" +
                    "\n                        <button type=\"button\" data-dismiss=\"modal\" class=\"close" +
                    "\">&times;</button>\r\n                        <h3>Export Secure Jobs List</h3>\r\n  " +
                    "                  </div>\r\n                    <div class=\"modal-body\">\r\n     " +
                    "                   <p>Please select which pieces of data you would like to be incl" +
                    "uded in your export.</p>\r\n                        <div class=\"checkbox\">\r\n       " +
                    "                     <label><input type=\"checkbox\" name=\"includePagingOptions\" cl" +
                    "ass=\"additional-option\" /> Paging Options </label>\r\n                        </div" +
                    ">\r\n                        <div class=\"checkbox\">\r\n                            <lab" +
                    "el><input type=\"checkbox\" name=\"includeFilterOptions\" class=\"additional-option\" /" +
                    "> Applied Filters</label>\r\n                        </div>\r\n                        " +
                    "<div class=\"checkbox\">\r\n                            <label><input type=\"checkbox" +
                    "\" name=\"includeGridFilterOptions\" class=\"additional-option\" /> Grid Filters</label" +
                    ">\r\n                        </div>\r\n                        <hr />\r\n               " +
                    "         <a class=\"btn btn-default\" id=\"exportBtn\"><i class=\"fa fa-envelope-o\"></i" +
                    ">&nbsp;&nbsp;Export via Email</a>\r\n                        <a class=\"btn btn-defaul" +
                    "t\" id=\"exportCsvBtn\"><i class=\"fa fa-file-text-o\"></i>&nbsp;&nbsp;Export as CSV</a" +
                    ">\r\n                        <a class=\"btn btn-default\" id=\"exportXlsBtn\"><i class=\"f" +
                    "a fa-file-excel-o\"></i>&nbsp;&nbsp;Export as XLS</a>\r\n                    </div>\r\n  " +
                    "              </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n" +
                    "\r\n");

            
            #line 88 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
  
    var seqJobRawData = from chs in Model.SeqJobs.ToList()
                     select
                     new
                     {
                         DocumentID = chs.DocumentId,
                         ChildID = chs.ChildId,
                         Name = chs.Name,
                         HeldAs = chs.HeldAs,
                         UserName = chs.UserName,
                         ClientName = chs.ClientName,
                         LogTime = chs.LogTime,
                         Pages = chs.Pages,
                         Copies = chs.Copies,
                         Country = chs.UserCountry
                     };

    System.Collections.Specialized.ListDictionary seqJobFormat = new System.Collections.Specialized.ListDictionary();
    seqJobFormat.Add("Name", AdminUiHelper.TruncateFormat(30));
    seqJobFormat.Add("HeldAs", AdminUiHelper.TruncateFormat(30));
    seqJobFormat.Add("UserName", AdminUiHelper.TruncateFormat(20));
    seqJobFormat.Add("ClientName", AdminUiHelper.TruncateFormat(20));
    seqJobFormat.Add("LogTime", AdminUiHelper.DateTimeFormat());

    ViewBag.SeqJobs = AdminUiHelper.GetClientDataBindingJsonFromEnumerable(seqJobRawData, "DocumentID", sortColumn: "LogTime", sortDescending: true, dataFormats: seqJobFormat);

    Model.SITE_NO = Request.QueryString["siteNo"];
    Model.COMP_NAME = Request.QueryString["compName"];
    Model.Client_Device_MAC = Request.QueryString["deviceMac"];
    Model.Host_Device_MAC = Request.QueryString["hostDevice"];
    Model.USER_NAME = Request.QueryString["userName"];
    Model.DateRangeType = Model.DateRangeType;
    Model.CustomDateFrom = Model.CustomDateFrom;
    Model.CustomDateTo = Model.CustomDateTo;

    Dictionary<string, string> siteNames = new Dictionary<string, string>();
    Dictionary<string, string> queueNames = new Dictionary<string, string>();
    Dictionary<string, string> dateRanges = new Dictionary<string, string>();

    foreach (var site in Model.SITES)
    {
        siteNames[site.SiteNo.ToString()] = site.SiteName;
    }
    foreach (var queue in Model.QUEUES)
    {
        queueNames[queue.QueueName.ToString()] = queue.QueueName;
    }
    dateRanges["PreviousMonth"] = "Last Month";
    dateRanges["CurrentMonth"] = "This Month";
    dateRanges["PreviousWeek"] = "Last Week";
    dateRanges["CurrentWeek"] = "This Week";
    dateRanges["Today"] = "Today";
    dateRanges["Yesterday"] = "Yesterday";

    var filterText = seqJobFilterText(Model);
    var grids = new List<BrareTra.RALNOTEC.Web.ViewModels.DataBinding.GridViewModelBase>();
    grids.Add(new BrareTra.RALNOTEC.Web.ViewModels.SecureJobs.ClientSeqJobsListViewModel("seq-list-tab", "Secure Jobs", Model.CurrentStatus, Model.CurrentSite, Model.CurrentQueue, Model.CurrentClient, Model.CurrentUser));

    var gridbuilder = this.PrimaryDataBindingGrids();

    
            
            #line default
            #line hidden
            
            #line 148 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
     using (Html.BeginForm("Index", "SecureJobs", FormMethod.Post, new { id = "manage-form" }))
    {
        

            
            #line default
            #line hidden
WriteLiteral("        <script type=\"text/javascript\">\r\n$(function() {\r\n    pa.grids.filterText = \"");

            
            #line 151 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                     Write(filterText);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    pa.grids.gridDataBinder({\r\n        DefaultDataSource: \"");

            
            #line 153 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                       Write(gridbuilder.PrimaryGridVariableName);

            
            #line default
            #line hidden
WriteLiteral(@""",
        GeneralSettings: {
            id: ""DocumentID"",
            manageFormId: ""manage-form"",
            lockToStatusCode: 99,
            submitButtonSelector: ""#form-submit-btn"",
            siteListData: [");

            
            #line 158 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                      Write(Html.Raw(@AdminUiHelper.GetSiteListDataJson()));

            
            #line default
            #line hidden
WriteLiteral("],\r\n            queueListData: [");

            
            #line 159 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                       Write(Html.Raw(AdminUiHelper.GetQueueListDataJson("SecureScheduled", true)));

            
            #line default
            #line hidden
WriteLiteral("],\r\n            lockToSiteNo: ");

            
            #line 160 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                     long lockSiteNo;
                     if (long.TryParse(Model.SITE_NO, out lockSiteNo))
                     {
                         Write(lockSiteNo);
                     }
                     else
                     {
                         Write(Html.Raw(Json.Encode(Model.SITE_NO)));
                     }

            
            #line default
            #line hidden
WriteLiteral(@",
            onComplete: function(selector) {
                $("".paiw-tip"",selector).paiwebtips();
            }
        },
        InstanceSettings: {
            manageFormJobsApiSource: ""json/managesecurejobs"",
            defaultColumns: ""Name,HeldAs,UserName,ClientName,LogTime"",
            jobsApiSource: ""json/getsecurejobs?cs=1"",
            //client
            ClientSeqJobs: {
                dataSource: ");

            
            #line 171 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                       Write(Html.Raw(ViewBag.SeqJobs));

            
            #line default
            #line hidden
WriteLiteral(@",
                gridColumns: [
            { field: ""DocumentID"", width: 70, hidden: true },
            { field: ""ChildID"", width: 70, hidden: true },
            { field: ""Name"", title: ""Name"", width: 100 },
            { field: ""HeldAs"", title: ""Held As"", hidden: false, width: 100 },
            { field: ""UserName"", title: ""User"", hidden: false, width: 100 },
            { field: ""ClientName"", title: ""Computer"", hidden: false, width: 100 },
            { field: ""LogTime"", title: ""Time"", hidden: false, width: 100 },
            { field: ""Copies"", hidden: true, width: 100 },
            { field: ""Color"", hidden: true, width: 70 },
            { field: ""Pages"", hidden: true, width: 100 },
            { field: ""Country"", hidden: true, width: 80 }
                ]
            }
        },
        Managers: {
            managers: [""item-manager"", ""ledger-manager""]
        }
    });
});
        </script>
");

            
            #line default
            #line hidden
WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-xs-12 tabbable\">\r\n");

            
            #line 202 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                 
                    var jobsGrid = grids.FirstOrDefault();

                

            
            #line default
            #line hidden
WriteLiteral("                <div role = \"tabpanel\" class=\"tab-pane active\" id=\"job-list-tab" +
                    "\">\r\n");

WriteLiteral("                </div>\r\n");

WriteLiteral(@"                    <div class=""panel panel-options row"">
                        <div class=""panel-body"">
                            <div class=""col-xs-12"">
                                <div class=""option-set row"" data-option-set=""jobOptions"">
                                    <label class=""option-label col-xs-4 col-sm-2 col-md-2 col-lg-1"">Job Options:</label>
                                    <div class=""options-list col-sm-8 col-lg-6"">
                                        <div class=""options-list-label-container hidden-xs hidden-sm col-md-3 col-lg-2"">
                                            <div class=""options-list-label"">Deletion</div>
                                        </div>
                                        <div class=""options-list-container col-md-9 col-lg-10"">
");

WriteLiteral(@"                                            <a class=""button btn btn-default"" data-option-value=""deleted"" data-option-value-resets=""archived"">
                                                <input type=""radio"" class=""hidden"" name=""VISIBLE"">
                                                <i class=""fa fa-check checkmark""></i>
                                                &nbsp;Show Deleted
                                            </a>
                                            <a class=""button btn btn-default"" data-option-value=""purged"" data-option-value-resets=""archived"">
                                                <input type=""radio"" class=""hidden"" name=""VISIBLE"">
                                                <i class=""fa fa-check checkmark""></i>
                                                &nbsp;Show Purged
                                            </a>
                                        </div>
");

WriteLiteral(@"                                    </div>
                                    <div class=""options-list col-sm-8"">
                                        <div class=""options-list-label-container hidden-xs hidden-sm col-md-3 col-lg-2"">
                                            <div class=""options-list-label"">Visibility</div>
                                        </div>
                                        <div class=""options-list-container col-md-9 col-lg-10"">
                                            <a class=""button btn btn-default"" data-option-value=""false"">
                                                <input type=""radio"" name=""VISIBLE"">
                                                <i class=""fa fa-check checkmark""></i>
                                                &nbsp;Hide Empty Jobs
                                            </a>
                                            <a class=""button btn btn-default"" data-option-value=""true"">
                                ");

WriteLiteral(@"                <input type=""radio"" name=""VISIBLE"">
                                                <i class=""fa fa-check checkmark""></i>
                                                &nbsp;Show Empty Jobs
                                            </a>
                                            <a class=""button btn btn-default"" data-option-value=""all"">
                                                <input type=""radio"" name=""VISIBLE"">
                                                <i class=""fa fa-check checkmark""></i>
                                                &nbsp;All Jobs
                                            </a>
                                        </div>
                                    </div>
                              ");

WriteLiteral("  </div>\r\n                            </div>\r\n                        </div>\r\n" +
                    "                    </div>\r\n");

WriteLiteral("                </div>\r\n");

WriteLiteral("            </div>\r\n");

WriteLiteral("        ");

            
            #line 273 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
Write(jobsGrid.RenderFilterMenu());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-xs-12 option-control\" data-o" +
                    "ption-target=\"[{\'option-set\':\'jobOptions\',\'option-value\':[\'1\',\'2\',\'3\']}]\">\r\n   " +
                    "             ");

            
            #line 276 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
       Write(jobsGrid.RenderGrid());

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 279 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
   Write(Html.Partial("_SiteListComponentManageModal", new ViewDataDictionary { { "DataIndex", "SiteName"} }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");

            
            #line 280 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
   Write(Html.Partial("_StatusComponentManageModal"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");

            
            #line 281 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
   Write(Html.Partial("_QueueComponentManageModal"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");

            
            #line 282 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
       Write(Html.Partial("_ReportParametersModal"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 283 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    <form>\r\n        <input type=\"hidden\" name=\"ids\" value=\"\" />\r\n    </form>\r\n");

WriteLiteral("<!-- Secure Jobs Detail Modal -->\r\n<div id=\"seq-job-detail-modal\" class=\"modal fa" +
                    "de page-detail-modal\">\r\n    <div class=\"modal-dialog\">\r\n        <div class=\"modal" +
                    "-content\">\r\n            <div class=\"modal-header\">\r\n                <button type" +
                    "=\"button\" data-dismiss=\"modal\" class=\"close\" aria-hidden=\"true\">\r\n             " +
                    "       &times;\r\n                </button>\r\n                <h3>Secure Job Details" +
                    "</h3>\r\n            </div>\r\n            <div id=\"seq-job-detail\" class=\"modal-bo" +
                    "dy\">\r\n                <div class=\"form-horizontal\">\r\n                    <div" +
                    " class=\"form-group\">\r\n                        <div class=\"row\">\r\n                " +
                    "            <div class=\"col-sm-7\">\r\n                                <label cla" +
                    "ss=\"col-sm-5 control-label\">Name</label>\r\n                                <di" +
                    "v class=\"col-sm-7 form-control-static\" id = \"NAME\"></div>\r\n                      " +
                    "      </div>\r\n                            <div class=\"col-sm-5\">\r\n              " +
                    "                  <label class=\"col-sm-5 control-label\">Held As</label>\r\n       " +
                    "                         <div class=\"col-sm-7 form-control-static\" id= \"HELD_AS\">" +
                    "</div>\r\n                            </div>\r\n                        </div>\r\n    " +
                    "                </div>\r\n                    <div class=\"form-group\">\r\n          " +
                    "              <div class=\"row\">\r\n                            <div class=\"col-sm-7" +
                    "\">\r\n                                <label class=\"col-sm-5 control-label\">Time Cr" +
                    "eated</label>\r\n                                <div class=\"col-sm-7 form-control-" +
                    "static\" id = \"LOG_TIME\"></div>\r\n                            </div>\r\n               " +
                    "             <div class=\"col-sm-5\">\r\n                                <label class" +
                    "=\"col-sm-5 control-label\">Client</label>\r\n                                <div  " +
                    "id=\"CLIENT_NAME\" class=\"col-sm-7 form-control-static\"></div>\r\n                     " +
                    "       </div>\r\n                        </div>\r\n                    </div>\r\n        " +
                    "            <div class=\"form-group\">\r\n                        <div class=\"row\"> <" +
                    "br />\r\n                            <p> Additional properties coming soon</p>\r\n   " +
                    "                     </div>\r\n                    </div>   \r\n                </div" +
                    ">\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");

WriteLiteral("    <!-- Module Resources -->\r\n");

            
            #line 335 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
Write(gridbuilder.Resources());

            
            #line default
            #line hidden
            
            #line 335 "d:\users\devuser\desktop\pa7.1-master\obriria\views\secureJobs\Index.cshtml"
                            
    Script.Require("report_parameters");
    Stylesheet.Require("report_parameters");

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
