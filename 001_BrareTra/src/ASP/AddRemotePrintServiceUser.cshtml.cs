#pragma warning disable 1591
namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Kendo.Mvc.UI;

    #line hidden
    [System.CodeDom.Compiler.GeneratedCodeAttribute(@"RazorGenerator", @"2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute(@"~/Views/Queue/AddRemotePrintServiceUser.cshtml")]
    public class _Views_Queue_AddRemotePrintServiceUser_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Queue.RemotePrintServiceUserWebGridModel>
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_Queue_AddRemotePrintServiceUser_cshtml()
        {
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
WriteLiteral("\r\n<table>\r\n    <tbody>\r\n        <tr>\r\n            <td class=\"" +
"label\">");

            
            #line 5 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
               Write(Html.LabelFor(m => m.RemotePrintServiceId));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>\r\n                ");

            
            #line 7 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.Kendo().DropDownListFor(m => m.RemotePrintServiceId)
              .Name("remotePrintServiceId")
              .HtmlAttributes(new { style = "width:500px", @class = "assignable" })
              .DataTextField("text")
              .DataValueField("value")
              .BindTo((SelectList)Model.RemotePrintservices)
              .Events(e => e.Change("gridChanged"))
              );

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td class=\"labe" +
"l\">");

            
            #line 15 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
               Write(Html.LabelFor(m => m.AccountSecurityType));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>\r\n                ");

            
            #line 17 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.Kendo().DropDownListFor(m => m.AccountSecurityType)
              .Name("accountSecurityType")
              .DataTextField("text")
              .DataValueField("value")
              .BindTo((SelectList)Model.PaQueueRemotePrintServiceUsersTypes)
              .HtmlAttributes(new { style = "width:200px" })
              .Events(e => e.Change("gridChanged")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td class=\"" +
"label\">");

            
            #line 25 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
               Write(Html.LabelFor(m => m.AccountName, new { id = Html.FlNameForId("accountName") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>\r\n                ");

            
            #line 27 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.TextBoxFor(m => m.AccountName, new { style = "width:200px", id = Html.FlNameForId("accountName") }));

            
            #line default
            #line hidden
WriteLiteral(" \r\n                <span class=\"field-note\">  *If specifying a local account then e" +
"nter username only</span><br/>\r\n            </td>\r\n        </tr>\r\n        <t" +
"r>\r\n            <td class=\"label\">");

            
            #line 31 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
               Write(Html.LabelFor(m => m.AccountDomain, new { id = Html.FlNameForId("accountDomain") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>\r\n                ");

            
            #line 33 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.TextBoxFor(m => m.AccountDomain, new { style = "width:200px", id = Html.FlNameForId("accountDomain") }));

            
            #line default
            #line hidden
WriteLiteral(" \r\n                <span class=\"field-note\">  *If specifying a local account then l" +
"eave blank</span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n          " +
"  <td colspan=\"2\">");

            
            #line 38 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
                       Write(Html.ValidationMessageFor(m => m.AccountName, null, new { style = "width:600px" }));

            
            #line default
            #line hidden
WriteLiteral(" </td>\r\n        </tr>\r\n        <tr>\r\n            <td colspan=\"2\">");

            
            #line 40 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
                       Write(Html.ValidationMessageFor(m => m.AccountDomain, null, new { style = "width:600px" }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n\r\n\r\n        <tr>\r\n            <td class=\"label\">");

            
            #line 44 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
                   Write(Html.LabelFor(m => m.CanUseDefault, new { id = Html.FlNameForId("canUseDefaultPrinter") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>");

            
            #line 45 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.CheckBoxFor(m => m.CanUseDefault, new { id = Html.FlNameForId("canUseDefaultPrinter") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n        <tr>\r\n            <td class=\"label\">");

            
            #line 47 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
               Write(Html.LabelFor(m => m.CanSelectPrinter, new { id = Html.FlNameForId("canSelectPrinter") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            <td>");

            
            #line 48 "..\..\Views\Queue\AddRemotePrintServiceUser.cshtml"
           Write(Html.CheckBoxFor(m => m.CanSelectPrinter, new { id = Html.FlNameForId("canSelectPrinter") }));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n        </tr>\r\n    </tbody>\r\n</table>\r\n");

        }
    }
}
#pragma warning restore 1591
