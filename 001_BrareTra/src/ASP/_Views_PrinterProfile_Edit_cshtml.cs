#pragma warning disable 1591

#line 1 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System;

#line default
#line hidden
#line 2 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden
#line 3 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden
#line 4 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden
#line 5 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web;

#line default
#line hidden
#line 6 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Helpers;

#line default
#line hidden
#line 7 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Mvc;

#line default
#line hidden
#line 8 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Mvc.Ajax;

#line default
#line hidden
#line 9 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Mvc.Html;

#line default
#line hidden
#line 10 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Optimization;

#line default
#line hidden
#line 11 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.Routing;

#line default
#line hidden
#line 1 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using BrareTra.RALNOTEC.Models;

#line default
#line hidden
#line 2 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using BrareTra.RALNOTEC.Web.Extensions;

#line default
#line hidden
#line 3 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile;

#line default
#line hidden

#line 4 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using Newtonsoft.Json; using Telerik.Reporting.Processing; 

#line default
#line hidden

#line 4 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using Telerik.Reporting.Processing; 

#line default
#line hidden

#line 4 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using Telerik.Reporting.Processing; 

#line default
#line hidden
#line 5 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 5 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 5 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden
#line 6 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System;

#line default
#line hidden

#line 7 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 8 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 9 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 10 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 11 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.IO;

#line default
#line hidden

#line 12 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 13 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 14 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web;

#line default
#line hidden

#line 15 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.SessionState;

#line default
#line hidden

#line 16 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.UI;

#line default
#line hidden

#line 17 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.UI.HtmlControls;

#line default
#line hidden

#line 18 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.UI.WebControls;

#line default
#line hidden

#line 19 "..\..\..\Views\PrinterProfile\Edit.cshtml"
using System.Web.UI.WebControls.WebParts;

#line default
#line hidden

#line 20 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

#line 21 "..\..\..\Views\PrinterProfile\Edit.cshtml"

#line default
#line hidden

using RazorGenerator.Mvc;

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PrinterProfile/Edit.cshtml")]
    public class _Views_PrinterProfile_Edit_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile.EditViewModel>
    {
        static _Views_PrinterProfile_Edit_cshtml()
        {
        }
        public _Views_PrinterProfile_Edit_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\..\Views\PrinterProfile\Edit.cshtml"
   
    var profTranslations = Json.Encode(Model.Translations);

            
            #line default
            #line hidden
WriteLiteral("\r\n");



WriteLiteral("\r\n");



WriteLiteral("\r\n");





WriteLiteral("<input");

WriteLiteral(" id=\"hdnProfTranslations\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"");

            
            #line 6 "..\..\..\Views\PrinterProfile\Edit.cshtml"
      Write(profTranslations);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />\r\n\r\n");

DefineSection("Menu", () => {
WriteLiteral("\r\n");


            
            #line 9 "..\..\..\Views\PrinterProfile\Edit.cshtml"
   Html.RenderPartial(MVC.PrinterProfile.Views.Partial.ProfileMenu, Model.Menu);

            
            #line default
            #line hidden
WriteLiteral("\r\n");
});


WriteLiteral("\r\n");



WriteLiteral("\r\n");





WriteLiteral("<div");

WriteLiteral(" id=\"dlgDeviceFieldTips\"");

WriteLiteral(" class=\"pa-hint\"");

WriteAttribute("title", Tuple.Create(" title=\"", 169), Tuple.Create("\"", 207)
            
            #line 15 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 177), Tuple.Create<System.Object, System.Int32>(Model.Menu.resHints
            
            #line default
            #line hidden
, 177), false)
);

WriteLiteral(">\r\n    <textarea");

WriteLiteral(" id=\"txtDeviceFieldTips\"");

WriteLiteral(" rows=\"40\"");

WriteLiteral(" cols=\"100\"");

WriteLiteral(" placeholder=\"& - means that it is a Multi-select field\r\n*  - Required field\r\n! " +
" - means that the field cannot be edited or deleted\">");

WriteLiteral("</textarea>\r\n</div>\r\n\r\n");





WriteLiteral("<div");

WriteLiteral(" id=\"toolTipThresholds\"");

