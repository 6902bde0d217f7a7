#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Groups/ChangeMembers.cshtml")]
    public partial class _Views_Groups_ChangeMembers_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Group.GroupWebGridPage>
    {
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Group\ChangeMembers.cshtml"
  
    ViewBag.Title = "Change Members";



            
            #line default
            #line hidden
WriteLiteral("\n<div");

WriteLiteral(" id=\"copy-page\"");

WriteLiteral(">\n <div");

WriteLiteral(" class=\"col-xs-12\"");

WriteLiteral(">\n  <div");

WriteLiteral(" class=\"box box-primary\"");

WriteLiteral(">\n   <div");

WriteLiteral(" class=\"box-header\"");

WriteLiteral(">\n    <div");

WriteLiteral(" class=\"bg-light-blue-gradient col-md-9 col-sm-7 col-xs-12\"");

WriteLiteral(" style=\"position: inherit; padding: 3px; line-height:16px\"");

WriteLiteral(">\n     <div");

WriteLiteral(" class=\"btn-toolbar col-md-6 col-xs-12\"");

WriteLiteral(" style=\"float:left;\"");

WriteLiteral(">\n\n     </div>\n     <div");

WriteLiteral(" class=\"input-group pull-right\"");

WriteLiteral(" style=\"width: 200px; margin-top:0\"");

WriteLiteral(">\n\n      \n      <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"searchText\"");

WriteLiteral(" name=\"q\"");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(" placeholder=\"Find Name\"");

WriteLiteral(">\n      <span");

WriteLiteral(" class=\"input-group-addon\"");

WriteLiteral(">\n       <span");

WriteLiteral(" class=\"glyphicon glyphicon-search\"");

WriteLiteral("></span>\n      </span>\n     </div>\n    </div>\n   </div>\n   <div");

WriteLiteral(" class=\"box-body\"");

WriteLiteral(" style=\"padding-top:64px\"");

WriteLiteral(">\n     <div");

WriteLiteral(" class=\"col-md-2 col-sm-2 col-xs-12\"");

WriteLiteral(">\n"
);

            
            #line 38 "..\..\Views\Group\ChangeMembers.cshtml"
     using (Html.BeginForm("ChangeMembers", "Group", FormMethod.Post, new { @id = "PostForm", @name = "PostForm" }))
     {

            
            #line default
            #line hidden
            
            #line 40 "..\..\Views\Group\ChangeMembers.cshtml"
     Write(Html.HiddenFor(m => m.GroupId));

            
            #line default
            #line hidden
            
            #line 40 "..\..\Views\Group\ChangeMembers.cshtml"
                                         
            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Group\ChangeMembers.cshtml"
     Write(Html.Hidden("SearchText", (string)this.ViewData["SearchText"], new { id = "SearchText" }));

            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Group\ChangeMembers.cshtml"
                                                                         
            
            #line default
            #line hidden
WriteLiteral("\n      <strong");

WriteLiteral(" style=\"margin: 20px 0 20px 0; display: block; font-size: 21px\"");

WriteLiteral(">Group Membership Type</strong>\n");

WriteLiteral("      ");

            
            #line 44 "..\..\Views\Group\ChangeMembers.cshtml"
 Write(Html.DropDownListFor(model => model.GroupMembershipType, new SelectList(Enum.GetValues(typeof(BrareTra.RALNOTEC.Models.PAGroupMembershipType))), new { @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral("<br><br>\n");

WriteLiteral("      <button");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" id=\"applyChangesBtn\"");

WriteLiteral(">Apply changes</button>\n");

            
            #line 46 "..\..\Views\Group\ChangeMembers.cshtml"
     }

            
            #line default
            #line hidden
WriteLiteral("\n     </div>\n     <div");

WriteLiteral(" id=\"contentToSearch\"");

WriteLiteral(" class=\"col-md-10 col-sm-10 col-xs-12\"");

WriteLiteral(" style=\"margin-top:25px\"");

WriteLiteral(">\n"
);

            
            #line 51 "..\..\Views\Group\ChangeMembers.cshtml"
       if (Model.GroupWebGrid != null)
       {
            // Add that check cause in error WebGrid is rendering
            
            #line default
            #line hidden
            
            #line 53 "..\..\Views\Group\ChangeMembers.cshtml"
Write(Model.GroupWebGrid.GetHtml(
                    tableStyle: "table table-bordered table-hover table-striped",
                    htmlAttributes: new { @class = "quasatoGrid" },
                    alternatingRowStyle: "alt",
                    selectedRowStyle: "selected",
                    columns: Model.GroupWebGrid.Columns(
                        Model.GroupWebGrid.Column("Checked", header: "", style: "hidden columnIsChecked", format: (item) => GetCheckboxControl(item)),
                        Model.GroupWebGrid.Column("Username", header: "Username", format: (item) => GetAnchorControl(item)),
                        Model.GroupWebGrid.Column("Domain", header: "Domain")
                        )

                ));

            
            #line default
            #line hidden
            
            #line 66 "..\..\Views\Group\ChangeMembers.cshtml"
                 

            
            #line default
            #line hidden
WriteLiteral("     ");

WriteLiteral("");

WriteLiteral("\n");

WriteLiteral("   ");

            
            #line 67 "..\..\Views\Group\ChangeMembers.cshtml"

       }

            
            #line default
            #line hidden
WriteLiteral("    </div>\n  </div>\n  </div>\n  </div>\n </div>\n</div>\n");

DefineSection("scripts", () => {

WriteLiteral("\n    <script>\n        $(document).ready(function () {\n            loadChangeGroupMembersPage();\n        });\n    </script>\n");

}
);

        }
    }
}
#pragma warning restore 1591
