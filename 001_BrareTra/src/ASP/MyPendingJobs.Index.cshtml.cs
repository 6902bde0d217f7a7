/*
 * Renders the pending print jobs list as a paged HTML table, taking all its input from ViewData
 * rather than from the untyped model. Execute first draws the header partial and a header row from
 * the "Headers" list. It then writes one row per entry of the paged "Entities" list: each header
 * column is filled by that header's own partial view, and the last cell holds View, Approve and
 * Reject links keyed by the job's PrintJobId. A footer pager builds page links that carry the
 * current sort, search and account keywords forward. The controller must supply Headers, Entities,
 * DisplayAccountColumn, SortType, SortProperty and SearchTerms, since each is dereferenced.
 */
#pragma warning disable 1591

namespace ASP
{
    #line 3 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    using BRAVOVIO.Tools.Entities;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\MyPendingJobs\Index.cshtml"
    using BrareTra.RALNOTEC.Entities.Entities;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\MyPendingJobs\Index.cshtml"
    using BrareTra.RALNOTEC.QueryManager.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\MyPendingJobs\Index.cshtml"
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    #line 9 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    
using Exceptions;
using BrareTra.RALNOTEC.QueryManager;
using BrareTra.Web.Models;
#line default
#line hidden
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    /// <summary>
    /// Maps the view path ~/Views/MyPendingJobs/Index.cshtml to this class; the model type is
    /// object, so the page reads nothing from Model.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyPendingJobs/Index.cshtml")]
    public class _Views_MyPendingJobs_Index_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        #line hidden
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_MyPendingJobs_Index_cshtml()
        {
        }
        /// <summary>
        /// Writes the page to the output strictly in source order, so the literal writes and loops
        /// below must keep their sequence to produce well-formed table markup.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
WriteLiteral("    \r\n");

            
            #line 12 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
 

// The as-cast yields null if the key is missing or holds another type, and the header loop below
// would then throw; the same list drives both the header row and every body row.
var Headers = ViewData["Headers"] as List<BrareTra.RALNOTEC.QueryManager.Models.NavigationHeaders>;
// A direct cast, so a non-string value under SortProperty throws here.
var SortProperty = (string)ViewData["SortProperty"];
var IsSort = true;


            
            #line 17 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
// The _IndexHeaders partial gets the header list as its model and renders above the table.
Write(Html.Partial("_IndexHeaders", Headers));

            
            #line default
            #line hidden
// The empty first header cell sits above the row-number column.
WriteLiteral("<div class=\"table-responsive\">\r\n    <table class=\"table table-hover\">\r\n        <thead>\r\n" +
"            <tr>\r\n                <th></th>\r\n");

            
            #line 23 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
                 foreach (var Header in Headers)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <th>");

            
            #line 25 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
                   Write(Header.Name);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n");

            
            #line 26 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody>\r\n");

            
            #line 30 "..\..\Views\MyPendingJobs\Index.cshtml"
  
