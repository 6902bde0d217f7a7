#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.Authentication;
    
    #line 2 "..\..\Views\CustomField\ManageValues.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\CustomField\ManageValues.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared.Controls;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\CustomField\ManageValues.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.Shared.Controls.FormControls;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\CustomField\ManageValues.cshtml"
    using Telerik.Web.Mvc.UI;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\CustomField\ManageValues.cshtml"
    using Telerik.Web.Mvc.UI.Fluent;
    
    #line default
    #line hidden
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/CustomField/ManageValues.cshtml")]
    public class _Views_CustomField_ManageValues_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.CustomField.ManageValuesViewModel>
    {
        static _Views_CustomField_ManageValues_cshtml()
        {
        }
        public _Views_CustomField_ManageValues_cshtml()
        {
        }
        public override void Execute()
{



WriteLiteral("<link");

WriteAttribute("id", Tuple.Create(" id=\"", 8), Tuple.Create("\"", 65)
, Tuple.Create(Tuple.Create("", 13), Tuple.Create<System.Object, System.Int32>(Html.StylesheetId()
, 13), false)
);

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(" href=\"");

#line 12 "..\..\Views\CustomField\ManageValues.cshtml"
              Write(Url.Content("~/Content/Site.min.css"));

#line default
#line hidden

WriteLiteral("\" />\r\n");



WriteLiteral(" \r\n");

#line 19 "..\..\Views\CustomField\ManageValues.cshtml"
 




DefineSection("heading", () => {

WriteLiteral(" Manage Values for ");

#line 25 "..\..\Views\CustomField\ManageValues.cshtml"
                             Write(Model.CustomFieldTitle);

#line default
#line hidden

});


#line 27 "..\..\Views\CustomField\ManageValues.cshtml"
  
    ViewBag.NoNavBlock = true;
    ViewBag.MenuShow = "Configuration";
    ViewBag.MenuAction = "Manage";
    ViewBag.MenuController = "CustomField";

#line default
#line hidden


DefineSection("nav", () => {

WriteLiteral("    <div");

WriteLiteral(" class=\"stationActions\"");

WriteLiteral(">\r\n        <a");

WriteLiteral(" href=\"/BrareTra/CustomField/Manage/selection\"");

WriteLiteral(" class=\"remove\"");

WriteLiteral(">Back</a>\r\n    </div>\r\n");

});


#line 33 "..\..\Views\CustomField\ManageValues.cshtml"
Write(Html.RenderRouteBreadCrumbs());

#line default
#line hidden



Write(Html.RenderMessage());

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"formpanel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"formcontrolrow\"");

WriteLiteral(">\r\n      ");

#line 38 "..\..\Views\CustomField\ManageValues.cshtml"
 Write(Html.FormButtonsTelerik(
        new ButtonControlNew("New", Url.Action("NewValue")).AddAttribute("NewButton"),
        new ButtonControlNew(ButtonAction.Cancel),
        ButtonControlNew.Separator,
        new ButtonControlNew(ButtonAction.Save),
        new ButtonControlNew("Delete", function: "this.click=specialDeleteHandler()", action: ManageValuesViewModel.IdsProcess, 
        controller: "CustomField", method: "DeleteValue").SetReturnTo().AddAttribute("DeleteButton")
                .AddAttribute("disabled", "disabled"),
         ButtonControlNew.Separator,
        new ButtonControlNew("Reload", "Values", new { id = Model.CustomFieldID })
         ));

#line default
#line hidden

WriteLiteral("\r\n \r\n    </div>\r\n    ");

#line 55 "..\..\Views\CustomField\ManageValues.cshtml"
Write(Html.PrepareTelerikGrid(grid =>
 grid.Name("customFieldsGrid")
        .DataBinding(db => db.Ajax().Read(new
            {
                action = ManageValuesViewModel.CustomKeyFetch,
                controller = "CustomField"
            }
            ))
        .PreselectIds(
            ids =>
            ids.Ajax().Url(Url.Action(ManageValuesViewModel.CustomKeyList, "CustomField", null, "https")))
        .Columns(
        m =>
        {
            m.Bound(r => r.ID).Format("<input value={0} class=\"gridid\"/>")
                .Title("")
                .Width(220);

            m.Bound(r => r.Description)
                .Title("Name")
                .Width(220);

            m.Bound(r => r.Extra)
            .Title("Extra")
            .Visible(Model.CustomFieldListType == 1);
        })));

#line default
#line hidden

WriteLiteral("\r\n    ");

#line 85 "..\..\Views\CustomField\ManageValues.cshtml"
Write(Html.Telerik().ScriptRegistrar()
            .Scripts(s => s.Add("Telerik/Customfield/Manage.min.js"))
            .Globalization(true)
            );

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

#line 87 "..\..\Views\CustomField\ManageValues.cshtml"
Write(Html.HiddenFor(m => m.CustomFieldID));

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

#line 88 "..\..\Views\CustomField\ManageValues.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("</div>");

}
    }
}
#pragma warning restore 1591