WriteLiteral(" class=\"pa-hint\"");

WriteAttribute("title", Tuple.Create(" title=\"", 414), Tuple.Create("\"", 452)
            
            #line 21 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 422), Tuple.Create<System.Object, System.Int32>(Model.Menu.resHints
            
            #line default
            #line hidden
, 422), false)
);

WriteLiteral(">\r\n    <textarea");

WriteLiteral(" id=\"txtToolTipThresholds\"");

WriteLiteral(" rows=\"40\"");

WriteLiteral(" cols=\"100\"");

WriteLiteral(" placeholder=\"Begin/End Date Field:\r\nEnter the Field Code used in the SQL Script" +
" for the Begin Date if one is used.\r\nIf this field is entered then also enter " +
"an End Date Field.\r\nTo use a script that has no dates set to NULL and entered a" +
"s either \'\'1/1/1900\'\'\r\n\r\n%SKIPQUERY Field:\r\nEnter a Field Code followed by comma a" +
"nd the word true or false. Example: CE1122q, true\r\n\r\nDevice Report Section Nam" +
"e Field:\r\nSection name to use in Print Job Report\r\n\r\n\r\n\">");

WriteLiteral("</textarea>\r\n</div>\r\n\r\n");





WriteLiteral("<section");

WriteLiteral(" id=\"scrSec\"");

WriteLiteral(" class=\"pa-main-pane pa-wide\"");

WriteLiteral(">\r\n");


WriteLiteral("    ");

            
            #line 33 "..\..\..\Views\PrinterProfile\Edit.cshtml"
Write(Html.EditorForModel());

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    ");

WriteLiteral("<footer");

WriteLiteral(" class=\"pa-peinp-action\"");

WriteLiteral(">\r\n");

            
            #line 35 "..\..\..\Views\PrinterProfile\Edit.cshtml"
   
        if (SessionManagement.LicenseManager.IsAuthorized(PALicenseFeatures.TRACKING))
        {



            
            #line default
            #line hidden
WriteLiteral("            <button");

WriteLiteral(" id=\"cmdApplyTrackOptions\"");

WriteLiteral(" class=\"pa-peinp-action\"");

WriteLiteral(">");

            
            #line 40 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                   Write(Model.Menu.resApply);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n            <button");

WriteLiteral(" id=\"cmdDesignTrackRptView\"");

WriteLiteral(" class=\"pa-peinp-action\"");

WriteLiteral(" title=\"The layout defined here is same as used in the Reports that you schedule." +
" You can preview the layout here before saving for usage on scheduled reports\"");

WriteLiteral(" onclick=\"PA._ProfPage.DeviceTracking.CfgTrackRptView();\"");

WriteLiteral(">Preview Device Tracking Report</button>\r\n            <span");

WriteLiteral(" style=\"margin-right: 50px;\"");

WriteLiteral("></span>\r\n");

            
            #line 42 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <button");

WriteAttribute("id", Tuple.Create(" id=\"", 1415), Tuple.Create("\"", 1423)
            
            #line 43 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 1419), Tuple.Create<System.Object, System.Int32>(Model.Menu.cmdOKId
            
            #line default
            #line hidden
, 1419), false)
);

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1432), Tuple.Create("\"", 1475)
            
            #line 43 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 1442), Tuple.Create<System.Object, System.Int32>(Model.Menu.cmdOKOnClick
            
            #line default
            #line hidden
, 1442), false)
, Tuple.Create(Tuple.Create("", 1472), Tuple.Create("; return false;", 1472), true)
);

WriteLiteral(" class=\"pa-peinp-action\"");

WriteLiteral(">");

            
            #line 43 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                       Write(Model.Menu.resCmdOKText);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n");

WriteLiteral("        <button");

WriteAttribute("id", Tuple.Create(" id=\"", 1545), Tuple.Create("\"", 1556)
            
            #line 44 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 1549), Tuple.Create<System.Object, System.Int32>(Model.Menu.cmdSaveId
            
            #line default
            #line hidden
, 1549), false)
);

