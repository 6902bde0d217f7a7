namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Controllers;
    using BrareTra.RALNOTEC.Web.Extensions;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyPendingJobs/SearchCriteria.cshtml")]
    public class _Views_MyPendingJobs_SearchCriteria_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Shared.JobSearchCriteriaViewModel> {
        
        #line hidden
        
        public _Views_MyPendingJobs_SearchCriteria_cshtml() {
        }
        public override void Execute() {
WriteLiteral("\r\n\r\n<div");

WriteAttribute("class", Tuple.Create(" class=\"", 120), Tuple.Create("\"", 270)
, Tuple.Create(Tuple.Create("", 128), Tuple.Create("pendingJobSearch", 128), true)
, Tuple.Create(Tuple.Create(" ", 144), Tuple.Create("topSpace", 145), true)
, Tuple.Create(Tuple.Create(" ", 153), Tuple.Create("pendingJobsPanelContentSearch", 154), true)
, Tuple.Create(Tuple.Create(" ", 187), Tuple.Create("ui-dialog", 188), true)
, Tuple.Create(Tuple.Create(" ", 197), Tuple.Create("ui-widget-content", 198), true)
, Tuple.Create(Tuple.Create(" ", 215), Tuple.Create("ui-corner-bottom", 216), true)
, Tuple.Create(Tuple.Create(" ", 232), Tuple.Create("js-criteria-panel", 233), true)
, Tuple.Create(Tuple.Create(" ", 250), Tuple.Create("hidden", 251), true)
);

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"pendingJobClose\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><label");

WriteLiteral(" class=\"searchLabel\"");

WriteLiteral(" for=\"searchOptionDocumentName\"");

WriteLiteral(">");

            
            #line 7 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                                   Write(Model.DocumentNameHeading);

            
            #line default
            #line hidden
WriteLiteral(":</label></div>\r\n    <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><input");

WriteLiteral(" tabindex=\"1\"");

WriteLiteral(" id=\"searchOptionDocumentName\"");

WriteLiteral(" data-key=\"DocumentName\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"js-render-command pendingJobSearchField searchEditBox\"");

WriteLiteral(" /></div>\r\n");


            
            #line 9 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    
            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
     foreach (var displayFieldOption in Model.DisplayOptions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><label");

WriteLiteral(" class=\"searchLabel\"");

WriteAttribute("for", Tuple.Create(" for=\"", 641), Tuple.Create("\"", 704)
, Tuple.Create(Tuple.Create("", 647), Tuple.Create("searchOption", 647), true)
, Tuple.Create(Tuple.Create("", 659), Tuple.Create<System.Object, System.Int32>(displayFieldOption.Key, 659), false)
);
WriteLiteral(">");

            
            #line 11 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                                            Write(displayFieldOption.Heading);

            
            #line default
            #line hidden
WriteLiteral(":</label></div>\r\n        <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><input");

WriteLiteral(" id=\"searchOption");

            
            #line 12 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                                      Write(displayFieldOption.Key);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-key=\"");

            
            #line 12 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                                                              Write(displayFieldOption.Key);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"js-render-command pendingJobSearchField searchEditBox\"");

WriteLiteral(" /></div>\r\n");


            
            #line 13 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"searchEditField searchInDocumentGroup\"");

WriteLiteral("><label");

WriteLiteral(" class=\"searchLabel\"");

WriteLiteral(" for=\"searchInDocument\"");

WriteLiteral(">Search:</label></div>\r\n    <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><select");

WriteLiteral(" tabindex=\"");

            
            #line 14 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                                                   Write(Model.DisplayOptions.Count + 2);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" id=\"searchInDocument\"");

WriteLiteral(" data-key=\"SearchInDocuments\"");

WriteLiteral(" class=\"js-render-command pendingJobSearchField searchEditBox padTop\"");

WriteLiteral(">\r\n");


            
            #line 15 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
     foreach (var searchOption in Model.DropdownOptions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <option");

WriteAttribute("value", Tuple.Create(" value=\"", 1305), Tuple.Create("\"", 1333)
, Tuple.Create(Tuple.Create("", 1313), Tuple.Create<System.Object, System.Int32>(searchOption.Key, 1313), false)
);
WriteLiteral(">");

            
            #line 17 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                           Write(searchOption.Heading);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");


            
            #line 18 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    </select></div>\r\n\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"searchEditField\"");

WriteLiteral("><input");

WriteLiteral(" data-key=\"form\"");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1505), Tuple.Create("\"", 1521)
, Tuple.Create(Tuple.Create("", 1513), Tuple.Create("Search", 1513), true)
);
WriteLiteral(" /><input");

WriteLiteral(" data-key=\"action\"");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1549), Tuple.Create("\"", 1577)
, Tuple.Create(Tuple.Create("", 1557), Tuple.Create<System.Object, System.Int32>(Model.SearchStatus, 1557), false)
);
WriteLiteral(" /></div>\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"searchFixedTop\"");

WriteLiteral("><div");

WriteLiteral(" id=\"pendingJobSearchClearButton\"");

WriteLiteral(" class=\"js-btn-secondary fixedCommandButton fixedCommandButtonLeft\"");

WriteLiteral("><span>Clear</span></div><div");

WriteLiteral(" id=\"pendingJobSearchButton\"");

WriteLiteral(" class=\"js-btn-primary fixedCommandButton\"");

WriteLiteral(">Search</div></div>\r\n");


            
            #line 23 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    
            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
     foreach (var displayFieldOption in Model.DisplayOptions)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"searchEditField via-scroll\"");

WriteLiteral("><input");

WriteLiteral(" id=\"old");

            
            #line 25 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
                                                            Write(displayFieldOption.Key);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1770), Tuple.Create("\"", 1809)
, Tuple.Create(Tuple.Create("", 1778), Tuple.Create<System.Object, System.Int32>(displayFieldOption.Value, 1778), false)
);
WriteLiteral(" type=\"hidden\"");

WriteLiteral(" /></div>\r\n");


            
            #line 26 "..\..\Views\MyPendingJobs\SearchCriteria.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
