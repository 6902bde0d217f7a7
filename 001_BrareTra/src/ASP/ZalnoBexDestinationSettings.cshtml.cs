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
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.UserImportExport;
    using BrareTra.RALNOTEC.Utils;
    using BrareTra.RALNOTEC.Web;
#if VIEW_IMPORTS_OTHER_VERSION
    using BrareTra.RALNOTEC.Web.Models;
#endif
    using Telerik.Reporting;
    
    #line 30 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
    using Telerik.Reporting.Drawing;
    
    #line default
    #line hidden
    using System.ComponentModel.DataAnnotations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/UserImportExport/ZalnoBexDestinationSettings.cshtml")]
    public partial class _Views_UserImportExport_ZalnoBexDestinationSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.ZalnoBexUserExportViewModel>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public _Views_UserImportExport_ZalnoBexDestinationSettings_cshtml()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void Execute()
        {
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

            
            #line 7 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
  
    ViewBag.FormActionController = "UserImportExport";
    ViewBag.FormActionVerb = "PostZalnoBexDestination";
    ViewBag.PostUrl = $"/UserImportExport/ZalnoBexDestination/{Model.Id}";

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
 using (Html.BeginForm())
{
    #line default
    #line hidden
    
    #line 12 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
     using (Html.BeginPanel("panel-default"))
    {
        Write(Html.HiddenFor(m => m.PostUrl));
        
        
        #line default
        #line hidden
        
        #line 17 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.NextPage));

        
        #line default
        #line hidden
        
        #line 18 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.PreviewAllDataLimit));

        
        #line default
        #line hidden
        
        #line 19 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.PreviewSelectedDataLimit));

        
        #line default
        #line hidden
        
        #line 20 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.Id));

        
        #line default
        #line hidden
        
        #line 21 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.ExporterType));

        
        #line default
        #line hidden
        
        #line 22 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.ExcludedCsvFields));

        
        #line default
        #line hidden
        
        #line 23 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.ReadOnlyMode));

        
        #line default
        #line hidden
        
        #line 24 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.HiddenFor(m => m.Exporter.Settings.DestinationType));

        
        #line default
        #line hidden
WriteLiteral("\r\n");

            
            #line 26 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.DestinationSelectList(Model.Exporter.Settings.DestinationType));

            
            #line default
            #line hidden
WriteLiteral("        ");

WriteLiteral("        ");

Write(Html.Partial(Html.GetPAUserExportSettingsPartialViewName(Model.ExporterType, true), Model.Exporter.Settings));

WriteLiteral("    ");

            
            #line 28 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
}
    
    #line default
    #line hidden
    
    #line 29 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
     using (Html.BeginPanelFooter())
    {
        
        #line default
        #line hidden
        
        #line 30 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("Cancel", ButtonType.Cancel));

        
        #line default
        #line hidden
        
        #line 31 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("Save", ButtonType.Action));

        
        #line default
        #line hidden
        
        #line 32 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("Next", ButtonType.Next));

        
        #line default
        #line hidden
        
        #line 33 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
    

            
            #line default
            #line hidden
        
        #line 33 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
     if (Model.ExporterType == PAUserExporterTypes.SingleFileCsv)
    {
        
        #line default
        #line hidden
        
        #line 35 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("PreviewAll", ButtonType.Preview, htmlAttributes: new Dictionary<string, object> {{"data-showlimitdialog", Model.ShowPreviewSelectedIsAvailable}}));

        
        #line default
        #line hidden
        
        #line 36 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("PreviewSelected", ButtonType.Preview, htmlAttributes: new Dictionary<string, object> { { "data-selectedrecords", Model.PreviewedRecords } }));

        
        #line default
        #line hidden
        
        #line 37 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
    }
    
    #line default
    #line hidden
    
    #line 37 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
     else
    {
        
        #line default
        #line hidden
        
        #line 38 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
   Write(Html.Button("Preview", ButtonType.Preview));

        
        #line default
        #line hidden
        
        #line 39 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
    }


            
            #line default
            #line hidden
WriteLiteral("    ");

            
            #line 41 "..\..\Views\UserImportExport\ZalnoBexDestinationSettings.cshtml"
}
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
