#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web.Mvc.Html;
    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Job/Edit.cshtml")]
    public partial class _Views_Job_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Job.EditViewModel>
    {
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Job\Edit.cshtml"
  
    ViewBag.Title = "Edit Job";


            
            #line default
            #line hidden
WriteLiteral("<div");

WriteLiteral(" id=\"job-edit-page\"");

WriteLiteral(">\n    <div");

WriteLiteral(" class=\"col-xs-12\"");

WriteLiteral(">\n        <div");

WriteLiteral(" class=\"col-xs-12 box box-primary\"");

WriteLiteral(" style=\"border-top-width:0\"");

WriteLiteral(">\n            <div");

WriteLiteral(" class=\"box-body\"");

WriteLiteral(" style=\"padding:10px 0\"");

WriteLiteral(">\n                <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\n");

WriteLiteral("                    ");

            
            #line 15 "..\..\Views\Job\Edit.cshtml"
               Write(Html.Partial("Edit", Model));

            
            #line default
            #line hidden
WriteLiteral("\n                </div>\n            </div>\n        </div>\n    </div>\n");

            
            #line 19 "..\..\Views\Job\Edit.cshtml"
     if (Model != null &&
        !String.IsNullOrWhiteSpace(Model.JobName) &&
        Model.Id != 0)
    {
            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"col-xs-12\"");

WriteLiteral(">\n            <div");

WriteLiteral(" class=\"col-xs-12 box box-primary\"");

WriteLiteral(">\n                <div");

WriteLiteral(" class=\"box-body\"");

WriteLiteral(" style=\"padding: 10px 0 1px\"");

WriteLiteral(">\n");

WriteLiteral("                    ");

            
            #line 25 "..\..\Views\Job\Edit.cshtml"
               Write(Html.Partial("_TabControlContainer", Model));

            
            #line default
            #line hidden
WriteLiteral("\n                </div>\n                <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\n");

WriteLiteral("                    ");

            
            #line 28 "..\..\Views\Job\Edit.cshtml"
               Write(Html.Action("Tabs", new { id = Model.Id }));

            
            #line default
            #line hidden
WriteLiteral("\n                </div>\n            </div>\n        </div>\n");

            
            #line 31 "..\..\Views\Job\Edit.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\n");

        }
    }
}
#pragma warning restore 1591
