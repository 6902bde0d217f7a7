#pragma warning disable 1591
namespace ASP
{
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Kendo.Mvc.UI;

    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"RazorGenerator", @"2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute(@"~/Views/Queue/RemotePrintServiceUserList.cshtml")]
    public class _Views_Queue_RemotePrintServiceUserList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Queue.RemotePrintServiceUserViewModel>>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_Queue_RemotePrintServiceUserList_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {

            
            #line 1 "..\..\Views\Queue\RemotePrintServiceUserList.cshtml"
  
    Layout = null;

            
            #line default
            #line hidden
DefineSection("HeadScripts", () => {

            });

            WriteLiteral("\r\n");

            WriteLiteral("\r\n");

            
            #line 10 "..\..\Views\Queue\RemotePrintServiceUserList.cshtml"
Write(Html.Hidden("remotePrintServiceId", Model.Count() > 0 ? Model[0].RemotePrintServiceId : 0));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\Queue\RemotePrintServiceUserList.cshtml"
Write(Html.Kendo().Grid(Model)
      .Name("userGrid")
      .Columns(columns =>
      {
          columns.Bound(i => i.AccountName).Title("Username");
          columns.Bound(i => i.AccountSecurityTypeDesc).Title("Username Type");
          columns.Bound(i => i.AccountDomain).Title("Domain");
          columns.Bound(a => a.CanUseDefault).Title("Can use default").HeaderTemplate("<label>Can Use <br>Default</label>");
          columns.Bound(a => a.CanSelectPrinter).Title("Can select printer");
      })
      .ToolBar(toolbar =>
      {
          toolbar.Custom()
           .Name("addUser")
           .Text("")
           .SpriteCssClasses("k-icon k-i-plus")
           .HtmlAttributes(new { @class = "" })
           .Url("#")
           .ToolTip("Add A Remote Print Service User");
      })
      .DataSource(dataSource => dataSource
        .Ajax()
        .Read(read => read.Action("GetAllRemotePrintServiceUsers", "Queue").Data("getRemotePrintServiceId"))
        .ServerOperation(false)
      )

);

            
            #line default
            #line hidden
            
            #line 42 "..\..\Views\Queue\RemotePrintServiceUserList.cshtml"
Write(Html.Hidden("remotePrintServicePrinters", null, new { id = "remotePrintServicePrinters" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script>\r\n  function getRemotePrintServiceId() {\r\n    var hidden = $(\"#remotePrin" +
"tServiceId\");\r\n    return { remotePrintServiceId: hidden.val() };\r\n  };\r\n\r\n</script>\r\n");

        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
