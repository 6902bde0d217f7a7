#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.Caching;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using global::obriria;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Net.Http;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
    
    #line 2 "..\..\Views\JobMerge\CreateImport.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\JobMerge\CreateImport.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\JobMerge\CreateImport.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\JobMerge\CreateImport.cshtml"
    using BrareTra.RALNOTEC.ImportExport;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\JobMerge\CreateImport.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\JobMerge\CreateImport.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/CreateImport.cshtml")]
    public class _Views_JobMerge_CreateImport_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobMerge.CreateImportViewModel>
    {
        public _Views_JobMerge_CreateImport_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

WriteLiteral("\n");

WriteLiteral("\n<div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n    <p");

WriteLiteral(" class=\"FormInstruction\"");

WriteLiteral(">\n        To import new data into BrareTra, one must first create a data source.  Choe" +
"se your source (Billing or Accountability Output), select the file to be impo" +
"rted, provide a name for the import, and what columns from the source data sh" +
"ould be mapped into BrareTra fields.\n    </p>\n");

            
            #line 18 "..\..\Views\JobMerge\CreateImport.cshtml"
    

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\JobMerge\CreateImport.cshtml"
     using (Html.BeginForm("CreateImport", "JobMerge", FormMethod.Post,
        new { enctype = "multipart/form-data" }))
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 21 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.SourceType));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 22 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.DropDownListFor(m => m.SourceType, new SelectList(Model.SourceTypeItems, "Value", "Text")));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 25 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.UploadedSourceFile, "Source File:"));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 26 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.FileFor(m => m.UploadedSourceFile, new { id = "UploadedSourceFile" }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 29 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.Name));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 30 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.TextBoxFor(m => m.Name, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 33 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.Description));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 34 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.TextBoxFor(m => m.Description, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("    ");

            
            #line 36 "..\..\Views\JobMerge\CreateImport.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 38 "..\..\Views\JobMerge\CreateImport.cshtml"
     using (Html.BeginForm("PrepareImport", "JobMerge", FormMethod.Post,
        new { enctype = "multipart/form-data" }))
    {

            
            #line default
            #line hidden
WriteLiteral("        <div>\n            ");

            
            #line 41 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.Hidden("sourceType", new PAImportSourceType(Model.SourceType)));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 42 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.HiddenFor(m => m.SourceType));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 43 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.HiddenFor(m => m.Name));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">\n                    ");

WriteLiteral("<label");

WriteAttribute("for", Tuple.Create(" for=\"", 1564), Tuple.Create("\"", 1592)
, Tuple.Create(Tuple.Create("", 1570), Tuple.Create("Source_File_", 1570), true)
, Tuple.Create(Tuple.Create("", 1582), Tuple.Create("Hash", 1582), true)
);

WriteLiteral(">Source File Hash:</");

WriteLiteral("label");

WriteLiteral(">\n");

WriteLiteral("                ");

WriteLiteral("</div>\n");

WriteLiteral("                ");

            
            #line 47 "..\..\Views\JobMerge\CreateImport.cshtml"
           Write(Html.TextBox("Source_File_Hash", Model.Source_File_Hash,
                           new { @class = "text-box single-line readonly", size = 42, @readonly = "readonly" }));

            
            #line default
            #line hidden
WriteLiteral("\n            </div>\n");

WriteLiteral("        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 50 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.SourceFileHasHeader));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 51 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.CheckBoxFor(m => m.SourceFileHasHeader));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 54 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.SourceFileType));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

            
            #line 55 "..\..\Views\JobMerge\CreateImport.cshtml"
                                 Write(Model.SourceFileType);

            
            #line default
            #line hidden
WriteLiteral("</div>\n        </div>\n");

WriteLiteral("        <h2>Subset Filters</h2>\n        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 58 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.ApplyFiltersBeforeMatching));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 59 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.CheckBoxFor(m => m.ApplyFiltersBeforeMatching));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

            
            #line 61 "..\..\Views\JobMerge\CreateImport.cshtml"
        
            
            #line default
            #line hidden
            
            #line 61 "..\..\Views\JobMerge\CreateImport.cshtml"
         Html.RenderPartial("ImportSourceFilterControlSection", Model._filterControlSectionModel);

            
            #line default
            #line hidden
WriteLiteral("\n        <h2>Field Mappings</h2>\n");

WriteLiteral("        <div");

WriteLiteral(" id=\"fieldMappings\"");

WriteLiteral(">\n            ");

            
            #line 64 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.Hidden("SourceFieldsKnown", false));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <br");

WriteLiteral(">\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ActionsBar\"");

WriteLiteral(">\n");

WriteLiteral("            <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"unclickable\"");

WriteLiteral(" id=\"btnDoneFieldMappings\"");

WriteLiteral(">Done</button>\n            ");

            
            #line 68 "..\..\Views\JobMerge\CreateImport.cshtml"
       Write(Html.ActionLink("Cancel", "Imports"));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

            
            #line 70 "..\..\Views\JobMerge\CreateImport.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
