namespace ASP
{
    #line 3 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
    using BrareTra.RALNOTEC.Web.Utilities;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/AddRemotePrintServiceUserGroup.cshtml")]
    public class _Views_Queue_AddRemotePrintServiceUserGroup_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Group.TreeListViewModel>
    {
        public _Views_Queue_AddRemotePrintServiceUserGroup_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 4 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
  
    Layout = "";
    var appSettings = new SettingsManager();
    string ulId = string.Format("UL_{0}", Guid.NewGuid().ToString().Replace("-", "_"));
    string upId = string.Format("UP_{0}", Guid.NewGuid().ToString().Replace("-", "_"));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script>\r\n    $(function () {\r\n");

            
            #line 12 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
         if (appSettings.GetSetting(GlobalSetting.UseADGroups))
        {
            

WriteLiteral("\r\n            function ");

            
            #line 14 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                Write(ulId);

            
            #line default
            #line hidden
WriteLiteral("(url) {\r\n");

            
            #line 15 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                  
                    string id = "GroupContainsUsers";
                    string name = string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(string.Format("{0}_{1}", id, Model.CurrentAppCategory)));
                

            
            #line default
            #line hidden
WriteLiteral("                var final = $('<div");

WriteAttribute("id", Tuple.Create(" id=\"", 746), Tuple.Create("\"", 767)
            
            #line 19 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
, Tuple.Create(Tuple.Create("", 751), Tuple.Create<System.Object, System.Int32>(upId
, 751), false)
);

WriteLiteral(" />');\r\n                var template = $('<div");

WriteLiteral(" class=\"radio\"");

WriteLiteral(">' +\r\n                    \'<label><input");

WriteLiteral(" type=\"radio\"");

WriteLiteral(" name=\"RemoteServGroupName\"");

WriteLiteral(" data-bind=\"value: \'Group/GetUserList?self=\' + <<name>>\"");

WriteLiteral(' ');

WriteLiteral("/>' +\r\n                    \'<span");

WriteLiteral(" data-bind=\"text: Text\"");

WriteLiteral(" /></label>\' +\r\n                \'</div>\').replace(\'<<name>>\', ");

            
            #line 23 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                                                                           WriteLiteral(name);

            
            #line default
            #line hidden
WriteLiteral(")\r\n                $(\"#");

            
            #line 24 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
              Write(ulId);

            
            #line default
            #line hidden
WriteLiteral("\").each(function () {\r\n                    $(this).kendoTouchScroller();\r\n          " +
"          var touchscroller = $(this).data(\"kendoTouchScroller\");\r\n       " +
"             \r\n                    $(this).kendoTreeView({\r\n             " +
"           dataUrl: url,\r\n                        template: template,\r\n     " +
"               }).appendTo(final).css(\"padding\", \"0px\");\r\n                " +
"    var final2 = $(document.getElementById(\'");

            
            #line 31 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                                      Write(Model.AppItemDivId);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n                    final2.html(final);\r\n                });\r\n  " +
"              \r\n            }\r\n            ");

            
            #line 35 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
       Write(ulId);

            
            #line default
            #line hidden
WriteLiteral("(\'Group/GetUserList?appType=");

            
            #line 35 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                                                     Write(Model.AppType);

            
            #line default
            #line hidden
WriteLiteral("&appName=");

            
            #line 35 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
                                                                                       Write(Model.AppName);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n");

            
            #line 38 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
        }
            
            #line default
            #line hidden
WriteLiteral(@"
    });
</script>

<style>
    #GroupContainsUsers {
        font-size: 12px;
        color: #999999;
    }

    .k-widget.k-treeview .k-in {
         display: block !important;
    }

    .k-widget.k-treeview .k-in:hover {
        background-color: transparent !important;
        color: #444;
    }

    .k-item.k-state-disabled {
        opacity: 1 !important;
    }
</style>
<div");

WriteLiteral(" class=\"parent\"");

WriteLiteral(">\r\n  <div");

WriteLiteral(" class=\"child\"");

WriteLiteral(" style=\"position: absolute;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"GroupContainsUsers\"");

WriteLiteral(">");

            
            #line 65 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
             Write(appSettings.GetSetting(GlobalSetting.UseADGroupsHintText));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"m-top-5\"");

WriteLiteral(">\r\n      <a");

WriteLiteral(" id=\"btnGroupUsersToggle\"");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 67 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
               Write(appSettings.GetSetting(GlobalSetting.UseADGroupsLink));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"m-top-add\"");

WriteLiteral(">\r\n      <div>");

            
            #line 69 "..\..\Views\Queue\AddRemotePrintServiceUserGroup.cshtml"
      Write(Model.AppItemHtml(ulId));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n  </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