WriteAttribute("onclick", Tuple.Create(" onclick=\"", 1565), Tuple.Create("\"", 1612)
            
            #line 44 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 1575), Tuple.Create<System.Object, System.Int32>(Model.Menu.cmdSaveOnClick
            
            #line default
            #line hidden
, 1575), false)
, Tuple.Create(Tuple.Create("", 1609), Tuple.Create("; return false;", 1609), true)
);

WriteLiteral(" class=\"pa-peinp-action\"");

WriteLiteral(">");

            
            #line 44 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                          Write(Model.Menu.resCmdSaveText);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n    </footer>\r\n</section>\r\n\r\n");




WriteLiteral("<div");

WriteLiteral(" id=\"dlgWebAddrValidator\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <form");

WriteLiteral(" id=\"frmWebAddrValidator\"");

WriteLiteral(" class=\"pa-sub-dlg\"");

WriteLiteral(">\r\n        <section>\r\n            ");

            
            #line 54 "..\..\..\Views\PrinterProfile\Edit.cshtml"
       Write(Html.LabelFor(m => m.Template.IPValidationTemplateWebPage));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

WriteLiteral("<p>");

WriteLiteral(" ");

            
            #line 55 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                 Write(Html.TextAreaFor(m => m.Template.IPValidationTemplateWebPage, 7, 0, null));

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral("</p>\r\n        </section>\r\n    </form>\r\n</div>\r\n\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"dlgViewWebAddrValidator\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"dvViewWebAddrValidator\"");

WriteLiteral(" name=\"tmFrame\"");

WriteLiteral(">\r\n        </div>\r\n    </div>\r\n\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"dlgViewRptLayout\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"dvViewRptLayout\"");

WriteLiteral(" name=\"rptLayoutFrame\"");

WriteLiteral(">");

WriteLiteral("</div>\r\n</div>\r\n\r\n");




WriteLiteral("<div");

WriteLiteral(" id=\"dlgConfigRptLayout\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <form");

WriteLiteral(" id=\"frmConfigRptLayout\"");

WriteLiteral(" class=\"pa-sub-dlg\"");

WriteLiteral(">\r\n        <section");

WriteLiteral(" style=\"width: 980px;\"");

WriteLiteral(">\r\n            ");

            
            #line 79 "..\..\..\Views\PrinterProfile\Edit.cshtml"
       Write(Html.LabelFor(m => m.Template.ReportLayout));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

WriteLiteral("<p>");

WriteLiteral(" ");

            
            #line 80 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                 Write(Html.TextAreaFor(m => m.Template.ReportLayout, 47, 300, null));

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral("</p>\r\n        </section>\r\n    </form>\r\n</div>\r\n\r\n");




WriteLiteral("<div");

WriteLiteral(" id=\"dlgConfigTrackRptLayout\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <form");

WriteLiteral(" id=\"frmConfigTrackRptLayout\"");

WriteLiteral(" class=\"pa-sub-dlg\"");

WriteLiteral(">\r\n        <section");

WriteLiteral(" style=\"width: 980px;\"");

WriteLiteral(">\r\n            ");

            
            #line 87 "..\..\..\Views\PrinterProfile\Edit.cshtml"
       Write(Html.LabelFor(m => m.Template.ReportLayoutTracking));

            
            #line default
            #line hidden
WriteLiteral("\r\n            ");

WriteLiteral("<p>");

WriteLiteral(" ");

            
            #line 88 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                 Write(Html.TextAreaFor(m => m.Template.ReportLayoutTracking, 47, 300, null));

            
            #line default
            #line hidden
WriteLiteral(" ");

WriteLiteral("</p>\r\n        </section>\r\n    </form>\r\n</div>\r\n");




WriteLiteral("<div");

WriteLiteral(" id=\"dlgTrackDesignRptView\"");

WriteLiteral(" title=\"\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"dvTrackDesignRptView\"");

WriteLiteral(" name=\"tmrptviewerframe\"");

WriteLiteral(">\r\n        <iframe");

WriteLiteral(" src=\"about:blank\"");

WriteLiteral(" width=\"100%\"");

WriteLiteral(" frameborder=\"0\"");

WriteLiteral(" style=\"min-height: 25rem;\"");

