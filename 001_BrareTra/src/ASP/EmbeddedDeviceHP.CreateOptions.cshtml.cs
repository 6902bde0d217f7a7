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
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Helpers;
    using WebGrease;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmbeddedDeviceHP/CreateOptions.cshtml")]
    public class _Views_EmbeddedDeviceHP_CreateOptions_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDeviceHP.CreateViewModel>
    {


        public _Views_EmbeddedDeviceHP_CreateOptions_cshtml()
        {
        }

        public override void Execute()
        {

            #line 1 "..\..\Views\EmbeddedDeviceHP\CreateOptions.cshtml"
  
    Layout = dtechFrontEnd.EmbedPages ? "~/Views/Shared/_BlankPage.cshtml" : "~/Views/Shared/_Layout.cshtml";
    Html.SetTab(string.Empty);

            
            #line default
            #line hidden
WriteLiteral(@"
    <style>
        .checkbox-inline {
            margin-bottom: 10px;
        }

            .checkbox-inline label {
                padding-left: 5px;
                cursor: pointer;
                line-height: 1.8;
            }
    </style>
    <!-- Main content -->
    <section class=""content"">

        <div class=""row"">
            <div class=""col-md-4"">
                <div class=""box"">
                    <div class=""box-header with-border"">
                        <h3 class=""box-title"">HP Embedded Widgets</h3>
                    </div>
                    <div class=""box-body"">
                        <a class=""btn btn-block btn-default"" href=""");


            
            #line 32 "..\..\Views\EmbeddedDeviceHP\CreateOptions.cshtml"
                                                        Write(Url.ActionGuessController("RegisterWidget", new { id = Model.Type, IsGenerating = true }));

            
            #line default
            #line hidden
WriteLiteral("\" style=\"text-align: right\">Generate HP Embedded Widgets for Pharmacies/Offices<i c" +
"lass=\"fa fa-chevron-right pull-left\"></i></a>\r\n" +
"                        <br />\r\n                        <" +
"a class=\"btn btn-block btn-default\" href=\"");


            
            #line 35 "..\..\Views\EmbeddedDeviceHP\CreateOptions.cshtml"
                                                        Write(Url.ActionGuessController("RedeployWidget", new { id = Model.Type }));

            
            #line default
            #line hidden
WriteLiteral("\" style=\"text-align: right\">Update HP Device Embedded Widgets<i class=\"fa fa-chevro" +
"n-right pull-left\"></i></a>\r\n");


WriteLiteral("                    </div>\r\n                </div>\r\n            </div>\r\n       " +
" </div>\r\n\r\n        ");


            
            #line 62 "..\..\Views\EmbeddedDeviceHP\CreateOptions.cshtml"
   Write(Html.PartialView("~/Views/EmbeddedDeviceHP/_BackToHardwareSetup.cshtml"));

            
            #line default
            #line hidden
WriteLiteral(@"
    </section>

<article></article>


        <div class=""modal fade sub_modal"" id=""contentBox"" role=""dialog"" aria-labelledby=""contentBoxLabel"" aria-hidden=""true"">
            <div class=""modal-dialog modal-sm"">
                <div class=""modal-content bg-gray-active"">
                    <div class=""modal-header"">
                        <h4 class=""modal-title"">Select a Sub-Option</h4>
                    </div>
                    <div class=""modal-body"">

                        <div class=""row"">
                            <div class=""col-md-12"">
                                <div class=""btn-group-vertical w-100"" role=""group"" aria-label="""">
                                    <a href=""#"" class=""button optionChoice btn bg-navy btn-block"" data-ng-href=""{{letterArticleContent}}"" data-ng-if=""isArticle('letter')""><i class=""glyp" +
"hicon glyphicon-envelope\"></i> Letter</a>\r\n                                 " +
"   <a href=\"#\" class=\"button optionChoice btn bg-teal-active color-palette btn-block\" data-ng-href=\"{{quizletArticleContent}}\" data-ng-if=\"isArticle('quizlet')\"><i" +
" class=\"glyphicon glyphicon-tasks\"></i> Quiz</a>\r\n                               " +
"\r\n                                </di" +
"v>\r\n                            </div>\r\n                        </div>\r\n\r\n \r\n " +
"                   </div>\r\n                    <div class=\"modal-footer\">\r\n      " +
"                  <button type=\"button\" class=\"btn btn-danger\" data-dismiss=\"modal" +
"\">Close</button>\r\n                    </div>\r\n                </div>\r\n           " +
" </div>\r\n        </div>\r\n");


            DefineSection("foot", () => {
WriteLiteral("\r\n    <script src=\"https://oss.maxcdn.com/libs/html5shiv/3.7.0/html5shiv.js\"></script" +
">\r\n    <script src=\"https://www.jqueryscript.net/demo/One-Page-Menu-Navigation-F" +
"ramework-OnePageNav/src/jquery.nav.js\"></script>\r\n    <script type=\"text/javasc" +
"ript\">\r\n        $(function () {\r\n            $(\'.nav > li.current a\').click(fun" +
"ction () {\r\n                $(\'.nav > li.current\').removeClass(\'current\');\r\n   " +
"             $(this).parent().addClass(\'current\');\r\n            });\r\n            " +
"$(\'.scrolling-links > li.current a\').click(function () {\r\n                $(\'." +
"scrolling-links > li.current\').removeClass(\'current\');\r\n                $(this" +
").parent().addClass(\'current\');\r\n            });\r\n        });\r\n\r\n        inclu" +
"de(\"~/js/app/hardware_setup_helper.js\");\r\n        include(\"~/js/app/dest_conf" +
"ig_helper.js\");\r\n        include(\"~/js/app/doc_fang_conference.js\");\r\n        " +
"include(\"~/js/app/sf_dtrApi.js\");\r\n        include(\"~/js/app/login_helper.js\");\r\n" +
"    </script>\r\n");
}
            );
        }
    }
}
#pragma warning restore 1591