    // Null when the key is absent or not this paged list type, which would make the row loop
    // throw.
    var Entities = ViewData["Entities"] as IEntityPagedList<MyPendingJobQueryModel>;
    // Row numbers start at 1 on every render, so a later page numbers its rows 1, 2, ... again
    // rather than continuing from the previous page.
    var ProceedIndex = 1;
    // Calling ToString on a missing key throws, and bool.Parse throws on text that is not a
    // boolean literal, so the controller must always set this value.
    var displayAccountColumn = bool.Parse(ViewData["DisplayAccountColumn"].ToString());

            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\MyPendingJobs\Index.cshtml"
     foreach (var entity in Entities)
    {
        var PrintManagement = entity as BrareTra.RALNOTEC.QueryManager.Models.MyPendingJobQueryModel;

            
            #line default
            #line hidden
WriteLiteral("        <tr>\r\n            <td>");

            
            #line 38 "..\..\Views\MyPendingJobs\Index.cshtml"
           Write(ProceedIndex);

            
            #line default
            #line hidden
WriteLiteral(".</td>\r\n");

            
            #line 39 "..\..\Views\MyPendingJobs\Index.cshtml"

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\MyPendingJobs\Index.cshtml"
             foreach (var Header in Headers)
            {
                // A fresh dictionary with the entity as its model, so setting Header and
                // PrintManagement per cell leaves the page's own ViewData untouched.
                var innerViewData = new ViewDataDictionary(entity);
                innerViewData["Header"] = Header;
                innerViewData["PrintManagement"] = PrintManagement;

            
            #line default
            #line hidden
WriteLiteral("                <td>");

            
            #line 43 "..\..\Views\MyPendingJobs\Index.cshtml"
               // The partial view name comes from the header's Partial(), so each column can
               // render the same entity differently.
               Write(Html.Partial(Header.Partial(), entity, innerViewData));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n");

            
            #line 44 "..\..\Views\MyPendingJobs\Index.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n            <td>\r\n                <div>\r\n");

WriteLiteral("                    <a");

// Each of the three links routes to an action on the current controller, with the job's PrintJobId
// as id.
WriteAttribute("href", Tuple.Create(" href=\"", 2169), Tuple.Create("\"", 2229)
            
            #line 47 "..\..\Views\MyPendingJobs\Index.cshtml"
, Tuple.Create(Tuple.Create("", 2176), Tuple.Create<System.Object, System.Int32>(Url.Action("Details", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 2176), false)
);

WriteLiteral(" class=\"btn btn-default btn-xs\"");

WriteLiteral(">View Job</a>\r\n");

WriteLiteral("                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2300), Tuple.Create("\"", 2365)
            
            #line 48 "..\..\Views\MyPendingJobs\Index.cshtml"
, Tuple.Create(Tuple.Create("", 2307), Tuple.Create<System.Object, System.Int32>(Url.Action("ApproveJob", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 2307), false)
);

WriteLiteral(" class=\"btn btn-default btn-xs\"");

WriteLiteral(">Approve</a>\r\n");

WriteLiteral("                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 2434), Tuple.Create("\"", 2524)
            
            #line 49 "..\..\Views\MyPendingJobs\Index.cshtml"
, Tuple.Create(Tuple.Create("", 2441), Tuple.Create<System.Object, System.Int32>(Url.Action("RejectJob", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 2441), false)
);

WriteLiteral(" class=\"btn btn-default btn-xs\"");

WriteLiteral(">Reject</a>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n" +
"");

            
            #line 53 "..\..\Views\MyPendingJobs\Index.cshtml"
        // Incremented after the row is written, so the first row shows "1.".
        ProceedIndex++;
    }

            
            #line default
            #line hidden
WriteLiteral("        </tbody>\r\n        <tfoot>\r\n        <tr>\r\n            <td colspan=\"");

            
            #line 57 "..\..\Views\MyPendingJobs\Index.cshtml"
                   // One more than the header count, e.g. 4 headers give colspan 5, matching the
                   // empty first header cell plus one cell per header.
                   Write(Headers.Count + 1);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

WriteLiteral("                ");

            
            #line 58 "..\..\Views\MyPendingJobs\Index.cshtml"
           // Each page link keeps St, Sp, K and both account keywords. Direction is "Asc" when
           // SortType is "Desc" and "Desc" for any other value. SortType, SortProperty and
           // SearchTerms must be present because ToString is called on them, while the account
           // keywords may be null.
           Write(Html.PagedListPager(Entities, page => Url.Action("Index", "MyPendingJobs", new { Page = page, St = ViewData["SortType"].ToString(), Sp = ViewData["SortProperty"].ToString(), K = ViewData["SearchTerms"].ToString(), AccDescK = ViewData["AccountDescriptionKeyword"], AccCodeK = ViewData["AccountCodeKeyword"], Direction = ViewData["SortType"].ToString() != "Desc" ? "Desc" : "Asc"}), PagedListRenderOptions.PageNumbersOnly));

            
            #line default
            #line hidden
// Closes the footer row, the table and the wrapper div; the HTML comment is sent to the browser
// as-is.
WriteLiteral(" <!-- x of x pages -->\r\n            </td>\r\n        </tr>\r\n        </tfoot>\r\n    </" +
"table>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
