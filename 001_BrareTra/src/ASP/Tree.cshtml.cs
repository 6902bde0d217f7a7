namespace ASP
{
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\Queue\Tree.cshtml"
    using BrareTra.RALNOTEC.Web;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Queue\Tree.cshtml"
    using BrareTra.RALNOTEC.Web.Utilities;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Queue/Tree.cshtml")]
    public class _Views_Queue_Tree_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Group.GroupListItemViewModel>
    {
        public _Views_Queue_Tree_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 5 "..\..\Views\Queue\Tree.cshtml"
  
    Layout = GlobalSettings.Layout;
    
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        \r\n");

WriteLiteral("\r\n");

DefineSection("AdditionalScripts", () => {

WriteLiteral("\r\n");

            
            #line 8 "..\..\Views\Queue\Tree.cshtml"
       
    string app_setting_key = "PUI_" + Component.TypeMemberName(this.GetType(), "AdditionalScripts");
    string app_setting_version_key = app_setting_key + "_Version";
    SettingsManager setman = new SettingsManager();
    int new_version = setman.GetSetting(app_setting_version_key, 0);
    string final_url = Href("~/Queue/Tree", new { assetReset = new_version });

            
            #line default
            #line hidden
WriteLiteral("    <script");

WriteLiteral(" src=\"");

            
            #line 15 "..\..\Views\Queue\Tree.cshtml"
                  Write(final_url);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" ");

WriteLiteral("></script>\r\n");

});

        }
    }
}
#pragma warning restore 1591
