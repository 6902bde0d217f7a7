namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/JobExport/Exporters/ConfigEdit.cshtml")]
    public class _Views_JobExport_Exporters_ConfigEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.BaseJobExporterViewModel>
    {
public _Views_JobExport_Exporters_ConfigEdit_cshtml()
{
}
public override void Execute()
{


var info = (BaseJobExporterViewModel)Model;

switch (info.ExporterType)
    {
    case PAJobExporterType.StringDelimited:
    var csvModel = (JobStringDelimitedFileExporterViewModel)Model;


      WriteLiteral("<div class=\"alert alert-warning\">");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.Delimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => csvModel.Delimiter, EnumUtils.GetSelectListWithNamesFor<PAJobExportColumnDelimiterType>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.OtherDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.OtherDelimiter, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.TextQualifierChar, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => csvModel.TextQualifierChar, EnumUtils.GetSelectListWithNamesFor<PATextQualifier>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.CharacterSet, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <span class=\"col-md-3\">");

Write(Html.EncodingDropDownListFor(model => csvModel.CharacterSet, new { @class = "form-control", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <br />");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.RowDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => csvModel.RowDelimiter, EnumUtils.GetSelectListWithNamesFor<PAJobExportRowDelimiterType>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.OtherRowDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.OtherRowDelimiter, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
        <p class=""col-md-10"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => csvModel.ExportHeaderRow, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.ExportHeaderRow));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-10\"" +
">\r\n            <div class=\"checkbox\">\r\n                <label>");

Write(Html.CheckBoxFor(model => csvModel.BreakLineAfterMaxColumnCount, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.BreakLineAfterMaxColumnCount));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.MaxLineLength, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.MaxLineLength, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
        <p class=""col-md-10"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => csvModel.BreakColumnAfterMaxLength, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.BreakColumnAfterMaxLength));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.DateTimeFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.DateTimeFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.DateFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.DateFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => csvModel.TimeFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.TimeFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
    </div>
    <br />
    <div>
        <label class=""col-md-12"">After the job has been exported : </label>
    </div>
    <div class=""row"">
        <p class=""col-md-4"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => csvModel.RenameJobFileExtensionToExported, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.RenameJobFileExtensionToExported));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-4\"" +
">\r\n            <div class=\"checkbox\">\r\n                <label>");

Write(Html.CheckBoxFor(model => csvModel.MoveJobFileToSubDir, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.MoveJobFileToSubDir));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-4\"" +
">\r\n            ");

Write(Html.LabelFor(model => csvModel.SubDirName, new { @class = "col-md-4" }));

WriteLiteral("\r\n            <span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => csvModel.SubDirName, new { @class = "form-control", @autocomplete = "off" }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => csvModel.DeleteJobFileAfterImportedInDays, new { @class = "col-md-6 control-label" }));

WriteLiteral("<span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => csvModel.DeleteJobFileAfterImportedInDays, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral(@"
        <p class=""col-md-4"">
            <div class=""input-group"">
                <label>");

Write(Html.LabelFor(model => csvModel.DeleteJobFileAfterFailedImportInDays, new { @class = "col-md-6 control-label" }));

WriteLiteral("<span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => csvModel.DeleteJobFileAfterFailedImportInDays, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <br />");

WriteLiteral("\r\n    <div>");

WriteLiteral(" <label class=\"col-md-6\">Email Notifications :</label></div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => csvModel.EmailAddresses, new { @class = "col-md-4" }));

WriteLiteral("\r\n            <span class=\"col-md-8\">\r\n                ");

Write(Html.TextBoxFor(model => csvModel.EmailAddresses, new { @class = "form-control", @autocomplete = "off" }));

WriteLiteral("&nbsp;<span class=\"reset-notification-email glyphicon glyphicon-repeat btn btn-defa" +
"ult\"></span>\r\n            </span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n        ");

Write(Html.HiddenFor(model => csvModel.DefaultEmailAddresses, new { id = (string)null }));

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => csvModel.MaximumFailedAttempts, new { @class = "col-md-6 control-label" }));

WriteLiteral("\r\n            <span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => csvModel.MaximumFailedAttempts, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <hr />");

WriteLiteral(@"
    <div>
        <div id=""exportColumns"" class=""col-md-12"">
            <label>Columns :</label>
            <span id=""template""></span>");

WriteLiteral("<!-- generated by javascript -->");

WriteLiteral("\r\n            <div class=\"panel-group\" id=\"accordion\">");

WriteLiteral("\r\n                ");

Write(Html.EditorFor(m => csvModel.Columns));

WriteLiteral("\r\n            </div>\r\n            <p>");

WriteLiteral("<a class=\"add-export-column btn btn-primary\" type=\"button\">Add new column</a>");

WriteLiteral(" </p>\r\n        </div>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <hr />");

WriteLiteral(@"
        <div>
            <div id=""exportConditions"" class=""col-md-8 "">
                <label>Conditions : </label>
                <div id=""conditions"" class=""container col-md-8"">
                    ");

Write(Html.EditorFor(m => csvModel.Conditions));

WriteLiteral("\r\n                </div>\r\n                ");

WriteLiteral("<a class=\"add-export-condition btn btn-primary\" type=\"button\">Add new condition</a>");

WriteLiteral("\r\n            </div>\r\n        </div>");

WriteLiteral("\r\n</div>");

    break;
    }
}
    }
}
namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/JobExport/Exporters/StringDelimitedFile.cshtml")]
    public class _Views_JobExport_Exporters_StringDelimitedFile_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobStringDelimitedFileExporterViewModel>
    {
public _Views_JobExport_Exporters_StringDelimitedFile_cshtml()
{
}
public override void Execute()
{


var csvModel = Model;

      WriteLiteral("<div class=\"panel panel-default\">");

WriteLiteral("\r\n    <div class=\"panel-heading\">");

WriteLiteral(@"
        <button class=""btn text-center btn-sm"" type=""button"" data-sort=""1"">
            <span class=""sort-caret"">
                <span class=""caret""></span>
            </span>
        </button>
        <button class=""btn text-center btn-sm"" type=""button"" data-sort=""-1"">
            <span class=""sort-caret"">
                <span class=""caret reverse""></span>
            </span>
        </button>
        <span class=""breaker"">|</span>");

WriteLiteral("\r\n        <span class=\"value\">");

Write(csvModel.Name);

WriteLiteral("</span>");

WriteLiteral("\r\n        <button class=\"btn default\" data-toggle=\"collapse\" data-target=\"#edit-exp" +
"ort-column\">Edit</button>");

WriteLiteral("\r\n        <button class=\"btn btn-danger remove-export-column pull-right\">Delete</bu" +
"tton>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n");

WriteLiteral("    <div id=\"edit-export-column\" class=\"panel-body collapse\">\r\n        <div c" +
"lass=\"row\">");

WriteLiteral("\r\n            <p class=\"col-sm-6\">");

Write(Html.LabelFor(model => csvModel.Name, new { @class = "col-md-4 control-label" }));

WriteLiteral("<span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => csvModel.Name, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("</p>\r\n        </div>");

WriteLiteral("\r\n        <div>");

WriteLiteral("    <label class=\"col-md-12\">Source: </label>");

WriteLiteral("</div>");

WriteLiteral(@"
        <div class=""row"">
            <p class=""col-md-5"">
                <label>");

Write(Html.RadioButtonFor(model => csvModel.SourceIsSpecificAttribute, true, new { id = (string)null }));

WriteLiteral("\r\n                    <span>");

Write(Html.DisplayNameFor(model => csvModel.SourceSpecificAttribute));

WriteLiteral("</span></label>\r\n                <span class=\"col-md-8\">");

Write(Html.DropDownListFor(model => csvModel.SourceSpecificAttribute, EnumUtils.GetSelectListWithNamesFor<PASourceMetadataAttribute>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</span>\r\n            </p>\r\n            <p class=\"col-md-5\">");

WriteLiteral("\r\n                <label>");

Write(Html.RadioButtonFor(model => csvModel.SourceIsSpecificAttribute, false, new { id = (string)null }));

WriteLiteral("\r\n                    <span>");

Write(Html.DisplayNameFor(model => csvModel.SourceAttributeXPath));

WriteLiteral("</span></label>\r\n                <span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => csvModel.SourceAttributeXPath, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>\r\n            </p>");

WriteLiteral("\r\n        </div>");

WriteLiteral("\r\n        <div>");

WriteLiteral(" <label class=\"col-md-12\">Value Writing Settings: </label>");

WriteLiteral("</div>");

WriteLiteral("\r\n        <div class=\"row\">");

WriteLiteral("\r\n            <p class=\"col-md-3\">");

Write(Html.LabelFor(model => csvModel.DataType, new { @class = "col-md-2 control-label" }));

WriteLiteral("<span class=\"col-md-8\">");

Write(Html.DropDownListFor(model => csvModel.DataType, EnumUtils.GetSelectListWithNamesFor<PARawDataType>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("</p>\r\n            <p class=\"col-md-5\">");

Write(Html.LabelFor(model => csvModel.DataFormat, new { @class = "col-md-4 control-label" }));

WriteLiteral("<span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => csvModel.DataFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("</p>");

WriteLiteral("\r\n        </div>");

WriteLiteral(@"
        <div class=""row"">
            <p class=""col-md-6"">
                <div class=""checkbox"">
                    <label>");

Write(Html.CheckBoxFor(model => csvModel.DateTimeToUniversalTime, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.DateTimeToUniversalTime));

WriteLiteral("</span></label>\r\n                </div>\r\n            </p>\r\n            <p class=\"" +
"col-md-6\">\r\n                <div class=\"checkbox\">\r\n                    <label>" +
"");

Write(Html.CheckBoxFor(model => csvModel.DateTimeLocalToOffset, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.DateTimeLocalToOffset));

WriteLiteral("</span></label>\r\n                </div>\r\n            </p>");

WriteLiteral("\r\n        </div>");

WriteLiteral(@"
        <div class=""row"">
            <p class=""col-md-6"">
                <div class=""checkbox"">
                    <label>");

Write(Html.CheckBoxFor(model => csvModel.FormatAsDecimalNumber, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.FormatAsDecimalNumber));

WriteLiteral("</span></label>\r\n                </div>\r\n            </p>");

WriteLiteral("\r\n        </div>");

WriteLiteral("\r\n        <div class=\"row\">");

WriteLiteral("\r\n            ");

Write(Html.LabelFor(model => csvModel.DecimalPlace, new { @class = "col-md-1 col-md-offset-1" }));

WriteLiteral("\r\n            <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => csvModel.DecimalPlace, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n            ");

Write(Html.LabelFor(model => csvModel.DecimalDelimiterChar, new { @class = "col-md-2" }));

WriteLiteral("\r\n            <p class=\"col-md-2\">");

Write(Html.DropDownListFor(model => csvModel.DecimalDelimiterChar, EnumUtils.GetSelectListWithNamesFor<PADecimalDelimiter>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
            <p class=""col-md-5"">
                <div class=""checkbox"">
                    <label>");

Write(Html.CheckBoxFor(model => csvModel.DropTrailingDelimiter, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => csvModel.DropTrailingDelimiter));

WriteLiteral("</span></label>\r\n                </div>\r\n            </p>");

WriteLiteral("\r\n        </div>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n</div>");

    }
}
}

namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

    [PageVirtualPath("~/Views/JobExport/Exporters/StringDelimitedFileEdit.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public class _Views_JobExport_Exporters_StringDelimitedFileEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobStringDelimitedFileExporterViewModel>
    {
public _Views_JobExport_Exporters_StringDelimitedFileEdit_cshtml()
{
}
public override void Execute()
{




      WriteLiteral("<div class=\"alert alert-warning\">");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.Delimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => model.Delimiter, EnumUtils.GetSelectListWithNamesFor<PAJobExportColumnDelimiterType>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.OtherDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.OtherDelimiter, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.TextQualifierChar, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => model.TextQualifierChar, EnumUtils.GetSelectListWithNamesFor<PATextQualifier>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.CharacterSet, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <span class=\"col-md-3\">");

Write(Html.EncodingDropDownListFor(model => model.CharacterSet, new { @class = "form-control", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <br />");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.RowDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.DropDownListFor(model => model.RowDelimiter, EnumUtils.GetSelectListWithNamesFor<PAJobExportRowDelimiterType>(), new { @class = "form-control", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.OtherRowDelimiter, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.OtherRowDelimiter, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
        <p class=""col-md-10"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => model.ExportHeaderRow, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => model.ExportHeaderRow));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-10\"" +
">\r\n            <div class=\"checkbox\">\r\n                <label>");

Write(Html.CheckBoxFor(model => model.BreakLineAfterMaxColumnCount, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => model.BreakLineAfterMaxColumnCount));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.MaxLineLength, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.MaxLineLength, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
        <p class=""col-md-10"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => model.BreakColumnAfterMaxLength, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => model.BreakColumnAfterMaxLength));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.DateTimeFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.DateTimeFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.DateFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.DateFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral("\r\n        ");

Write(Html.LabelFor(model => model.TimeFormat, new { @class = "col-md-1" }));

WriteLiteral("\r\n        <p class=\"col-md-1\">");

Write(Html.TextBoxFor(model => model.TimeFormat, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</p>");

WriteLiteral(@"
    </div>
    <br />
    <div>
        <label class=""col-md-12"">After the job has been exported : </label>
    </div>
    <div class=""row"">
        <p class=""col-md-4"">
            <div class=""checkbox"">
                <label>");

Write(Html.CheckBoxFor(model => model.RenameJobFileExtensionToExported, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => model.RenameJobFileExtensionToExported));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-4\"" +
">\r\n            <div class=\"checkbox\">\r\n                <label>");

Write(Html.CheckBoxFor(model => model.MoveJobFileToSubDir, new { id = (string)null }));

WriteLiteral("<span>");

Write(Html.DisplayNameFor(model => model.MoveJobFileToSubDir));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>\r\n        <p class=\"col-md-4\"" +
">\r\n            ");

Write(Html.LabelFor(model => model.SubDirName, new { @class = "col-md-4" }));

WriteLiteral("\r\n            <span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => model.SubDirName, new { @class = "form-control", @autocomplete = "off" }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => model.DeleteJobFileAfterImportedInDays, new { @class = "col-md-6 control-label" }));

WriteLiteral("<span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => model.DeleteJobFileAfterImportedInDays, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral(@"
        <p class=""col-md-4"">
            <div class=""input-group"">
                <label>");

Write(Html.LabelFor(model => model.DeleteJobFileAfterFailedImportInDays, new { @class = "col-md-6 control-label" }));

WriteLiteral("<span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => model.DeleteJobFileAfterFailedImportInDays, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span></label>\r\n            </div>\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <br />");

WriteLiteral("\r\n    <div>");

WriteLiteral(" <label class=\"col-md-6\">Email Notifications :</label></div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => model.EmailAddresses, new { @class = "col-md-4" }));

WriteLiteral("\r\n            <span class=\"col-md-8\">\r\n                ");

Write(Html.TextBoxFor(model => model.EmailAddresses, new { @class = "form-control", @autocomplete = "off" }));

WriteLiteral("&nbsp;<span class=\"reset-notification-email glyphicon glyphicon-repeat btn btn-defa" +
"ult\"></span>\r\n            </span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n        ");

Write(Html.HiddenFor(model => model.DefaultEmailAddresses, new { id = (string)null }));

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <div class=\"row\">");

WriteLiteral("\r\n        <p class=\"col-md-4\">");

Write(Html.LabelFor(model => model.MaximumFailedAttempts, new { @class = "col-md-6 control-label" }));

WriteLiteral("\r\n            <span class=\"col-md-6\">");

Write(Html.TextBoxFor(model => model.MaximumFailedAttempts, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("\r\n        </p>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <hr />");

WriteLiteral(@"
    <div>
        <div id=""exportColumns"" class=""col-md-12"">
            <label>Columns :</label>
            <span id=""template""></span>");

WriteLiteral("<!-- generated by javascript -->");

WriteLiteral("\r\n            <div class=\"panel-group\" id=\"accordion\">");

WriteLiteral("\r\n                ");

Write(Html.EditorFor(m => m.Columns));

WriteLiteral("\r\n            </div>\r\n            <p>");

WriteLiteral("<a class=\"add-export-column btn btn-primary\" type=\"button\">Add new column</a>");

WriteLiteral(" </p>\r\n        </div>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n    <hr />");

WriteLiteral(@"
        <div>
            <div id=""exportConditions"" class=""col-md-8 "">
                <label>Conditions : </label>
                <div id=""conditions"" class=""container col-md-8"">
                    ");

Write(Html.EditorFor(m => m.Conditions));

WriteLiteral("\r\n                </div>\r\n                ");

WriteLiteral("<a class=\"add-export-condition btn btn-primary\" type=\"button\">Add new condition</a>");

WriteLiteral("\r\n            </div>\r\n        </div>");

WriteLiteral("\r\n</div>");

    }
}
}

namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

    [PageVirtualPath("~/Views/JobExport/Exporters/XmlFile.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public class _Views_JobExport_Exporters_XmlFile_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobXmlFileExporterViewModel>
    {
public _Views_JobExport_Exporters_XmlFile_cshtml()
{
}
public override void Execute()
{


var xmlModel = Model;

      WriteLiteral("<div class=\"panel panel-default\">");

WriteLiteral("\r\n    <div class=\"panel-body\">");

WriteLiteral("\r\n        <div class=\"row\">");

WriteLiteral("\r\n            <p class=\"col-sm-6\">");

Write(Html.LabelFor(model => xmlModel.Name, new { @class = "col-md-4 control-label" }));

WriteLiteral("<span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => xmlModel.Name, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("</p>\r\n        </div>");

WriteLiteral("\r\n    </div>");

WriteLiteral("\r\n</div>");

    }
}
}

namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Newtonsoft.Json;
    using BrareTra.RALNOTEC.ImportExport;
    using BrareTra.RALNOTEC.JobExport;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.JobExport;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/JobExport/Exporters/XmlFileEdit.cshtml")]
    public class _Views_JobExport_Exporters_XmlFileEdit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.JobExport.JobXmlFileExporterViewModel>
    {
public _Views_JobExport_Exporters_XmlFileEdit_cshtml()
{
}
public override void Execute()
{


      WriteLiteral("<div class=\"row\">");

WriteLiteral("\r\n    <p class=\"col-sm-6\">");

Write(Html.LabelFor(model => model.Name, new { @class = "col-md-4 control-label" }));

WriteLiteral("<span class=\"col-md-8\">");

Write(Html.TextBoxFor(model => model.Name, new { @class = "form-control", @autocomplete = "off", id = (string)null }));

WriteLiteral("</span>");

WriteLiteral("</p>");

WriteLiteral("\r\n</div>");

    }
}
}

namespace ASP {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using System.ComponentModel.DataAnnotations;

    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

    [PageVirtualPath("~/Views/UserImportExport/ExportList.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    public class _Views_UserImportExport_ExportList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.ListExportViewModel>>
    {
public _Views_UserImportExport_ExportList_cshtml()
{
}
public override void Execute()
{


IList<ListExportViewModel> currentPage;
if (Model is IQueryable<ListExportViewModel>)
{
   currentPage = (Model as IQueryable<ListExportViewModel>).ToList();
}
else
{
   currentPage = Model;
}

 if (currentPage.Any())
{
   foreach (var export in currentPage)
   {

      WriteLiteral("<tr");

WriteAttribute("class", Tuple.Create(" class=\"", 320), Tuple.Create("\"", 366)
                       , Tuple.Create(Tuple.Create("", 328), Tuple.Create<System.Object, System.Int32>(EnumUtils.GetDisplayName(export.TaskState)
                           , 328), false)
                       );

WriteAttribute("data-taskId", Tuple.Create(" data-taskId=\"", 367), Tuple.Create("\"", 388)
            , Tuple.Create(Tuple.Create("", 380), Tuple.Create<System.Object, System.Int32>(export.ID
                      , 380), false));

WriteLiteral(">");

WriteLiteral("<td");

WriteAttribute("class", Tuple.Create(" class=\"", 394), Tuple.Create("\"", 405)
            , Tuple.Create(Tuple.Create("", 402), Tuple.Create("async", 402), true));

WriteLiteral(">");

Write(export.ID);

WriteLiteral("</td>\r\n");

      WriteLiteral("         ");

WriteLiteral("<td>");

Write(export.Name);

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(export.StatusString);

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(Html.DisplayFor(model => export.ScheduledTimeUtc, null, ""));

WriteLiteral("\r\n               ");

Write(Html.Hidden("hidScheduleTime" + export.ID, Json.Encode(WebUtils.JavascriptUTCTimeAttribute(export.ScheduledTimeUtc))));

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(Html.DisplayFor(model => export.DateLastRunUtc));

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(export.LastRunResult);

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(Html.Hidden("hidlastRun" + export.ID, Json.Encode(WebUtils.JavascriptUTCTimeAttribute(export.DateLastRunUtc))));

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(export.TaskAge);

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

Write(export.Destination);

WriteLiteral("</td>");

WriteLiteral("\r\n         ");

WriteLiteral("<td>");

WriteLiteral("<div class=\"ui-grid-actions btn-group\">");

WriteLiteral("<a href=\"#\"");

WriteAttribute("data-task-id", Tuple.Create(" data-task-id=\"", 1089), Tuple.Create("\"", 1107)
                       , Tuple.Create(Tuple.Create("", 1102), Tuple.Create<System.Object, System.Int32>(export.ID, 1102), false));

WriteAttribute("class", Tuple.Create(" class=\"", 1108), Tuple.Create("\"", 1179)
            , Tuple.Create(Tuple.Create("", 1116), Tuple.Create("btn", 1116), true)
            , Tuple.Create(Tuple.Create(" ", 1119), Tuple.Create("btn-default", 1120), true)
            , Tuple.Create(Tuple.Create(" ", 1131), Tuple.Create("btn-sm", 1132), true)
            , Tuple.Create(Tuple.Create(" ", 1138), Tuple.Create("dropdown-toggle", 1139), true)
            , Tuple.Create(Tuple.Create(" ", 1154), Tuple.Create("ui-button-action", 1155), true));

WriteLiteral(" id=\"");

Write(export.ID);

WriteLiteral("\"");

WriteLiteral(" title=\"Actions\"");

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1199), Tuple.Create("\"", 1212)
            , Tuple.Create(Tuple.Create("", 1209), Tuple.Create("js._1;(_2)(_1)", 1209), true));

WriteLiteral(">");

WriteLiteral("\r\n                    ");

WriteLiteral("<span class=\"caret\">");

WriteLiteral("</span>");

WriteLiteral("\r\n                ");

WriteLiteral("</a>");

WriteLiteral("\r\n                ");

WriteLiteral("<ul class=\"dropdown-menu\">");

WriteLiteral("\r\n                    ");

WriteLiteral("<li>");

WriteLiteral("<a class=\"dropdown-item\" data-task-id=\"");

Write(export.ID);

WriteLiteral("\" href=\"#\">");

Write(UserResources.Edit);

WriteLiteral("</a>");

WriteLiteral("</li>");

WriteLiteral("\r\n                    ");

WriteLiteral("<li>");

WriteLiteral("<a target=\"_blank\" class=\"dropdown-item\"");

WriteAttribute("href", Tuple.Create(" href=\"", 1442), Tuple.Create("\"", 1508)
                                                 , Tuple.Create(Tuple.Create("", 1449), Tuple.Create("/systemtask/log/", 1449), true)
                                                 , Tuple.Create(Tuple.Create("", 1465), Tuple.Create<System.Object, System.Int32>(export.ID, 1465), false)
                                                 , Tuple.Create(Tuple.Create("", 1472), Tuple.Create("?backurl=UserExports", 1472), true)
                                                 , Tuple.Create(Tuple.Create("", 1493), Tuple.Create("&FromTime=2016-09-05T11:33:22.0262006Z", 1493), false)
           );

WriteLiteral(">");

Write(UserResources.ViewLog);

WriteLiteral("</a>");

WriteLiteral("</li>");

WriteLiteral("\r\n                    ");

WriteLiteral("<li>");

WriteLiteral("<a class=\"dropdown-item\" data-return-url=\"UserExports\" data-task-id=\"");

Write(export.ID);

WriteLiteral("\" href=\"#\">");

Write(UserResources.CloneExport);

WriteLiteral("</a>");

WriteLiteral("</li>");

WriteLiteral("\r\n                    ");

WriteLiteral("<li>");

WriteLiteral("<a class=\"dropdown-item\" data-return-url=\"UserExports\" data-task-id=\"");

Write(export.ID);

WriteLiteral("\" href=\"#\">");

Write(UserResources.DeleteExport);

WriteLiteral("</a>");

WriteLiteral("</li>");

WriteLiteral("\r\n                    ");

WriteLiteral("<li>");

WriteLiteral("<a class=\"dropdown-item\" data-task-id=\"");

Write(export.ID);

WriteLiteral("\" data-value=\"Pending\" href=\"#\">");

Write(UserResources.RunManually);

WriteLiteral("</a>");

WriteLiteral("</li>");

WriteLiteral("\r\n                ");

WriteLiteral("</ul>");

WriteLiteral("\r\n            ");

WriteLiteral("</div>");

WriteLiteral("\r\n        ");

WriteLiteral("</td>");

WriteLiteral("\r\n    ");

WriteLiteral("</tr>");

WriteLiteral("\r\n");

   }
}

    }
}
}