WriteLiteral(" name=\"UniFrame\"");

WriteLiteral(" />\r\n    </div>\r\n</div>\r\n");



            
            #line 97 "..\..\..\Views\PrinterProfile\Edit.cshtml"
  
    object grpProfSource = ViewBag.GrpProfSource;
    var innerViewData = new ViewDataDictionary();
    innerViewData["ProfileType"] = "grp";
    innerViewData["enableDragDrop"] = bool.Parse((innerViewData["EnableClone"] = "True").ToString());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\r\n");



WriteLiteral("\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"dlgGrpPrinterProf\"");

WriteLiteral(" class=\"pa-tmpl-obj\"");

WriteLiteral(">\r\n    <section");

WriteLiteral(" class=\"pa-selmenu\"");

WriteLiteral(">\r\n        <h3>");

            
            #line 107 "..\..\..\Views\PrinterProfile\Edit.cshtml"
       Write(Model.Menu.resProfiles);

            
            #line default
            #line hidden
WriteLiteral("</h3>\r\n        <p>\r\n            <a");

WriteLiteral(" class=\"pa-cmd-ghost pa-selmenu-item\"");

WriteAttribute("data-mgmode", Tuple.Create(" data-mgmode=\"", 4172), Tuple.Create("\"", 4190)
            
            #line 109 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 4185), Tuple.Create<System.Object, System.Int32>(ProfileEditMode.CANCEL
            
            #line default
            #line hidden
, 4185), false)
);

WriteLiteral(">");

            
            #line 109 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                       Write(Model.Menu.resCancel);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n            <a");

WriteLiteral(" class=\"pa-cmd-warn pa-selmenu-item pa-selitem-submsg\"");

WriteAttribute("data-mgmode", Tuple.Create(" data-mgmode=\"", 4269), Tuple.Create("\"", 4287)
            
            #line 110 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 4282), Tuple.Create<System.Object, System.Int32>(ProfileEditMode.DELETE
            
            #line default
            #line hidden
, 4282), false)
);

WriteAttribute("data-sysmsg", Tuple.Create(" data-sysmsg=\"", 4288), Tuple.Create("\"", 4322)
            
            #line 110 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 4300), Tuple.Create<System.Object, System.Int32>(Model.Menu.resSqlPromptDel
            
            #line default
            #line hidden
, 4300), false)
);

WriteLiteral(">");

            
            #line 110 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                                Write(Model.Menu.resCmdDelText);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n            <a");

WriteLiteral(" class=\"pa-cmd-confirm pa-selmenu-item\"");

WriteAttribute("data-mgmode", Tuple.Create(" data-mgmode=\"", 4407), Tuple.Create("\"", 4427)
            
            #line 111 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 4420), Tuple.Create<System.Object, System.Int32>(ProfileEditMode.CREATE
            
            #line default
            #line hidden
, 4420), false)
);

WriteLiteral(">");

            
            #line 111 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                        Write(Model.Menu.resNewDevProfDlg);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </p>\r\n        <form");

WriteLiteral(" class=\"pa-selmenu-profs\"");

WriteLiteral(">\r\n");

            
            #line 113 "..\..\..\Views\PrinterProfile\Edit.cshtml"
              
                innerViewData["listTitle"] = Model.Menu.resGroupProf;
                Html.RenderPartial(MVC.PrinterProfile.Views.Partial.Profiles, grpProfSource, innerViewData);
            

            
            #line default
            #line hidden
WriteLiteral("        </form>\r\n    </section>\r\n");

            
            #line 117 "..\..\..\Views\PrinterProfile\Edit.cshtml"
    Html.RenderPartial(MVC.PrinterProfile.Views.Partial.AddedProfiles, Model.GrpProfile);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"clonePrintPopup\"");

WriteLiteral(" name=\"clonePrintPopup\"");

WriteLiteral(" class=\"pa-selitem-clone\"");

