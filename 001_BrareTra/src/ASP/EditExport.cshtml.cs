#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.Utils;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using Telerik.Reporting;
    
    #line 31 "..\..\Views\JobExport\EditExport.cshtml"
    using Telerik.Reporting.Drawing;
    
    #line default
    #line hidden
    using System.ComponentModel.DataAnnotations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobExport/EditExport.cshtml")]
    public partial class _Views_JobExport_EditExport_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.EditExportViewModel>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_JobExport_EditExport_cshtml()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 6 "..\..\Views\JobExport\EditExport.cshtml"
  
    ViewBag.FormActionController = "JobExport";
    ViewBag.FormActionVerb = "PostAction";
    ViewBag.PostUrl = Model.PostToNewUrl ? $"/JobExport/NewExport/" : $"/JobExport/EditExport/{Model?.Id}";

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 11 "..\..\Views\JobExport\EditExport.cshtml"
 using (Html.BeginForm())
{
Write(Html.HiddenFor(m => m.NextPage));

WriteLiteral("    ");

WriteLiteral("    ");

            
            #line 13 "..\..\Views\JobExport\EditExport.cshtml"
Write(Html.HiddenFor(m => m.PostUrl));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "..\..\Views\JobExport\EditExport.cshtml"
     if (!Model.IsTemplate)
    {
        
            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 16 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.FtmPath, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 17 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.PasswordChanged, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 18 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.ArchiveDirectory, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 19 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.FtpUser, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 20 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.FtpPort, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 21 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.FtpHost, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 22 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.Id, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 23 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.ExporterType, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

WriteLiteral("        ");

            
            #line 25 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.MessageLog, new { @class = "h_wide" }));

            
            #line default
            #line hidden
WriteLiteral("        ");

            
            #line 26 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.HiddenFor(m => m.IsDeleted, new {@class = "h_wide"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 28 "..\..\Views\JobExport\EditExport.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 30 "..\..\Views\JobExport\EditExport.cshtml"
     using (Html.BeginPanel("panel-default"))
    {
        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("        ");

            
            #line 32 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.Partial("EditExportPanel", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 33 "..\..\Views\JobExport\EditExport.cshtml"
    }
    
    #line default
    #line hidden
    
    #line 34 "..\..\Views\JobExport\EditExport.cshtml"
     using (Html.BeginPanelFooter())
    {
        
        #line default
        #line hidden
WriteLiteral("            ");

WriteLiteral("        ");

            
            #line 36 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.Button("Cancel", ButtonType.Cancel));

            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\JobExport\EditExport.cshtml"
                                                 
        
        #line default
        #line hidden
WriteLiteral("        ");

WriteLiteral("        ");

            
            #line 37 "..\..\Views\JobExport\EditExport.cshtml"
   Write(Html.Button("Save", ButtonType.Action));

            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\JobExport\EditExport.cshtml"
                                               
        
        #line default
        #line hidden
WriteLiteral("        ");

WriteLiteral("        ");

Write(Html.Button("Next", ButtonType.Next, htmlAttributes: new { @data_jsaction = "deepValidate" }, jsToHandleSuccess: @PostAction(this, PAQueueActions.UpdateUrl, new { url = Url.Action("DestinationSettings", "JobExport", new { id = Model.Id}), dataKey = "url" })));

WriteLiteral("        ");
Write(Html.Button("Validate", ButtonType.Validate));

WriteLiteral("        ");
Write(Html.Button("Start", ButtonType.RunNow, !Model.Enabled, htmlAttributes: new { @class = "pull-left" }));

WriteLiteral("        ");
Write(Html.Button("Stop", ButtonType.Stop, !Model.Enabled, htmlAttributes: new { @class = "pull-left" }));

WriteLiteral("        ");
Write(Html.Button("Pull", ButtonType.PullNow, !Model.Enabled, htmlAttributes: new { @class = "pull-left" }));

WriteLiteral("        ");

Write(Html.ButtonContainer(
            Html.ButtonToolTip("ReportLink", ButtonType.ReportLink),
            Html.ButtonToolTip("ReportStaticLink", ButtonType.ReportStaticLink),
            Html.ButtonToolTip("Delete", ButtonType.Delete),
            Html.ButtonToolTip("Clone", ButtonType.Clone),
            Html.ButtonToolTip("IniClone", ButtonType.IniClone),
            Html.ButtonToolTip("LoadTemplate", ButtonType.LoadTemplate),
            Html.ButtonToolTip("SaveTemplate", ButtonType.SaveTemplate),
            Html.ButtonToolTip("IniExport", ButtonType.IniExport),
            Html.ButtonToolTip("ViewHistory", ButtonType.ViewHistory)
        ));

WriteLiteral("        ");

Write(Html.Button("RunNow", ButtonType.RunNow, !Model.SettingsAreValid));

WriteLiteral("    ");

            
            #line 51 "..\..\Views\JobExport\EditExport.cshtml"
}
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }

#pragma warning restore 1591
    }
}
