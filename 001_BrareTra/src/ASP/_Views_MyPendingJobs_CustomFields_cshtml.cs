#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MyPendingJobs/CustomFields.cshtml")]
    public class _Views_MyPendingJobs_CustomFields_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.PendingJob.BulkAddCustomFieldsViewModel>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
            
            #line 3 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
  
    ViewBag.Title = "Bulk Add Custom Fields";
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
WriteLiteral(@"
<form id=""the_form"">
    <p>
        
    </p>
    ");

            
            #line 11 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral(@"
<link href=""/Content/pa7webgrid/css/isotope.css"" rel=""stylesheet"" />
<div style=""text-align:center"">
    <table border=""0"" cellspacing=""2"" cellpadding=""5"" style=""border-collapse:collapse;margin-left:auto;margin-right:auto;border:none"">
        <tr>
            <td colspan=""3"">
                Please define values for the following Attributes.<br />The values will be added to selected jobs.<br />
                <i>Warning: If a Custom Field value is defined here, the value will override the value from the Attributes Column Chooser. Either use this window or the Attributes window, but not both.</i>
            </td>
        </tr>
        <tr style=""height:30px"">
            <td>
                ");

            
            #line 25 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
           Write(Model.Atr1Caption);

            
            #line default
            #line hidden
WriteLiteral(@"
            </td>
            <td colspan=""2"">
                <select id=""ddlAtr1Caption""></select>
            </td>
        </tr>
        <tr style=""height:30px"">
            <td>
                ");

            
            #line 32 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
           Write(Model.Atr2Caption);

            
            #line default
            #line hidden
WriteLiteral(@"
            </td>
            <td colspan=""2"">
                <select id=""ddlAtr2Caption""></select>
            </td>
        </tr>
        <tr style=""height:30px"">
            <td>
                ");

            
            #line 39 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
           Write(Model.Atr3Caption);

            
            #line default
            #line hidden
WriteLiteral(@"
            </td>
            <td colspan=""2"">
                <select a id=""ddlAtr3Caption""></select>
            </td>
        </tr>
        <tr style=""height:20px"">
            <td>
                ");

            
            #line 46 "..\..\Views\MyPendingJobs\CustomFields.cshtml"
            Write(Model.Atr4Caption);

            
            #line default
            #line hidden
WriteLiteral(@"
            </td>
            <td colspan=""2"">
                <select id=""ddlAtr4Caption""></select>
            </td>
        </tr>
        <tr style=""text-align:center;height:30px"">
            <td></td>
            <td colspan=""2"">
                <button type=""button"" id=""updateBtn"" class=""btn btn-default"" onclick=""UpdateInfoAction();""> Update Info</button>
                <button type=""button"" id=""notUpdateBtn"" class=""btn btn-default"" onclick=""CloseWindow()"">Do Not Update</button>
            </td>
        </tr>
    </table>
    </div>
</form>

<script type=""text/javascript"">
    function CloseWindow() {
        parent.$.colorbox.close();
    }
    function UpdateInfoAction() {
        var seletedJobs = $(""#dataGrid"").IGGetSelectValue();
        if (parent.seletedJobs != null) {
            parent.seletedJobs = '';
        }
        parent.seletedJobs = seletedJobs;

        var atr1 = $(""#ddlAtr1Caption option:selected"").val();
        if (parent.atr1 != null) {
            parent.atr1 = '';
            parent.atr1 = atr1;
        }
        else {
            parent.atr1 = atr1;
        }
        var atr2 = $(""#ddlAtr2Caption option:selected"").val();
        if (parent.atr2 != null) {
            parent.atr2 = '';
         ");

WriteLiteral(@"   parent.atr2 = atr2;
        }
        else {
            parent.atr2 = atr2;
        }
        var atr3 = $(""#ddlAtr3Caption option:selected"").val();
        if (parent.atr3 != null) {
            parent.atr3 = '';
            parent.atr3 = atr3;
        }
        else {
            parent.atr3 = atr3;
        }
        var atr4 = $(""#ddlAtr4Caption option:selected"").val();
        if (parent.atr4 != null) {
            parent.atr4 = '';
            parent.atr4 = atr4;
        }
        else {
            parent.atr4 = atr4;
        }
    
        var Str = parent.$(""#inputSpecifyTrees"").val();
        if (Str != null && Str[Str.length-1] != 'A' && Str[Str.length - 1] != 'D') {
            alert(""Please select specified job"");
        } else {
            if (parent.document.getElementById(""ddlRadio"") != null) {
                $(""#ddlRadio"", parent.document).Radiovalue(parent.$(""#ddlRadio"").val());
            }
      ");

WriteLiteral(@"      if (seletedJobs != undefined && seletedJobs == ""All"") {
                $(""#selectAllJobs"", parent.document).click();
                parent.AllJobs = true;
            }
            else {
                parent.AllJobs = false;
            }
            if (seletedJobs != undefined && seletedJobs.length >= 1) {
                var url = '/MyPendingJobs/BulkAddCustomFields/Update';
                $.ajax({
                    data: { selectedArchiveIDs: seletedJobs, Atr1: atr1, Atr2: atr2, Atr3: atr3, Atr4: atr4 },
                    url: url,
                }).success(function (result) {
                    location.href = '/MyPendingJobs';
                }, 'json');
            }
        }
    }

    $(function () {
        $.getScript(""/scripts/pa7webgrid/pendingjob/bulkaddcustomfields.js"");
    });
</script>
<script type=""text/javascript"">
    $(function () {
        $('#selectAllJobs', $.colorbox.getIFrame().contentWindow.document).val(""A"");
     ");

WriteLiteral("   $(\'#SetPageNumber\', $.colorbox.getIFrame().contentWindow.document).val(0);\r\n    });\r\n</script>");

        }
    }
}
#pragma warning restore 1591