WriteLiteral(">\r\n    <ul>\r\n");

            
            #line 121 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        
            string[] modes = { "clonewo", "mixclonewo" };
            InputAttr trk = InputAttr.Mixed;

            if (SessionManagement.LicenseManager.IsAuthorized(PALicenseFeatures.NONTRACKING))
            {
                
            
            #line default
            #line hidden
            
            #line 125 "..\..\..\Views\PrinterProfile\Edit.cshtml"
             foreach (string mode in modes)
            {
                var profs = new { Caption = Model.Menu.selwtocitems[mode] };

            
            #line default
            #line hidden
WriteLiteral("                <li>\r\n                    ");

WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"pa-text-trunc\"");

WriteLiteral(">");

            
            #line 128 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                      Write(profs.Caption);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</a>\r\n                    ");

            
            #line 129 "..\..\..\Views\PrinterProfile\Edit.cshtml"
               Html.RenderPartial(
                        MVC.PrinterProfile.Views.Partial.Profile,
                        Model.NtwkProfs.DefaultProf,
                        new ViewDataDictionary
                        {
                            { "ProfileType", "prn" },
                            { "enableDragDrop", false },
                            { "enableTracking", trk != InputAttr.Disabled },
                        });
                

            
            #line default
            #line hidden
WriteLiteral("                    <ul>\r\n");

            
            #line 141 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                        
                        bool odd = false;

                        foreach (Network network in Model.NtwkProfs.NetworkList)
                        {
                            string liClass = (odd = !odd) ? "odd" : String.Empty;
                        

            
            #line default
            #line hidden
WriteLiteral("                        <li");

WriteAttribute("class", Tuple.Create(" class=\"", 6576), Tuple.Create("\"", 6600)
, Tuple.Create(Tuple.Create("", 6584), Tuple.Create("pa-grp-ctnt", 6584), true)
            
            #line 166 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create(" ", 6595), Tuple.Create<System.Object, System.Int32>(liClass
            
            #line default
            #line hidden
, 6596), false)
);

WriteLiteral(">\r\n                            ");

WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"net-cmd-view\"");

WriteAttribute("data-tooltip-ref", Tuple.Create(" data-tooltip-ref=\"", 6659), Tuple.Create("\"", 6743)
            
            #line 168 "..\..\..\Views\PrinterProfile\Edit.cshtml"
           , Tuple.Create(Tuple.Create("", 6679), Tuple.Create<System.Object, System.Int32>(String.Format("{0}|{1}", network.Name, network.Note)
            
            #line default
            #line hidden
, 6679), false)
);

WriteLiteral(">");

            
            #line 168 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                        Write(network.Name);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            ");

WriteLiteral("<ul");

WriteAttribute("id", Tuple.Create(" id=\"", 6869), Tuple.Create("\"", 6895)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
     , Tuple.Create(Tuple.Create("", 6874), Tuple.Create<System.Object, System.Int32>(network.Network_Id
            
            #line default
            #line hidden
, 6874), false)
, Tuple.Create(Tuple.Create("", 6884), Tuple.Create("_device", 6884), true)
);

WriteAttribute("data-nwid", Tuple.Create(" data-nwid=\"", 6896), Tuple.Create("\"", 6923)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                ,  Tuple.Create(Tuple.Create("", 6907), Tuple.Create<System.Object, System.Int32>(network.Network_Id
            
            #line default
            #line hidden
, 6907), false)
);

WriteAttribute("data-row-lt", Tuple.Create(" data-row-lt=\"", 6924), Tuple.Create("\"", 7004)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                    , Tuple.Create(Tuple.Create("", 6937), Tuple.Create<System.Object, System.Int32>(ResourceTranslator.LTR(Model.Menu.resLT)
            
            #line default
            #line hidden
, 6937), false)
);

WriteAttribute("data-row-rt", Tuple.Create(" data-row-rt=\"", 7005), Tuple.Create("\"", 7086)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                            , Tuple.Create(Tuple.Create("", 7018), Tuple.Create<System.Object, System.Int32>(ResourceTranslator.LTR(Model.Menu.resRT)
            
            #line default
            #line hidden
, 7018), false)
);

WriteAttribute("data-row-col", Tuple.Create(" data-row-col=\"", 7087), Tuple.Create("\"", 7160)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                              , Tuple.Create(Tuple.Create("", 7102), Tuple.Create<System.Object, System.Int32>(ResourceTranslator.LTR(Model.Menu.resColor)
            
            #line default
            #line hidden
, 7102), false)
);

