#pragma warning disable 1591

namespace ASP
{
    using Ninject.Web;
    
    #line hidden
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
    using BrareTra.Web.Infrastructure;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\JobMerge\SourceSettings.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    #line 2 "..\..\Views\JobMerge\SourceSettings.cshtml"
    using BrareTra.RALNOTEC.Resources.Common;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/SourceSettings.cshtml")]
    public class _Views_JobMerge_SourceSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobMerge.EditImportViewModel>
    {
        public _Views_JobMerge_SourceSettings_cshtml()
        {
        }
        public override void Execute()
        {
#line 3 "..\..\Views\JobMerge\SourceSettings.cshtml"

            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\JobMerge\SourceSettings.cshtml"
  
    
    //If we're not using templates, we don't need per template dynamic fields.
    bool forEditBool = (bool) ViewBag.Edit;
    
    //Simplest way to convert the sourceType string to the enum...
    PAImportSourceType sourceType = (PAImportSourceType) Enum.Parse(typeof(PAImportSourceType),ViewBag.SourceType);
    
    object ftpSettings = Html.Partial("editors/" + sourceType.ToString() + "/Settings", forEditBool);
    string body = null;
    
    if(forEditBool) {
        if (ViewBag.UseTemplate == true && ViewBag.TemplateType != "")
        {
            body = "_DynamicFieldEditorTemplate";
        }
        else
        {
            body = "_DynamicFieldCreatorTemplate";
        }
        
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div>\r\n\r\n        ");


            
            #line 30 "..\..\Views\JobMerge\SourceSettings.cshtml"
   Write(ftpSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n        ");


            
            #line 31 "..\..\Views\JobMerge\SourceSettings.cshtml"
   if (body != null)
   {
       Write(Html.Partial(body));
   }

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n");


        }
    }
}
#pragma warning restore 1591
