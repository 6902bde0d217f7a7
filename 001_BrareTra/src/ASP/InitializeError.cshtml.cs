namespace ASP
{
    using System;
    using System.Collections.Concurrent;
    using System.Dynamic;
#line hidden
    using System.Data.Entity.Core.EntityClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.ExportHost;
    using BrareTra.RALNOTEC.Licensing;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Services;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Controllers;
    using BrareTra.RALNOTEC.Web.ViewModels.User;
    using BrareTra.Reporting.Engine;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Setup/InitializeError.cshtml")]
    public class _Views_Setup_InitializeError_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Models.ValidateResult>
    {
        static _Views_Setup_InitializeError_cshtml()
        {
        }

		
        public override void Execute()
        {
WriteLiteral("\r\n");
            
            #line 5 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
  
    var errorMessage = (Model.Result.Properties["ErrorMessage"] ?? Model.Result.Properties["ExceptionMessage"]) as string;

    if (errorMessage == null)
    {
        errorMessage = "An unspecified error has occurred: " + Model.Message;
        

        
            
            #line default
            #line hidden
            
            #line 14 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
       Write(Html.Partial("_InitializeError", 
                          new InitialSetupDBViewModel() { ErrorMessage = errorMessage + "<strong> Missing dbUpgradeSessionSecretKey </strong>", 
                                                          ConnectionString = Model.Properties["ConnectionStringBuilder"] as EntityConnectionStringBuilder })
        );

            
            #line default
            #line hidden
            
            #line 17 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
                                                                                                

        return;
    }

    

        if (errorMessage.Contains("Microsoft.Owin.Security.Cookies"))
        {
            
            #line default
            #line hidden
            
            #line 24 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
       Write(Html.Partial("_OwinSecurityCookiesMissing"));

            
            #line default
            #line hidden
            
            #line 24 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
                                                        
        }
        else
        {
            
            #line default
            #line hidden
            
            #line 27 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
       Write(Html.Partial("_UnknownInitializeProblem", errorMessage));

            
            #line default
            #line hidden
            
            #line 27 "..\..\..\PrintAudit.RALNOTEC.Web\Views\Setup\InitializeError.cshtml"
                                                                   ;
        }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
