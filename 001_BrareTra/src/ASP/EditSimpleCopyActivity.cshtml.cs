#pragma warning disable 1591

namespace ASP
{
	using System.Web.Mvc;
	using System.Web.Mvc.Html;
	using BrareTra.RALNOTEC.CopyAuditModels;

	using System.Web.Optimization;


	#line 1 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/CopyAudit/EditSimpleCopyActivity.cshtml")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	public class _Views_CopyAudit_EditSimpleCopyActivity_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CopyAudit.SimpleActivityViewModel>
	{
		#line hidden
		public _Views_CopyAudit_EditSimpleCopyActivity_cshtml()
		{
		}

		public override void Execute()
		{

#line 1 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
 
    ViewBag.Title = "Manage Copy Activity";
    Layout = "~/Views/Shared/_DialogLayout.cshtml";
    var activityType = Model == null ? ActivityTypes.OfficeActivity : Model.Type;
    var isFleetWide = activityType == ActivityTypes.FleetWideActivity;
    var editText = string.Format("Edit {0}", isFleetWide ? "Enterprise Copy Activity" : activityType.ToString ());
    var addText  = string.Format("Add {0}", isFleetWide ? "Enterprise Copy Activity" : "Copy Task");

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" id=\"dialog-container\"");

WriteLiteral(" class=\"dialog-scroll-container dialog-full-scroll-form\"");

WriteLiteral(">\r\n    ");

#line 11 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
 if (Model != null && Model.Id > 0)
    {

#line default
#line hidden
WriteLiteral("    <h1>");

#line 13 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(editText);

#line default
#line hidden
WriteLiteral("</h1>\r\n    \r\n");

#line 15 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
    }
    
    
    else
    {

#line default
#line hidden
WriteLiteral("    <h1>");

#line 19 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(addText);

#line default
#line hidden
WriteLiteral("</h1>    \r\n");

#line 20 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
    }

#line default
#line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"message  \"");

WriteLiteral("></div>\r\n\r\n    <section");

WriteLiteral(" class=\"dialog-full-scroll-content dialog-scroll-content\"");

WriteLiteral(">\r\n\r\n");

#line 24 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
    using (Html.BeginForm("EditSimpleCopyActivity", "CopyAudit", FormMethod.Post, new {@action="/CopyAudit/EditSimpleCopyActivity", @id="saveSimpleActivityForm", @class ="clearfix block "}))
    {

#line default
#line hidden
WriteLiteral("        ");

#line 25 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.AntiForgeryToken());

#line default
#line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"alert alert-danger message\"");

WriteLiteral(" role=\"alert\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"servererror\"");

WriteLiteral(">");

WriteLiteral("</span>\r\n        </div>\r\n");

WriteLiteral("        ");

#line 30 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.Type));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

#line 31 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.UpdateDateTime));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

#line 32 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.Id));

#line default
#line hidden
WriteLiteral("\r\n        \r\n");

WriteLiteral("        ");

#line 34 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.StartDate));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

#line 35 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.EndDate));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

#line 36 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
   Write(Html.HiddenFor(m => m.Users));

#line default
#line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("        <fieldset>\r\n            <div");

WriteLiteral(" class=\"form-row\"");

WriteLiteral(">\r\n                <label");

WriteLiteral(" for=\"Name\"");

WriteLiteral(">Name</label>\r\n");

WriteLiteral("                ");

#line 40 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
           Write(Html.TextBoxFor(m => m.Name, new { @class = "form-control input-medium", @maxLength= 0xFF, id ="nameinput" }));

#line default
#line hidden
WriteLiteral("\r\n                <p");

WriteLiteral(" class=\"name-field-validation\"");

WriteLiteral(" hidden");

WriteLiteral("></p>\r\n");

WriteLiteral("                ");

#line 42 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
           Write(Html.ValidationMessageFor(m => m.Name, "", new { @class = "field-validation-error", id = "name-server-side-validation" }));

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n");

WriteLiteral("            ");

#line 44 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
       Write(Html.Partial(Links.Views.CopyAudit.OfficeActivityRules, new { Rules = Model != null ? Model.Rules : new BrareTra.RALNOTEC.Web.ViewModels.CopyAudit.SimpleActivityViewModel(), groupId = ViewBag.groupId }));

#line default
#line hidden
WriteLiteral("\r\n        </fieldset>\r\n");

#line 46 "Z:\Files\Branches\10.5.x\apps\lanrarix-main\Views\CopyAudit\EditSimpleCopyActivity.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n    </section>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"dialog-button-container\"");

WriteLiteral(">\r\n    <button");

WriteLiteral(" id=\"saveSimpleActivityButton\"");

WriteLiteral(" class=\"button-primary dialog-save-button dialog-form-save\"");

WriteLiteral(" title=\"Add Office\"");

WriteLiteral(">Add</button>\r\n    <button");

WriteLiteral(" id=\"btnCancel\"");

WriteLiteral(" title=\"Cancel the current operation\"");

WriteLiteral(" class=\"button-secondary dialog-cancel-button dialog-form-cancel\"");

WriteLiteral(">Cancel</button>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
