namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC;
    using BrareTra.RALNOTEC.Model;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.ViewModels;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Code;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.Client;
    using BrareTra.RALNOTEC.Web.ViewModels.ClientSettings;
    using BrareTra.RALNOTEC.Web.ViewModels.Display;
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.RALNOTEC.Web.ViewModels.UserManagement;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyPendingJobs/CustomFieldList.cshtml")]
    public class _Views_MyPendingJobs_CustomFieldList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.ChangeCustomFieldViewModel>>
    {
        public _Views_MyPendingJobs_CustomFieldList_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
  try
{
    var count = 0;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 5 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
  
    foreach (var field in Model)
    {
        string hide = field.Hidden ? @"style=""display:none;""" : "";

            
            #line default
            #line hidden
WriteLiteral("        <!--ko if: ChangeOptions().Options && ChangePropertiesList()[");

            
            #line 8 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                       Write(count);

            
            #line default
            #line hidden
WriteLiteral("].Changes.length > 0 && (ChangeOptions().Options[");

            
            #line 8 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                                 Write(count);

            
            #line default
            #line hidden
WriteLiteral("].FieldTypeID == ");

            
            #line 8 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                                              Write((int)field.FieldType);

            
            #line default
            #line hidden
WriteLiteral(" || ");

            
            #line 8 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                                                                              Write((int)PACustomFieldType.None);

            
            #line default
            #line hidden
WriteLiteral(")-->\r\n        <div class=\"form-group row val-10-percent-field val-25-percent-price\" ");

            
            #line 9 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                       Write(Html.Raw(hide));

            
            #line default
            #line hidden
WriteLiteral(">\r\n            <div class=\"col-md-3\">\r\n                <label for=\"dj_changes_");

            
            #line 11 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                     Write(count);

            
            #line default
            #line hidden
WriteLiteral("__value\">");

            
            #line 11 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                          Write(field.Name);

            
            #line default
            #line hidden
WriteLiteral(":</label>\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"dj_customfieldchanges_");

            
            #line 12 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                            Write(count);

            
            #line default
            #line hidden
WriteLiteral("__id\"");

WriteLiteral(" name=\"[");

            
            #line 12 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                Write(count);

            
            #line default
            #line hidden
WriteLiteral("].CustomFieldID\"");

WriteLiteral(" data-bind=\"value: $root.ChangePropertiesList()[");

            
            #line 12 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                                     Write(count);

            
            #line default
            #line hidden
WriteLiteral("].CustomFieldID\"");

WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"dj_customfieldchanges_");

            
            #line 13 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                            Write(count);

            
            #line default
            #line hidden
WriteLiteral("__fieldType\"");

WriteLiteral(" name=\"[");

            
            #line 13 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                      Write(count);

            
            #line default
            #line hidden
WriteLiteral("].FieldType\"");

WriteLiteral(" data-bind=\"value: $root.ChangeOptions().Options[");

            
            #line 13 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                           Write(count);

            
            #line default
            #line hidden
WriteLiteral("].FieldTypeID\"");

WriteLiteral(" />\r\n            </div>\r\n            <div class=\"col-md-3\">\r\n                <select");

WriteAttribute("id", Tuple.Create(" id=\"", 653), Tuple.Create("\"", 703), 
            
            #line 16 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
Tuple.Create(Tuple.Create("", 658), Tuple.Create<System.Object, System.Int32>("dj_customfieldchanges_" + count + "__change", 658), false));

            
            #line default
            #line hidden
WriteAttribute("name", Tuple.Create(" name=\"", 704), Tuple.Create("\"", 736), 
            
            #line 16 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
Tuple.Create(Tuple.Create("", 711), Tuple.Create<System.Object, System.Int32>("[" + count + "].Change", 711), false));

            
            #line default
            #line hidden
            WriteLiteral(" data-bind=\"\r\n                    options: $root.ChangeOptions().Options[");

            
            #line 17 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                    Write(count);

            
            #line default
            #line hidden
WriteLiteral("].Changes,\r\n                    optionsText: function(item) { return item.Text; },\r" +
"\n                    optionsValue: function(item) { return ");

            
            #line 19 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                 Write(Html.Raw("item.Text"));

            
            #line default
            #line hidden
WriteLiteral("; },\r\n                    value: $root.ChangePropertiesList()[");

            
            #line 20 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                  Write(count);

            
            #line default
            #line hidden
WriteLiteral("].Change\"></select>\r\n            </div>\r\n            <div class=\"col-md-5 val");

WriteLiteral(@"-bound-parent"" data-field-type=""val-10-percent-field"">
                <input type=""text"" id=""dj_customfieldchangesnew_");

            
            #line 22 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral(@"__newValue""
                       name=""&lt;--Dynamic--&gt;""
                       class=""form-control input-inline val-bound-child
                               field-validator-required-check field-validator-integer-positive-nonzero-range-check
                               text-success""
                       data-alert=""#dj_customfieldchangesnew_");

            
            #line 26 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\" data-decimal-places=\"0\" data-field-mask=\"dj_customfieldmask_");

            
            #line 26 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                                   Write(count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 27 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && Duplex && ReturnedChangePropertiesList()[" + @count + "].ChangeType(), enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), value: ReturnedChangePropertiesList()[" + @count + "].Value\""));

            
            #line default
            #line hidden
WriteLiteral(@" style=""margin-top: 5px; display: none;"" />
                <input type=""number""
                       min=""0""
                       value=""0""
                       class=""form-control input-inline val-bound-child
                                field-validator-required-check field-validator-integer-positive-nonzero-range-check""
                       data-alert=""#dj_customfieldchangesnew_");

            
            #line 33 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 34 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && ReturnedChangePropertiesList()[" + @count + "].ChangeType(), enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), value: ReturnedChangePropertiesList()[" + @count + "].Value\""));

            
            #line default
            #line hidden
WriteLiteral(@" placeholder=""Add Color"" />
                <input type=""text""
                       class=""form-control input-inline val-bound-child
                                field-validator-required-check field-validator-integer-positive-nonzero-range-check""
                       data-alert=""#dj_customfieldchangesnew_");

            
            #line 38 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 39 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && ReturnedChangePropertiesList()[" + @count + "].ChangeType(), enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), value: ReturnedChangePropertiesList()[" + @count + "].Value,valueUpdate:'afterkeydown',event:{keyup: $root.ToTextCaseSingle    }\""));

            
            #line default
            #line hidden
WriteLiteral(" placeholder=\"Add Text\" />\r\n                <input type=\"number\"");

WriteLiteral(" min=\"0\"");

WriteLiteral(" max=\"999999\"");

WriteLiteral("\r\n                       inputmode=\"numeric\"\r\n                       data-f" +
"ield-type=\"text\"\r\n                       class=\"form-control input-inline val-bound" +
"-child\"\r\n                       data-alert=\"#dj_customfieldchangesnew_");

            
            #line 44 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\" data-field-mask=\"dj_customfieldmask_");

            
            #line 44 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                                                     Write(count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 45 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && ReturnedChangePropertiesList()[" + @count + "].ChangeType(),enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), numericValue:ReturnedChangePropertiesList()[" + @count + "].Value,event:{keypress: $root.isNumber,keyup:$root.ToNumberCase,blur: $root.CheckAllowDecimalPlaces }\""));

            
            #line default
            #line hidden
WriteLiteral(" placeholder=\"Add Numeric\" />\r\n                <input type=\"number\" step=\"0." +
"01\" min=\"0\" value=\"\"\r\n                       class=\"form-control input-inline val" +
"-bound-child field-validator-required-check field-validator-integer-positive" +
"-nonzero-range-check field-validator-decimal-positive-range-check\"\r\n         " +
"              data-alert=\"#dj_customfieldchangesnew_");

            
            #line 48 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 49 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && ReturnedChangePropertiesList()[" + @count + "].ChangeType(), enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), value: ReturnedChangePropertiesList()[" + @count + "].Value\""));

            
            #line default
            #line hidden
WriteLiteral(@" placeholder=""Add Decimal"" />
                <input type=""text""
                       class=""form-control input-inline val-bound-child
                                field-validator-required-check field-validator-integer-positive-nonzero-range-check
                                field-validator-value-change-check""
                       data-alert=""#dj_customfieldchangesnew_");

            
            #line 53 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("__alert\"");

WriteLiteral("\r\n");

WriteLiteral("                       ");

            
            #line 54 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                  Write(Html.Raw("data-bind=\"visible: ChangePropertiesList()[" + @count + "].PendingChange != null && ReturnedChangePropertiesList()[" + @count + "].ChangeType(), enable:ReturnedChangePropertiesList()[" + @count + "].ChangeType(), value: ReturnedChangePropertiesList()[" + @count + "].Value\""));

            
            #line default
            #line hidden
WriteLiteral(" placeholder=\"Added DropDown\" />\r\n                <span");

WriteLiteral(" data-valmsg-for=\"dj_customfieldchangesnew_");

            
            #line 55 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                              Write(count);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral(" class=\"text-danger\"");

WriteLiteral("></span>\r\n                <select");

WriteLiteral(" class=\"form-control\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3383), Tuple.Create("\"", 3432), 
            
            #line 56 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
Tuple.Create(Tuple.Create("", 3388), Tuple.Create<System.Object, System.Int32>("dj_customfieldchangesdrop_" + count, 3388), false));

            
            #line default
            #line hidden
            WriteLiteral(" data-bind=\"\r\n                        options: GenericValuesLists()[");

            
            #line 57 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                  Write(count);

            
            #line default
            #line hidden
WriteLiteral("],\r\n                        optionsText: function(item) { return item.Text; },\r" +
"\n                        optionsValue: function(item) { return ");

            
            #line 59 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                                     Write(Html.Raw("item.Text"));

            
            #line default
            #line hidden
WriteLiteral("; },\r\n                        value: dropDownValues[");

            
            #line 60 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
                                          Write(count);

            
            #line default
            #line hidden
WriteLiteral("]\"></select>\r\n            </div>\r\n            <div class=\"col-md-1 text-c" +
"enter\" style=\"padding-top: 6px;\">\r\n                <span><b>=&gt;</b></span>\r\n    " +
"        </div>\r\n        </div>\r\n        <!--/ko-->\r\n");

            
            #line 67 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
        ++count;
    }

            
            #line default
            #line hidden
WriteLiteral("    <input type=\"hidden\" id=\"GenericValuesLists-length\" data-bind=\"value: LoadGene" +
"ricValues()[0].length\" />\r\n");

WriteLiteral("    <script type=\"text/javascript\">\r\n        function loadDropDown(i) {\r\n    " +
"        var drop = document.getElementById(\"dj_customfieldchangesdrop_\");\r\n    " +
"        console.log(drop);\r\n        }\r\n    </script>\r\n    <div class=\"form-gr" +
"oup\">\r\n        <label class=\"control-label\">Other Comments:</label>\r\n        <" +
"textarea id=\"OtherChanges\" name=\"OtherChanges\" data-bind=\"value: OtherChanges\"" +
" rows=\"5\" class=\"form-control\"></textarea>\r\n    </div>\r\n");

            
            #line 88 "..\..\Views\MyPendingJobs\CustomFieldList.cshtml"
     
}
catch (Exception e)
{
    System.Diagnostics.Trace.TraceError(e.ToString());
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
