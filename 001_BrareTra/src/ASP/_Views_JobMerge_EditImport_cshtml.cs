#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime.CompilerServices;
    using System.Runtime.Caching;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Text.RegularExpressions;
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
    
    #line 2 "..\..\Views\JobMerge\EditImport.cshtml"
    using Microsoft.CSharp.RuntimeBinder;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\JobMerge\EditImport.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\JobMerge\EditImport.cshtml"
    using BrareTra.RALNOTEC.ImportExport;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\JobMerge\EditImport.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/EditImport.cshtml")]
    public class _Views_JobMerge_EditImport_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobMerge.EditImportViewModel>
    {
        public _Views_JobMerge_EditImport_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n<div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n");

            
            #line 7 "..\..\Views\JobMerge\EditImport.cshtml"
    
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\JobMerge\EditImport.cshtml"
     using (Html.BeginForm("EditImport", "JobMerge"))
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 10 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.Name));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 11 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.TextBoxFor(m => m.Name, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 14 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.Description));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 15 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.TextBoxFor(m => m.Description, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 18 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.SourceFileHasHeader));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 19 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.CheckBox("SourceFileHasHeader", Convert.ToBoolean(Model.SourceFileHasHeader),
                        new
                        {
                            onclick = "return false;",
                            onKeyDown = "if(event.keyCode != 9) return false;"
                        }));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 26 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.SourceFileType));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

            
            #line 27 "..\..\Views\JobMerge\EditImport.cshtml"
                                 Write(Model.SourceFileType);

            
            #line default
            #line hidden
WriteLiteral("</div>\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n");

WriteLiteral("            ");

            
            #line 30 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.LabelRequiredFor(m => m.ApplyFiltersBeforeMatching));

            
            #line default
            #line hidden
WriteLiteral("\n            ");

            
            #line 31 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.CheckBox("doesNotUsed", Convert.ToBoolean(Model.ApplyFiltersBeforeMatching),
                        new { onclick = "return false;",
                            onKeyDown = "if(event.keyCode != 9) return false;"}));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <h2>Subset Filters</h2>\n");

            
            #line 35 "..\..\Views\JobMerge\EditImport.cshtml"
        
            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\JobMerge\EditImport.cshtml"
         Html.RenderPartial("ImportSourceFilterControlSection", Model._filterControlSectionModel);

            
            #line default
            #line hidden
WriteLiteral("\n        <h2>Field Mappings</h2>\n");

WriteLiteral("        <div");

WriteLiteral(" id=\"fieldMappings\"");

WriteLiteral(">\n            ");

            
            #line 38 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.Hidden("SourceFieldsKnown", true));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <br");

WriteLiteral(">\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ActionsBar\"");

WriteLiteral(">\n            <input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" id=\"btnSubmit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1420), Tuple.Create("\"", 1466)
, Tuple.Create(Tuple.Create("", 1428), Tuple.Create("Save_&amp;_Re-Match", 1428), true)
);

WriteLiteral("/>\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"unclickable\"");

WriteLiteral(" id=\"btnDoneFieldMappings\"");

WriteLiteral(">Done</button>\n            ");

            
            #line 41 "..\..\Views\JobMerge\EditImport.cshtml"
       Write(Html.ActionLink("Cancel", "Imports"));

            
            #line default
            #line hidden
WriteLiteral("\n        </div>\n");

            
            #line 43 "..\..\Views\JobMerge\EditImport.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" style=\"margin-top: 20px; width: 400px;\"");

WriteLiteral(">\n        <ul");

WriteLiteral(" id=\"importFieldTabs\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\n            <li");

WriteLiteral("><a");

WriteAttribute("href", Tuple.Create(" href=\"", 1801), Tuple.Create("\"", 1856)
, Tuple.Create(Tuple.Create("", 1808), Tuple.Create("#", 1808), true)
, Tuple.Create(Tuple.Create("", 1809), Tuple.Create("importMappedFieldsList", 1809), true)
);

WriteLiteral(">Mapped fields</");

WriteLiteral("a");

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n            <li");

WriteLiteral("><a");

