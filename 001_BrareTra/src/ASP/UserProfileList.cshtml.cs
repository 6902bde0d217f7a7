/*
 * Renders a paged, sortable list of user profiles inside a form that also holds an anti-forgery
 * token and the filter controls produced by a child action. Execute sets the blank layout and
 * binds a WebGrid to the model's already paged Items and total count. When there are items it
 * writes a "from to of" summary, then emits a seven-column table in which every cell links to that
 * user's Details page through DetailsLink. After the form closes it appends the markup in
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
    
    #line 6 "..\..\Views\UserProfile\UserProfileList.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.UserProfile;
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Ties the class to this virtual view path so the view engine can locate it by that path.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserProfile/UserProfileList.cshtml")]
    public class _Views_UserProfile_UserProfileList_cshtml : System.Web.Mvc.WebViewPage<BrareTra.Web.Infrastructure.PA7WebGridPage>
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public _Views_UserProfile_UserProfileList_cshtml()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            
            #line 3 "..\..\Views\UserProfile\UserProfileList.cshtml"
   // Set before any output; it takes precedence over the layout chosen in _ViewStart, which runs
   // first, so the page uses the blank layout.
   Layout = "~/Views/Shared/_BlankLayout.cshtml"; 

            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 10 "..\..\Views\UserProfile\UserProfileList.cshtml"
 // Everything up to the matching closing brace renders inside one form element, because disposing
 // the form writes its closing tag; the scripts after it lie outside the form.
 using (Html.BeginForm()) 
{
    
            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\UserProfile\UserProfileList.cshtml"
// Places the hidden anti-forgery field inside the form so a posting action can check it.
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
            
            #line 12 "..\..\Views\UserProfile\UserProfileList.cshtml"
// Executes the Filters controller's ShowAllFilterControls child action and inserts its output
// here.
Write(Html.Action("ShowAllFilterControls", "Filters"));

            
            #line default
            #line hidden
WriteLiteral("    <div class=\"row text-center grid-section\">\r\n\r\n        <div class=\"col-" +
"md-12 table-responsive \">\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 37 "..\..\Views\UserProfile\UserProfileList.cshtml"
             
            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\UserProfile\UserProfileList.cshtml"
              
                // Rows per page come from the model and the default sort is FirstName; links for
                // paging and sorting refresh the element named by ajaxUpdateContainerId.
                var grid = new WebGrid(canPage: true,
                                            defaultSort: "FirstName",
                                            canSort: true,
                                            rowsPerPage: Model.PageSize,
                                            ajaxUpdateContainerId: "grid-items",
                                            htmlAttributes: new { id = "Items" });

                // Because autoSortAndPage is false the grid neither sorts nor pages Items itself,
                // so the caller must pass one page already in order; rowCount gives the full
                // total, e.g. TotalItems 31 with PageSize 10 yields 4 pages.
                grid.Bind(Model.Items, autoSortAndPage: false, rowCount: Model.TotalItems);
                grid.Pager(WebGridPagerModes.All);


            
            #line default
            #line hidden
WriteLiteral("                <div class=\"row\">\r\n                    <div class=\"col-md-5 col" +
"-sm-12 no-gutter pull-right \">\r\n");

            
            #line 53 "..\..\Views\UserProfile\UserProfileList.cshtml"
                         // An empty list shows no summary; without this test it would read "1 to 0
                         // of 0 items".
                         if (Model.TotalItems > 0)
                        {
                            var pagerText = "";
                            // PageIndex is read from Items and used as zero-based: the first row
                            // number is PageIndex * PageSize + 1, so PageIndex 0 with PageSize 10
                            // gives 1.
                            pagerText += (Model.Items.PageIndex * Model.PageSize + 1);
                            pagerText += " to ";
                            // The end row is capped at the total so the last page is not
                            // overstated: PageIndex 3, PageSize 10, TotalItems 31 gives min(40,
                            // 31) = 31, making "31 to 31 of 31 items".
                            pagerText += Math.Min((Model.Items.PageIndex + 1) * Model.PageSize, Model.TotalItems);
                            pagerText += " of " + Model.TotalItems + " items";


            
            #line default
            #line hidden
WriteLiteral("                            <div class=\"text-right\">\r\n                        " +
"        ");

            
            #line 63 "..\..\Views\UserProfile\UserProfileList.cshtml"
                               Write(pagerText);

            
            #line default
            #line hidden
WriteLiteral("\r\n                            </div>\r\n");

            
            #line 65 "..\..\Views\UserProfile\UserProfileList.cshtml"
                        }

            
            #line default
            #line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n\r\n\r\n\r\n\r\n");

            
            #line 73 "..\..\Views\UserProfile\UserProfileList.cshtml"
             // Each column casts the row's Value to the list item view model and lets DetailsLink
             // wrap the chosen property in a link. columnName is what the grid sends as the sort
             // field, so it need not match the property shown: the "SecurityRole" column displays
             // the nested SecurityProfile's Name, which means every row's SecurityProfile must be
             // set when the cell renders.
             Write(grid.GetHtml(tableStyle: "table table-striped table-hover table-condensed ",
                            firstText: "<<",
                            headerStyle: "text-primary",
                            previousText: "Previous",
                            nextText: "Next",
                            lastText: ">>",
                            columns:
                                grid.Columns(

                                grid.Column(columnName: "FirstName", header: "First Name",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.FirstName)),
                                                grid.Column(columnName: "MiddleName", header: "Middle Name",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.MiddleName)),
                                                
                                                grid.Column(columnName: "LastName", header: "Last Name",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.LastName)),
                                                grid.Column(columnName: "UserName", header: "User Name",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.UserName)),
                                                grid.Column(columnName: "NtAccount", header: "Windows Account",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.NtAccount)),
                                                grid.Column(columnName: "Email", header: "Email",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.Email)),
                                                grid.Column(columnName: "SecurityRole", header: "Security role name",
                                                format: item => DetailsLink((ProfileListItemViewModel)item.Value, a => a.SecurityProfile.Name))
)));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

            
            #line 98 "..\..\Views\UserProfile\UserProfileList.cshtml"
}
    
            
            #line default
            #line hidden
            
            #line 99 "..\..\Views\UserProfile\UserProfileList.cshtml"
// Html.Raw writes the controller-supplied ViewBag.GridActionScripts with no HTML encoding, so its
// markup reaches the page unchanged.
Write(Html.Raw(ViewBag.GridActionScripts));

            
            #line default
            #line hidden
            
            #line 100 "..\..\Views\UserProfile\UserProfileList.cshtml"
// Emits script tags for this bundle path, as separate files or one combined bundle depending on
// whether bundle optimization is enabled.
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
        /// Builds a HelperResult whose delegate runs only when the grid writes the cell, using the
        /// grid's writer. The href goes to UserProfile/Details with the row's UserProfileID as id.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Web.WebPages.HelperResult DetailsLink(ProfileListItemViewModel a, Func<ProfileListItemViewModel, object> text)
        {
            return new System.Web.WebPages.HelperResult(__razor_template_writer => {
WriteLiteralTo(__razor_template_writer, " <a class='black' href=\"");
WriteTo(__razor_template_writer, Url.Action("Details", "UserProfile", new { id = a.UserProfileID }));
WriteLiteralTo(__razor_template_writer, "\"> ");
// The selector is evaluated at render time and a string result is HTML-encoded by WriteTo; the
// literal anchor tags around it are written raw.
WriteTo(__razor_template_writer, text(a));
WriteLiteralTo(__razor_template_writer, " </a>");
            });
        }
    }
}
#pragma warning restore 1591
