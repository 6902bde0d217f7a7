#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Authentication;
    
    #line 2 "..\..\Views\CustomField\Manage.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\CustomField\Manage.cshtml"
    using Telerik.Web.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\CustomField\Manage.cshtml"
    using Telerik.Web.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\CustomField\Manage.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared.Controls.FormControls;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomField/Manage.cshtml")]
    public class _Views_CustomField_Manage_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomField.ManageViewModel>
    {
        static _Views_CustomField_Manage_cshtml()
        {
        }
        public _Views_CustomField_Manage_cshtml()
        {
        }
        public override void Execute()
{



WriteLiteral("<link");

WriteAttribute("id", Tuple.Create(" id=\"", 5), Tuple.Create("\"", 65)
, Tuple.Create(Tuple.Create("", 10), Tuple.Create<System.Object, System.Int32>(Html.StylesheetId()
, 10), false)
);

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"");

#line 9 "..\..\Views\CustomField\Manage.cshtml"
              Write(Url.Content("~/Content/Site.min.css"));

#line default
#line hidden

WriteLiteral("\" />\r\n");



WriteLiteral(" \r\n");




DefineSection("heading", () => {

WriteLiteral(" Manage Custom Fields");

});


#line 19 "..\..\Views\CustomField\Manage.cshtml"

  
    ViewBag.NoNavBlock = true;
    ViewBag.MenuShow = "Configuration";
    ViewBag.MenuAction = "Manage";
    ViewBag.MenuController = "CustomField";

#line default
#line hidden


DefineSection("nav", () => {

#line 25 "..\..\Views\CustomField\Manage.cshtml"
   
    if (ViewBag.BackLink != null) 
    {

#line default
#line hidden

WriteLiteral("    <div");

WriteLiteral(" class=\"stationActions\"");

WriteLiteral(">\r\n        <a");

WriteLiteral(" href=\"");

#line 28 "..\..\Views\CustomField\Manage.cshtml"
      Write(ViewBag.BackLink);

#line default
#line hidden

WriteLiteral("\"");

WriteLiteral(" class=\"remove\"");

WriteLiteral(">Back</a>\r\n    </div>\r\n");

#line 30 "..\..\Views\CustomField\Manage.cshtml"
    }

#line default
#line hidden

});


#line 31 "..\..\Views\CustomField\Manage.cshtml"
Write(Html.RenderRouteBreadCrumbs());

#line default
#line hidden



Write(Html.RenderMessage());

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"formpanel\"");

WriteLiteral(">\r\n    ");

#line 36 "..\..\Views\CustomField\Manage.cshtml"
Write(Html.FormButtonsTelerik(
    new ButtonControlNew("New", Url.Action("New")).AddAttribute("NewButton"),
    new ButtonControlNew(ButtonAction.Cancel),
    new ButtonControlNew("Delete", function: "this.click=specialDeleteHandler()", 
        action: ManageViewModel.IdsProcess, controller: "CustomField", 
        method: "Delete").SetReturnTo().AddAttribute("DeleteButton")
        .AddAttribute("disabled", "disabled"),
     ButtonControlNew.Separator,

    new ButtonControlNew(@"<span class=""downarrow""></span>", action:"Values", method:"Get",
        accesskey: "V", buttonAccess: AccessControl.CustomFields, controller: "CustomField", 
        route: new { id = "selection" })
        .AddAttribute("reportbutton")
        .AddAttribute("disabled", "disabled"),

    ButtonControlNew.Separator,
    new ButtonControlNew("Reload", "Manage", "CustomField")
));

#line default
#line hidden

WriteLiteral("\r\n    ");

#line 49 "..\..\Views\CustomField\Manage.cshtml"
Write(Html.PrepareTelerikGrid(grid =>
    grid.Name("customFieldsGrid")
        .DataBinding(db => db.Ajax().Read(new
        {
            action = "CustomList",
            controller = "CustomField"
        }))
        .PreselectIds(ids => ids.Ajax().Url(Url.Action("CustomListIds", "CustomField", new
        {
            controller = "CustomField"
        }, "https")))
        .Columns(m =>
        {
            m.Bound(r => r.CustomFieldID)
                .Hidden();

            m.Bound(r => r.CustomField1)
                .Title("Name")
    .ClientTemplate("<span class='badge-filter' style='background-color: <#=ColorTable#>;'></span><span><#=CustomField1#></span>");

            m.Bound(r => r.PACustomFieldType.PACustomFieldTypeName)
                .Title("Type")
                .Width("100px");
        })));

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

#line 69 "..\..\Views\CustomField\Manage.cshtml"
Write(Html.Telerik().ScriptRegistrar()
            .Scripts(s => s.Add("Telerik/Customfield/Manage.min.js"))
            .Globalization(true)
            );

#line default
#line hidden

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

#line 73 "..\..\Views\CustomField\Manage.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("</div>");

}
    }
}
#pragma warning restore 1591