WriteAttribute("data-row-clbl", Tuple.Create(" data-row-clbl=\"", 7161), Tuple.Create("\"", 7246)
            
            #line 169 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                                                                                                   , Tuple.Create(Tuple.Create("", 7177), Tuple.Create<System.Object, System.Int32>(ResourceTranslator.LTR(Model.Menu.resColorLbl)
            
            #line default
            #line hidden
, 7177), false)
);

WriteLiteral("></ul>\r\n                        </li>\r\n");

            
            #line 171 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                        }
                        

            
            #line default
            #line hidden
WriteLiteral("                    </ul>\r\n                </li>\r\n");

            
            #line 175 "..\..\..\Views\PrinterProfile\Edit.cshtml"
            }
            

            
            #line default
            #line hidden
WriteLiteral("                <li>\r\n                    ");

WriteLiteral("<div");

WriteLiteral(" id=\"clclText\"");

WriteLiteral(" data-clwtxt=\"clonewo\"");

WriteAttribute("data-mixclwtxt", Tuple.Create(" data-mixclwtxt=\"", 7523), Tuple.Create("\"", 7597)
            
            #line 177 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 7540), Tuple.Create<System.Object, System.Int32>(Model.Menu.selmixed.lbEntry
            
            #line default
            #line hidden
, 7540), false)
);

WriteLiteral(">");

WriteLiteral("</div>\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" id=\"hdnCloningTransfer\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"html\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideAlerts\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 7890), Tuple.Create("\"", 7942)
            
            #line 180 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 7902), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForDevice
            
            #line default
            #line hidden
, 7902), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 7954), Tuple.Create("\"", 8004)
            
            #line 180 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                           , Tuple.Create(Tuple.Create("", 7968), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForDevice
            
            #line default
            #line hidden
, 7968), false)
);

WriteLiteral("</span>\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyParentAlerts\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 8145), Tuple.Create("\"", 8198)
            
            #line 181 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 8157), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForParent
            
            #line default
            #line hidden
, 8157), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 8210), Tuple.Create("\"", 8261)
            
            #line 181 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                             , Tuple.Create(Tuple.Create("", 8224), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForParent
            
            #line default
            #line hidden
, 8224), false)
);

WriteLiteral("</span>\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyTracking\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n                    ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 8398), Tuple.Create("\"", 8449)
            
            #line 182 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 8410), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableTracking
            
            #line default
            #line hidden
, 8410), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 8461), Tuple.Create("\"", 8512)
            
            #line 182 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                             , Tuple.Create(Tuple.Create("", 8475), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableTracking
            
            #line default
            #line hidden
, 8475), false)
);

WriteLiteral("</span>\r\n                </li>\r\n");

            
            #line 184 "..\..\..\Views\PrinterProfile\Edit.cshtml"
            }

            

            
            #line default
            #line hidden
WriteLiteral("    </ul>\r\n</div>\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"defPrinterProfilePopup\"");

WriteLiteral(" name=\"defPrinterProfilePopup\"");

WriteLiteral(" class=\"pa-selitem-def\"");

WriteLiteral(">\r\n    <ul>\r\n        <li");

WriteLiteral(" class=\"pa-grp-ctnt\"");

WriteLiteral(">\r\n            ");

WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"net-cmd-view\"");

WriteLiteral("></a>\r\n            ");

WriteLiteral("<ul>\r\n");

            
            #line 192 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                
                Html.RenderPartial(
                    MVC.PrinterProfile.Views.Partial.Profile,
                    Model.NtwkProfs.DefaultProf,
                    new ViewDataDictionary
                    {
                        { "ProfileType", "prn" },
                        { "enableDragDrop", false },
                        { "enableTracking", false },
                    });
            

            
            #line default
            #line hidden
WriteLiteral("            </ul>\r\n");

WriteLiteral("            ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideAlerts\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 8994), Tuple.Create("\"", 9046)
            
            #line 201 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 9006), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForDevice
            
            #line default
            #line hidden
