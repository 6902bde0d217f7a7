#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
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
    
    #line 2 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
    using BrareTra.RALNOTEC.ImportExport;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels.JobMerge;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
    using BrareTra.RALNOTEC.Web.Helpers;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/JobMerge/SourceSettingsEdit.cshtml")]
    public class _Views_JobMerge_SourceSettingsEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobMerge.EditImportViewModel>
    {
        public _Views_JobMerge_SourceSettingsEdit_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 7 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
  
    var sourceTypes = new List<string>
    {
        new PAImportSourceType(PAImportSourceType.eImportSource.Billing).DisplayText(),
        new PAImportSourceType(PAImportSourceType.eImportSource.AccountabilityOutput).DisplayText()
    };

            
            #line default
            #line hidden
WriteLiteral("\n<div>\n");

WriteLiteral("    ");

            
            #line 14 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.LabelRequiredFor(m => m.SourceType));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

            
            #line 15 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.DropDownListFor(m => m.SourceType, new SelectList(Model.SourceTypeItems, "Value", "Text")));

            
            #line default
            #line hidden
WriteLiteral("\n</div>\n<div>\n");

WriteLiteral("    ");

            
            #line 19 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.LabelRequiredFor(m => m.UploadedSourceFile, "Source File:"));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

            
            #line 20 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.FileFor(m => m.UploadedSourceFile, new { id = "UploadedSourceFile" }));

            
            #line default
            #line hidden
WriteLiteral("\n</div>\n<div>\n");

WriteLiteral("    ");

            
            #line 23 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.LabelRequiredFor(m => m.Name));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

            
            #line 24 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.TextBoxFor(m => m.Name, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n</div>\n<div>\n");

WriteLiteral("    ");

            
            #line 27 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.LabelRequiredFor(m => m.Description));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

            
            #line 28 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.TextBoxFor(m => m.Description, new { type = "text" }));

            
            #line default
            #line hidden
WriteLiteral("\n</div>\n");

WriteLiteral("<br>\n<hr");

WriteLiteral(" />\n");

WriteLiteral("<br>\n\n");

WriteLiteral("<div>\n    ");

WriteLiteral("<h2>");

            
            #line 33 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Model.Name);

            
            #line default
            #line hidden
WriteLiteral("</h2>\n");

WriteLiteral("</div>\n");

WriteLiteral("<p>\n    ");

WriteLiteral("<b>Source File:</b> ");

            
            #line 35 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                         Write(Model.OriginalFileName);

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n");

WriteLiteral("<p>\n    ");

            
            #line 37 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.LabelRequiredFor(m => m.SourceType));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

            
            #line 38 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.DropDownList("SourceType", new SelectList(sourceTypes, new PAImportSourceType(Model.SourceType).DisplayText())));

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n");

WriteLiteral("<p>\n    ");

            
            #line 40 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.Hidden("MatchMethod", Model.MatchMethod));

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n<br>\n");

WriteLiteral("<p>\n    ");

            
            #line 43 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.Hidden("MergeType", Model.MergeType));

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n");

WriteLiteral("<p>\n    ");

            
            #line 45 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.CheckBoxListFor(m => m.GroupFields));

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n");

WriteLiteral("\n<br>\n</fieldset>\n<br>\n");

WriteLiteral("<p>\n    ");

            
            #line 50 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.ActionLink("View Source File Columns", "ImportSourceFileColumns"));

            
            #line default
            #line hidden
WriteLiteral("\n</p>\n<br>\n");

WriteLiteral("<h2>File Column Mappings</h2>\n");

            
            #line 53 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
 if (!Model.SourceFileHasHeader)
{
    

            
            #line default
            #line hidden
            
            #line 55 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.Hidden("NoHeaders", "true"));

            
            #line default
            #line hidden
WriteLiteral("\n    ");

WriteLiteral("<p>NOTE: The source file does not have a header; generated column names will be assi" +
"gned, starting with 'Column_1', and ending with 'Column_");

            
            #line 56 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                                                     Write(Model.fileColumnMappings.Count);

            
            #line default
            #line hidden
WriteLiteral("'.  If these are not the correct column names then you can cancel and re-\n    im" +
"port the import source and specify that it has a header.</p>\n");

            
            #line 57 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
}
else
{
    

            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
Write(Html.Hidden("NoHeaders", "false"));

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("    <ul>\n");

            
            #line 61 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
         foreach (var item in Model.fileColumnMappings)
        {
            
            #line default
            #line hidden
WriteLiteral("            <li>");

            
            #line 62 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                Write(item.column);

            
            #line default
            #line hidden
WriteLiteral("</li>\n");

            
            #line 63 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </ul>\n");

            
            #line 64 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("<br>\n");

WriteLiteral("<div");

WriteLiteral(" id=\"fieldMappings\"");

WriteLiteral(">\n    ");

WriteLiteral("<div>\n        ");

WriteLiteral("<ul");

WriteLiteral(" id=\"importFieldTabs\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\n            <li");

WriteLiteral("><a");

WriteAttribute("href", Tuple.Create(" href=\"", 2207), Tuple.Create("\"", 2262)
, Tuple.Create(Tuple.Create("", 2214), Tuple.Create("#", 2214), true)
, Tuple.Create(Tuple.Create("", 2215), Tuple.Create("importMappedFieldsList", 2215), true)
);

WriteLiteral(">Mapped fields</");

WriteLiteral("a");

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n            <li");

WriteLiteral("><a");

WriteAttribute("href", Tuple.Create(" href=\"", 2287), Tuple.Create("\"", 2342)
, Tuple.Create(Tuple.Create("", 2294), Tuple.Create("#", 2294), true)
, Tuple.Create(Tuple.Create("", 2295), Tuple.Create("importUnMappedFieldsList", 2295), true)
);

WriteLiteral(">Unmapped fields</");

WriteLiteral("a");

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n");

WriteLiteral("        ");

WriteLiteral("<li");

WriteAttribute("id", Tuple.Create(" id=\"", 2375), Tuple.Create("\"", 2408)
, Tuple.Create(Tuple.Create("", 2380), Tuple.Create("importTempFieldList", 2380), true)
, Tuple.Create(Tuple.Create("", 2399), Tuple.Create("List", 2399), true)
);

WriteLiteral("></");

WriteLiteral("li");

WriteLiteral(">\n    ");

WriteLiteral("</");

WriteLiteral("ul");

WriteLiteral(">\n");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n");

WriteLiteral("</");

WriteLiteral("div");

WriteLiteral(">\n");

WriteLiteral("<!-- populated on importMappedFieldsList and importUnMappedFieldsList ready to mo" +
"ve fieldname to field set -->\n");

            
            #line 74 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
  
    var imported_fileColumnMappings = Model.fileColumnMappings;
    var imported_brareTraFieldMappings = Model.FieldMappings;

    var PAFields = from item in BrareTra.RALNOTEC.Web.Models.DataModel.JobMergeImportFields.Instance().ImportFields
                   where item.Value.FileFieldName == null

                   select item.Value;

    var unmappedFieldColumns = from srcColumn in imported_fileColumnMappings
                               where !(from map in imported_brareTraFieldMappings
                                       where map.FileFieldName == srcColumn.column
                                       select map.FileFieldName).Contains(srcColumn.column)
                               select srcColumn;

    var mappedFields = from srcColumn in imported_brareTraFieldMappings
                       select srcColumn;

    var testList = PAFields;
    var j = 0;


            
            #line default
            #line hidden
WriteLiteral("<ul");

WriteAttribute("id", Tuple.Create(" id=\"", 3002), Tuple.Create("\"", 3051)
, Tuple.Create(Tuple.Create("", 3007), Tuple.Create("importMappedFieldsTemplate", 3007), true)
, Tuple.Create(Tuple.Create("", 3033), Tuple.Create("List", 3033), true)
, Tuple.Create(Tuple.Create("", 3037), Tuple.Create("Hidden", 3037), true)
);

WriteLiteral(">\n");

            
            #line 93 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
     foreach (var item in mappedFields)
    {

        var templateFileColumn = "";

        var templateFieldName = "";

        if (testList != null)
        {
            foreach (var n in imported_fileColumnMappings)
            {
                if (j < imported_brareTraFieldMappings.Count)
                {
                    if (n.index == imported_brareTraFieldMappings.ElementAt(j).FileFieldName)
                    {
                        templateFileColumn = n.column;
                    }
                }
            }
            foreach (var n in testList)
            {
                var test = n.FieldName;
                if (test == imported_brareTraFieldMappings.ElementAt(j).FileFieldName)
                {
                    templateFieldName = n.FieldName;
                }
            }
            j += 1;


        
            
            #line default
            #line hidden
WriteLiteral("            <li");

WriteLiteral(" class=\"ClassCell\"");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Cell\"");

WriteLiteral(">\n                    ");

WriteLiteral("<a");

WriteAttribute("href", Tuple.Create(" href=\"", 3723), Tuple.Create("\"", 3768)
, Tuple.Create(Tuple.Create("", 3730), Tuple.Create("#", 3730), true)
, Tuple.Create(Tuple.Create("", 3731), Tuple.Create<System.Object, System.Int32>(item.FieldName, 3731), false)
);

WriteLiteral(">");

            
            #line 128 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                                                                          Write(item.FieldName);

            
            #line default
            #line hidden
WriteLiteral("</a>\n                    ");

WriteLiteral("<br");

WriteLiteral("/>\n                    ");

WriteLiteral("<div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n                        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label>File Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"File_FieldColumnText\"");

WriteLiteral(">");

            
            #line 132 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                                                                                                                                        Write(templateFileColumn);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</div>\n                        ");

WriteLiteral("</div>\n                        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label>Mapped Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"Mapped_FieldColumnText\"");

WriteLiteral(">");

            
            #line 135 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                                                                                                                                           Write(templateFieldName);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</div>\n                        ");

WriteLiteral("</div>\n                    ");

WriteLiteral("</div>\n                ");

WriteLiteral("</div>\n            ");

WriteLiteral("</li>\n");

            
            #line 138 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"

        }
    }

            
            #line default
            #line hidden
WriteLiteral("</ul>\n");

WriteLiteral("<ul");

WriteAttribute("id", Tuple.Create(" id=\"", 5496), Tuple.Create("\"", 5551)
, Tuple.Create(Tuple.Create("", 5501), Tuple.Create("importUnMappedFieldsTemplate", 5501), true)
, Tuple.Create(Tuple.Create("", 5533), Tuple.Create("List", 5533), true)
, Tuple.Create(Tuple.Create("", 5537), Tuple.Create("Hidden", 5537), true)
);

WriteLiteral(">\n");

            
            #line 143 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
     foreach (var item in unmappedFieldColumns)
    {
        if (int.Parse(item.index) < 1000)
        {
        

            
            #line default
            #line hidden
WriteLiteral("            <li");

WriteLiteral(" class=\"ClassCell\"");

WriteLiteral(">\n                ");

WriteLiteral("<div");

WriteLiteral(" class=\"Cell\"");

WriteLiteral(">\n");

            
            #line 148 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                     
            
            #line default
            #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"FormGrid\"");

WriteLiteral(">\n");

WriteLiteral("                        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label>File Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"File_FieldColumnText\"");

WriteLiteral(">");

            
            #line 152 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
                                                                                                                                        Write(item.column);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</div>\n                        ");

WriteLiteral("</div>\n                        ");

WriteLiteral("<div");

WriteLiteral(" class=\"Row\"");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"Label\"");

WriteLiteral(">");

WriteLiteral("<label>Mapped Field:</");

WriteLiteral("label");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                            <div");

WriteLiteral(" class=\"String\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"Mapped_FieldColumnText\"");

WriteLiteral(">None</");

WriteLiteral("span");

WriteLiteral("></");

WriteLiteral("div");

WriteLiteral(">\n                        ");

WriteLiteral("</div>\n                    ");

WriteLiteral("</div>\n");

WriteLiteral("                ");

WriteLiteral("</div>\n");

WriteLiteral("        ");

WriteLiteral("</li>\n");

            
            #line 159 "..\..\Views\JobMerge\SourceSettingsEdit.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("</ul>\n<br>\n<br>");

        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsBrareTraField(PAImportSourceType sourceType)
        {
            return true;
        }
    }
}
#pragma warning restore 1591
