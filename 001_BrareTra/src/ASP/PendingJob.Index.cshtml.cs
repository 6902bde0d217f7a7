/*
 * Renders the pending-job list entirely from ViewData, in a fixed order: a headers partial, then a
 * table, then page links, then a pager partial. The table has a numbering column, one column per
 * entry in the "Headers" list, and an actions column. Every body row walks that same list again,
 * so cells stay aligned with their headings. Each cell's markup comes from a partial chosen by its
 * header. The controller must fill "Headers", "Entities", "SortType", "SortProperty",
 * "SearchTerms" and "ModelPager" before the view runs.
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
    
    #line 31 "..\..\Views\PendingJob\Index.cshtml"
    using BrareTra.RALNOTEC.QueryManager.Models;
    
    #line default
    #line hidden
    
    #line 33 "..\..\Views\PendingJob\Index.cshtml"
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    #line 8 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
    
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
    /// Mapped to ~/Views/PendingJob/Index.cshtml with an object model, so none of the data arrives
    /// through Model; it is all read from ViewData by key.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/Index.cshtml")]
    public class _Views_PendingJob_Index_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        #line hidden
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_PendingJob_Index_cshtml()
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
WriteLiteral("    \r\n");

            
            #line 12 "..\..\Infrastructure\Razor\GenericViews\Index.cshtml"
 

// A missing or mistyped "Headers" entry leaves this null and the header loop throws.
var Headers = ViewData["Headers"] as List<BrareTra.RALNOTEC.QueryManager.Models.NavigationHeaders>;
// The direct cast throws InvalidCastException when the entry holds a non-string value; a missing
// entry simply gives null.
var SortProperty = (string)ViewData["SortProperty"];
var IsSort = true;


            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\PendingJob\Index.cshtml"
// The headers partial goes above the table and receives the same list used for the headings.
Write(Html.Partial("_IndexHeaders", Headers));
    
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(">\r\n\t\t<table");

WriteLiteral(" class=\"table\"");

// The first heading is blank to sit over the row-number column; a closing blank heading sits over
// the action buttons.
WriteLiteral(">\r\n            <tr>\r\n                <th>\r\n\r\n                </th>\r\n\r\n");

            
            #line 53 "..\..\Views\PendingJob\Index.cshtml"
                     // The order of this list sets the column order; the per-row loop below walks
                     // the same list, so reordering it moves headings and cells together.
                     foreach (var Header in Headers)
                {

            
            #line default
            #line hidden
WriteLiteral("                    <th>");

            
            #line 55 "..\..\Views\PendingJob\Index.cshtml"
                   Write(Header.Name);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n");

            
            #line 56 "..\..\Views\PendingJob\Index.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("                <th></th>\r\n            </tr>\r\n\r\n");

            
            #line 60 "..\..\Views\PendingJob\Index.cshtml"
  
                // A missing "Entities" entry leaves this null and the row loop throws; an empty
                // page renders only the headings.
                var Entities = ViewData["Entities"] as IEntityPagedList<PendingJobQueryModel>;
                // Numbering restarts at 1 on each page.
                var ProceedIndex = 1;

            
            #line default
            #line hidden
            
            #line 66 "..\..\Views\PendingJob\Index.cshtml"
                 foreach (var entity in Entities)
                {
                    // Entities is already typed to PendingJobQueryModel, so this cast returns the
                    // same reference and is null only for a null item; a null here makes the
                    // PrintJobId lookups in the action links throw.
                    var PrintManagement = entity as BrareTra.RALNOTEC.QueryManager.Models.PendingJobQueryModel;

            
            #line default
            #line hidden
WriteLiteral("                        <tr>\r\n                            <td>");

            
            #line 69 "..\..\Views\PendingJob\Index.cshtml"
                           Write(ProceedIndex);

            
            #line default
            #line hidden
WriteLiteral(" . </td>\r\n");

            
            #line 70 "..\..\Views\PendingJob\Index.cshtml"
                             foreach (var Header in Headers)
                            {
                                // A fresh view data per cell, seeded with the row entity, keeps
                                // one header's values out of the next cell.
                                var innerViewData = new ViewDataDictionary(entity);
                                // The cell partial reads its column's settings and the row's job
                                // from these two keys, so renaming either key here breaks every
                                // column partial.
                                innerViewData["Header"] = Header;
                                innerViewData["PrintManagement"] = PrintManagement;

            
            #line default
            #line hidden
WriteLiteral("                                <td>");

            
            #line 74 "..\..\Views\PendingJob\Index.cshtml"
                               // Header.Partial() names the view for this column, so each column
                               // can format the same entity in its own way; the entity is passed
                               // as the model, and innerViewData supplies the extra values.
                               Write(Html.Partial(Header.Partial(), entity, innerViewData));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n");

            
            #line 75 "..\..\Views\PendingJob\Index.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("\r\n                            <td>\r\n");

WriteLiteral("                                <a");

// The numeric pairs are positions in the Razor source. The false flag marks the URL as a computed
// value rather than a literal, so it is HTML-encoded when written.
WriteAttribute("href", Tuple.Create(" href=\"", 3037), Tuple.Create("\"", 3112)
            
            #line 77 "..\..\Views\PendingJob\Index.cshtml"
, Tuple.Create(Tuple.Create("", 3044), Tuple.Create<System.Object, System.Int32>(Url.Action("Details", "PendingJob", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 3044), false)
);

// All three action links share this button class, so restyling them means changing it in three
// places.
WriteLiteral(" class=\"mm-btn mm-btn-xs\"");

// The link text is fixed English, while the headings come from header names.
WriteLiteral(">View Job</a>\r\n");

WriteLiteral("                                <a");

// Approve and Reject point at the MyPendingJobs controller, so both lists share those actions;
// renaming them there breaks these links.
WriteAttribute("href", Tuple.Create(" href=\"", 3178), Tuple.Create("\"", 3268)
            
            #line 78 "..\..\Views\PendingJob\Index.cshtml"
, Tuple.Create(Tuple.Create("", 3185), Tuple.Create<System.Object, System.Int32>(Url.Action("ApproveJob", "MyPendingJobs", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 3185), false)
);

WriteLiteral(" class=\"mm-btn mm-btn-xs\"");

WriteLiteral(">Approve</a>\r\n");

WriteLiteral("\r\n");

// Each action link takes the same PrintJobId. A job with no valid id still renders all three
// links, but they point at ids the actions may not find.
WriteLiteral("                                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 3373), Tuple.Create("\"", 3462)
            
            #line 80 "..\..\Views\PendingJob\Index.cshtml"
, Tuple.Create(Tuple.Create("", 3380), Tuple.Create<System.Object, System.Int32>(Url.Action("RejectJob", "MyPendingJobs", new { id = PrintManagement.PrintJobId })
            
            #line default
            #line hidden
, 3380), false)
);

WriteLiteral(" class=\"mm-btn mm-btn-xs\"");

WriteLiteral(">Reject</a>\r\n");

// Rows are closed before ProceedIndex is advanced, so the number in the first cell always matches
// the row's position on this page.
WriteLiteral("                            </td>\r\n                        </tr>\r\n");

            
            #line 83 "..\..\Views\PendingJob\Index.cshtml"
                    // Advanced after the row so the first row shows 1.
                    ProceedIndex++;
                }

            
            #line default
            #line hidden
// The table closes after the last entity. With an empty page, only the heading row appears between
// the open and close tags.
WriteLiteral("        </table>\r\n");

WriteLiteral("        <div");

// The pager is written outside the table, so it renders even when the page holds no rows.
WriteLiteral(">\r\n            ");

            
            #line 86 "..\..\Views\PendingJob\Index.cshtml"
       // Page links keep sort and search terms but not the account filters; SortType, SortProperty
       // and SearchTerms must be non-null or ToString throws.
       Write(Html.PagedListPager(Entities, page => Url.Action("Index", new { Page = page, St = ViewData["SortType"].ToString(), Sp = ViewData["SortProperty"].ToString(), K = ViewData["SearchTerms"].ToString() })));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(">\r\n            ");

            
            #line 88 "..\..\Views\PendingJob\Index.cshtml"
       // The "ModelPager" entry is passed through untyped, so its type must match what
       // _PagerPartial expects.
       Html.RenderPartial("_PagerPartial", ViewData["ModelPager"]);

            
            #line default
            #line hidden
// This closes the outer div opened before the table.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

        }
    }
}
#pragma warning restore 1591