WriteAttribute("href", Tuple.Create(" href=\"", 1881), Tuple.Create("\"", 1936)
, Tuple.Create(Tuple.Create("", 1888), Tuple.Create("#", 1888), true)
, Tuple.Create(Tuple.Create("", 1889), Tuple.Create("importUnMappedFieldsList", 1889), true)
);

WriteLiteral(">Unmapped fields</");

WriteLiteral("a");

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n");

WriteLiteral("            ");

WriteLiteral("<li");

WriteAttribute("id", Tuple.Create(" id=\"", 1969), Tuple.Create("\"", 2002)
, Tuple.Create(Tuple.Create("", 1974), Tuple.Create("importTempFieldList", 1974), true)
, Tuple.Create(Tuple.Create("", 1993), Tuple.Create("List", 1993), true)
);

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n        </");

WriteLiteral("ul");

WriteLiteral(">\n    </");

WriteLiteral("div");

WriteLiteral(">\n</");

WriteLiteral("div");

WriteLiteral(">\n<!-- populated on importMappedFieldsList and importUnMappedFieldsList ready to mo" +
"ve fieldname to field set -->\n<ul");

WriteAttribute("id", Tuple.Create(" id=\"", 2108), Tuple.Create("\"", 2157)
, Tuple.Create(Tuple.Create("", 2113), Tuple.Create("importMappedFieldsTemplate", 2113), true)
, Tuple.Create(Tuple.Create("", 2139), Tuple.Create("List", 2139), true)
, Tuple.Create(Tuple.Create("", 2143), Tuple.Create("Hidden", 2143), true)
);

WriteLiteral(">\n    ");

WriteLiteral("<li");

WriteLiteral(" class=\"ClassCell\"");

WriteLiteral(">\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Cell\"");

WriteLiteral(">\n            ");

WriteLiteral("<a");

WriteAttribute("href", Tuple.Create(" href=\"", 2254), Tuple.Create("\"", 2266)
, Tuple.Create(Tuple.Create("", 2261), Tuple.Create("#", 2261), true)
);

WriteLiteral(">braretraField</");

WriteLiteral("a");

WriteLiteral(">\n            ");

WriteLiteral("<br");

WriteLiteral("/>\n            ");

WriteLiteral("<div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label");

WriteLiteral(" class=\"File_FieldLabelText\"");

WriteLiteral(">File Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"File_FieldColumnText\"");

WriteLiteral(">fileColumn</");

WriteLiteral("span");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label");

WriteLiteral(" class=\"Mapped_FieldLabelText\"");

WriteLiteral(">Mapped Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"Mapped_FieldColumnText\"");

WriteLiteral(">fileColumn</");

WriteLiteral("span");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n            ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n        ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n    ");

WriteLiteral("</");

WriteLiteral("li");

WriteLiteral(">\n");

WriteLiteral("</");

WriteLiteral("ul");

WriteLiteral(">\n<ul");

WriteAttribute("id", Tuple.Create(" id=\"", 3326), Tuple.Create("\"", 3379)
, Tuple.Create(Tuple.Create("", 3331), Tuple.Create("importUnMappedFieldsTemplate", 3331), true)
, Tuple.Create(Tuple.Create("", 3361), Tuple.Create("List", 3361), true)
, Tuple.Create(Tuple.Create("", 3365), Tuple.Create("Hidden", 3365), true)
);

WriteLiteral(">\n    ");

WriteLiteral("<li");

WriteLiteral(" class=\"ClassCell\"");

WriteLiteral(">\n        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Cell\"");

WriteLiteral(">\n            ");

WriteLiteral("<div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label");

WriteLiteral(" class=\"File_FieldLabelText\"");

WriteLiteral(">File Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"File_FieldColumnText\"");

WriteLiteral(">fileColumn</");

WriteLiteral("span");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label");

WriteLiteral(" class=\"Mapped_FieldLabelText\"");

WriteLiteral(">Mapped Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                    <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"Mapped_FieldColumnText\"");

WriteLiteral(">fileColumn</");

WriteLiteral("span");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n            ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n        ");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n    ");

WriteLiteral("</");

WriteLiteral("li");

WriteLiteral(">\n");

WriteLiteral("</");

WriteLiteral("ul");

WriteLiteral(">");

        }
    }
}
#pragma warning restore 1591
