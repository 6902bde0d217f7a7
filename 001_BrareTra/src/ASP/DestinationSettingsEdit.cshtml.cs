#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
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
    using BrareTra.RALNOTEC.UserImportExport;
    using BrareTra.RALNOTEC.Utils;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using Telerik.Reporting;
    
    #line 29 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
    using Telerik.Reporting.Drawing;
    
    #line default
    #line hidden
    using System.ComponentModel.DataAnnotations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/DestinationSettingsEdit.cshtml")]
    public partial class _Views_UserImportExport_DestinationSettingsEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.EditExportViewModel>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_UserImportExport_DestinationSettingsEdit_cshtml()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
            
            #line 5 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
  
    ViewBag.FormActionController = "UserImportExport";
    ViewBag.FormActionVerb = "PostEdit";
    ViewBag.PostUrl = $"/UserImportExport/DestinationSettingsEdit/{Model.Id}";

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 11 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
 using (Html.BeginForm())
{
    #line default
    #line hidden
    
    #line 11 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
     using (Html.BeginPanel("panel-default"))
    {
        Write(Html.HiddenFor(m => m.PostUrl));
        
        
        #line default
        #line hidden
        
        #line 16 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.NextPage));

        
        #line default
        #line hidden
        
        #line 17 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.PreviewAllDataLimit));

        
        #line default
        #line hidden
        
        #line 18 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.PreviewSelectedDataLimit));

        
        #line default
        #line hidden
        
        #line 19 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.Id));

        
        #line default
        #line hidden
        
        #line 20 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.ExporterType));

        
        #line default
        #line hidden
        
        #line 21 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.ExcludedCsvFields));

        
        #line default
        #line hidden
        
        #line 22 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.ReadOnlyMode));

        
        #line default
        #line hidden
        
        #line 23 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.Exporter.Settings.PasswordChanged));

        
        #line default
        #line hidden
        
        #line 24 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.HiddenFor(m => m.Exporter.Settings.SearchVersion));

        
        #line default
        #line hidden
WriteLiteral("        ");

WriteLiteral("        ");

Write(Html.Partial(Html.GetPAUserExportSettingsPartialViewName(Model.ExporterType, true), Model.Exporter.Settings));

WriteLiteral("    ");

            
            #line 26 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
}
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
     using (Html.BeginPanelFooter())
    {
        
        #line default
        #line hidden
        
        #line 28 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.Button("Cancel", ButtonType.Cancel));

        
        #line default
        #line hidden
        
        #line 29 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.Button("Save", ButtonType.Action));

        
        #line default
        #line hidden
        Write(Html.Button("Next", ButtonType.Next));
        
        #line 30 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
    

            
            #line default
            #line hidden
        
        #line 30 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
     if (Model.ExporterType == PAUserExporterTypes.SingleFileCsv)
    {
        
        #line default
        #line hidden
        
        #line 32 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.Button("PreviewAll", ButtonType.Preview, htmlAttributes: new Dictionary<string, object> {{"data-showlimitdialog", Model.ShowPreviewSelectedIsAvailable}}));

        
        #line default
        #line hidden
        
        #line 33 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.Button("PreviewSelected", ButtonType.Preview, htmlAttributes: new Dictionary<string, object> { { "data-selectedrecords", Model.PreviewedRecords } }));

        
        #line default
        #line hidden
        
        #line 34 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
    }
    
    #line default
    #line hidden
    
    #line 34 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
     else
    {
        
        #line default
        #line hidden
        
        #line 35 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
   Write(Html.Button("Preview", ButtonType.Preview));

        
        #line default
        #line hidden
        
        #line 36 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 37 "..\..\Views\UserImportExport\DestinationSettingsEdit.cshtml"
}
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