, 9006), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 9058), Tuple.Create("\"", 9108)
            
            #line 201 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                           , Tuple.Create(Tuple.Create("", 9072), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForDevice
            
            #line default
            #line hidden
, 9072), false)
);

WriteLiteral("</span>\r\n            ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyParentAlerts\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 9249), Tuple.Create("\"", 9302)
            
            #line 202 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 9261), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForParent
            
            #line default
            #line hidden
, 9261), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 9314), Tuple.Create("\"", 9365)
            
            #line 202 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                                                             , Tuple.Create(Tuple.Create("", 9328), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableAlertsForParent
            
            #line default
            #line hidden
, 9328), false)
);

WriteLiteral("</span>\r\n            ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyTracking\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n            ");

WriteLiteral("<span");

WriteLiteral(" data-rms-override=\"true\"");

WriteAttribute("data-label", Tuple.Create(" data-label=\"", 9502), Tuple.Create("\"", 9553)
            
            #line 203 "..\..\..\Views\PrinterProfile\Edit.cshtml"
, Tuple.Create(Tuple.Create("", 9514), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableTracking
            
            #line default
            #line hidden
, 9514), false)
);

WriteLiteral(">");

WriteAttribute("data-metric", Tuple.Create(" data-metric=\"", 9565), Tuple.Create("\"", 9616)
            
            #line 203 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                             , Tuple.Create(Tuple.Create("", 9579), Tuple.Create<System.Object, System.Int32>(Model.Menu.lclEnableTracking
            
            #line default
            #line hidden
, 9579), false)
);

WriteLiteral("</span>\r\n        </li>\r\n    </ul>\r\n</div>\r\n\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"selProfTrackOptionsAssoc\"");

WriteLiteral(" class=\"pa-selitem-trackopts\"");

WriteLiteral(">\r\n    <ul>\r\n");

            
            #line 208 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        
        foreach (SelectListItem item in Model.Menu.selprofassocwto)
        {

            
            #line default
            #line hidden
WriteLiteral("            <li>\r\n                ");

WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"pa-text-trunc\"");

WriteLiteral(">");

            
            #line 211 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                          Write(item.Value);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</a>\r\n                ");

WriteLiteral("<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"");

            
            #line 212 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />\r\n            </li>\r\n");

            
            #line 214 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        }
        

            
            #line default
            #line hidden
WriteLiteral("    </ul>\r\n</div>\r\n\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"selProfAssocThreshholds\"");

WriteLiteral(" class=\"pa-selitem-thresholds\"");

WriteLiteral(">\r\n    <ul>\r\n");

            
            #line 219 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        
        foreach (SelectListItem item in Model.Menu.selprofassocthresholds)
        {

            
            #line default
            #line hidden
WriteLiteral("            <li>\r\n                ");

WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

WriteLiteral("<span");

WriteLiteral(" class=\"pa-text-trunc\"");

WriteLiteral(">");

            
            #line 222 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                                           Write(item.Value);

            
            #line default
            #line hidden
WriteLiteral("</span>");

WriteLiteral("</a>\r\n                ");

WriteLiteral("<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"");

            
            #line 223 "..\..\..\Views\PrinterProfile\Edit.cshtml"
                                 Write(item.Text);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />\r\n            </li>\r\n");

            
            #line 225 "..\..\..\Views\PrinterProfile\Edit.cshtml"
        }
        

            
            #line default
            #line hidden
WriteLiteral("    </ul>\r\n</div>\r\n");



WriteLiteral("<div");

WriteLiteral(" id=\"devFieldSortPopup\"");

WriteLiteral(" class=\"pa-selitem-fieldsort\"");

WriteLiteral(">\r\n    ");

WriteLiteral("<input");

WriteLiteral(" id=\"hdnCloningFields\"");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" value=\"html\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("<div>");

WriteLiteral("&nbsp;");

WriteLiteral("</div>\r\n    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideNewFields\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" checked=\"checked\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideRemoved\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideChanged\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("<input");

WriteLiteral(" id=\"chkDeviceOnlyHideDescDiff\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n    ");

WriteLiteral("<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(" />\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
