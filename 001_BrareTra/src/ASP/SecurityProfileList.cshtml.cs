/*
 * Renders a paged, sortable list of security profiles inside a form that also holds an
 * anti-forgery token and the filter controls produced by a child action. Execute sets the blank
 * layout and builds a WebGrid over the model's already paged Items and total count. When there are
 * items it writes a "from to of" summary, then emits the table, whose two cells each link to the
 * profile's Details page through DetailsLink. After the form closes it appends the markup held in
 * ViewBag.GridActionScripts, the shared grid post-data script bundle and a style rule for sortable
 * table headers.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    #line 1 "..\..\Views\_ViewStart.cshtml"
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.SecurityProfile;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Ties the class to this virtual view path so the view engine can locate it by that path.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/SecurityProfile/SecurityProfileList.cshtml")]
    public class _Views_SecurityProfile_SecurityProfileList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_SecurityProfile_SecurityProfileList_cshtml()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            
            #line 3 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
   // Assigned before any output; it replaces whatever layout _ViewStart set, because _ViewStart
   // runs before this page, so the list is wrapped in the blank layout.
   Layout = "~/Views/Shared/_BlankLayout.cshtml"; 

            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 10 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
 // The using block keeps the form element open until its closing brace, so the token, the filter
 // controls and the grid all sit inside one form, while the scripts written afterwards fall
 // outside it.
 using (Html.BeginForm()) 
{
    
            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
// Emits the hidden anti-forgery field inside the form so a posting action can validate it.
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
            
            #line 12 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
// Runs the ShowAllFilterControls child action of the Filters controller and writes its rendered
// output in place.
Write(Html.Action("ShowAllFilterControls", "Filters"));

            
            #line default
            #line hidden
WriteLiteral("    <div class=\"row text-center grid-section\">\r\n\r\n        <div class=\"col-" +
"md-12 table-responsive \">\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 37 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
             
            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
              
                // Paging and sorting are enabled, with SecurityProfileID as the default sort and
                // rows per page taken from the model; ajaxUpdateContainerId names the element
                // WebGrid refreshes when its paging or sorting links are used.
                var grid = new WebGrid(canPage: true,
                                        defaultSort: "SecurityProfileID",
                                        canSort: true,
                                        rowsPerPage: Model.PageSize,
                                        ajaxUpdateContainerId: "grid-items",
                                        htmlAttributes: new { id = "Items" });

                // With autoSortAndPage false the grid shows Items exactly as given, so the caller
                // must already have sorted and cut them to one page; rowCount supplies the full
                // total for the page count, e.g. TotalItems 45 with PageSize 10 gives 5 pages.
                grid.Bind(Model.Items, autoSortAndPage: false, rowCount: Model.TotalItems);
                grid.Pager(WebGridPagerModes.All);


            
            #line default
            #line hidden
WriteLiteral("                <div class=\"row\">\r\n                    <div class=\"col-md" +
"-5 col-sm-12 no-gutter pull-right \">\r\n");

            
            #line 50 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
                         // Skipped for an empty list, which would otherwise read "1 to 0 of 0
                         // items".
                         if (Model.TotalItems > 0)
                        {
                            var pagerText = "";
                            // The formula treats PageIndex as zero-based, so the first shown row
                            // is PageIndex * PageSize + 1; PageIndex 2 with PageSize 10 gives 21.
                            pagerText += (Model.Info.PageIndex * Model.PageSize + 1);
                            pagerText += " to ";
                            // The last row is capped at TotalItems so a short final page reads
                            // correctly: PageIndex 2, PageSize 10, TotalItems 25 gives min(30, 25)
                            // = 25, and the text becomes "21 to 25 of 25 items".
                            pagerText += Math.Min((Model.Info.PageIndex + 1) * Model.PageSize, Model.TotalItems);
                            pagerText += " of " + Model.TotalItems + " items";


            
            #line default
            #line hidden
WriteLiteral("                            <div class=\"text-right\">\r\n                        " +
"        ");

            
            #line 60 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
                               Write(pagerText);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n");

            
            #line 62 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n\r\n\r\n\r\n\r\n");

            
            #line 70 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
             // The pager labels replace WebGrid's defaults; each column's format callback casts
             // the row's Value back to the list item view model and passes it to DetailsLink with
             // a selector that picks the property used as link text.
             Write(grid.GetHtml(tableStyle: "table table-striped table-hover table-condensed ",
                firstText: "<<",
                headerStyle: "text-primary",
                previousText: "Previous",
                nextText: "Next",
                lastText: ">>",
                columns:
                    grid.Columns(
                        grid.Column(columnName: "Name", header: "Name",
                            format: item => DetailsLink((SecurityProfileListItemViewModel)item.Value, a => a.Name)),
                        grid.Column(columnName: "Name", header: "Description",
                            format: item => DetailsLink((SecurityProfileListItemViewModel)item.Value, a => a.Description))
)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        </div>\r\n    </div>\r\n");

            
            #line 95 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
}

            
            #line default
            #line hidden
            
            #line 96 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
// Html.Raw writes ViewBag.GridActionScripts without HTML encoding, so the markup the controller
// placed there reaches the page unchanged.
Write(Html.Raw(ViewBag.GridActionScripts));

            
            #line default
            #line hidden
            
            #line 97 "..\..\Views\SecurityProfile\SecurityProfileList.cshtml"
// Emits script tags for this bundle path, either one per file or one combined bundle depending on
// whether bundle optimization is on.
Write(Scripts.Render("~/Scripts/shared/grid-post-data.js"));

            
            #line default
            #line hidden
WriteLiteral(@"

<style>

    /* Sortable rows */
    table.sortable thead {
        cursor: pointer;
    }
</style>

");

        }

        /// <summary>
        /// Returns a deferred HelperResult: nothing is written until the grid renders the cell and
        /// runs the delegate against its own writer. The anchor points to SecurityProfile/Details
        /// with the row's SecurityProfileID as id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Web.WebPages.HelperResult DetailsLink(SecurityProfileListItemViewModel a, Func<SecurityProfileListItemViewModel, object> text)
        {
            return new System.Web.WebPages.HelperResult(__razor_template_writer => {
WriteLiteralTo(__razor_template_writer, " <a class='black' href=\"");
WriteTo(__razor_template_writer, Url.Action("Details", "SecurityProfile", new { id = a.SecurityProfileID }));
WriteLiteralTo(__razor_template_writer, "\"> ");
// The selector runs only when the cell renders; WriteTo HTML-encodes a plain string result, while
// the surrounding anchor markup is written raw.
WriteTo(__razor_template_writer, text(a));
WriteLiteralTo(__razor_template_writer, " </a>");
            });
        }
    }
}
#pragma warning restore 1591
