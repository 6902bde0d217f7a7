namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Html;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Caching;
    using System.Resources;
    using System.DirectoryServices;
    using System.DirectoryServices.AccountManagement;
    using AutoMapper;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Data.SqlClient;
    using System.ComponentModel.DataAnnotations;
    using WebActivatorEx;
    using System.Runtime.Remoting;
    using System.Security.Cryptography;
    using NLog;
    using System.Transactions;
    using System.Windows.Forms;
    using System.IO.Compression;
    using System.Web.Hosting;
    using System.Web.Http.ModelBinding;
    using System.Web.Script.Serialization;
    using System.Web.Security.AntiXss;
    
    #line 2 "..\..\Views\IDMIntegration\Edit.cshtml"
    using BrareTra.RALNOTEC.Web.App;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\IDMIntegration\Edit.cshtml"
    using BrareTra.RALNOTEC.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\IDMIntegration\Edit.cshtml"
    using BrareTra.RALNOTEC.Models.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\IDMIntegration\Edit.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    
    using WebMatrix.Data;
    using WebGrease;
    using System.Web.WebPages.Html;
    using WebGrease.Css.Extensions;
    using System.Web.UI.WebControls;
    using Microsoft.CSharp.RuntimeBinder;
    
    /// <summary>
    ///Class Edit
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/IDMIntegration/Edit.cshtml")]
    public class _Views_IDMIntegration_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration.EditViewModel>
    {
        /// <summary>
        ///Executes the page hierarchy for this instance.
        ///</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        }
    }
}
