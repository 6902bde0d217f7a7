#pragma warning disable 1591

namespace ASP {
    #line 1 "..\..\Views\Groups\Manage.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\Views\Groups\Manage.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\Groups\Manage.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Views\Groups\Manage.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\Groups\Manage.cshtml"

#line default
#line hidden

    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Models.ActionResultModel;
    using BrareTra.RALNOTEC.Web.Helpers;
    using BrareTra.RALNOTEC.Web.Helpers.HtmlHelpers;
    using BrareTra.RALNOTEC.Web.Resources;
    using BrareTra.RALNOTEC.Web.ViewModels;
    using BrareTra.RALNOTEC.Web.ViewModels.AdUser;
    using BrareTra.RALNOTEC.Web.ViewModels.Common;
    using BrareTra.RALNOTEC.Web.ViewModels.Employee;
    using BrareTra.RALNOTEC.Web.ViewModels.Group;
    using BrareTra.RALNOTEC.Web.ViewModels.Jobs;
    using BrareTra.RALNOTEC.Web.ViewModels.Policy;
    using BrareTra.RALNOTEC.Web.ViewModels.Printer;
    using BrareTra.RALNOTEC.Web.ViewModels.Report;
    using BrareTra.RALNOTEC.Web.ViewModels.Setup;
    using BrareTra.RALNOTEC.Web.ViewModels.Terminal;
    using BrareTra.RALNOTEC.Web.ViewModels.Tools;
    using BrareTra.RALNOTEC.Web.ViewModels.User;
    using BrareTra.Web.Extensions;
    using BrareTra.Web.Extensions.HelperExtensions;
    using BrareTra.Web.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Groups/Manage.cshtml")]
    public class _Views_Groups_Manage_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.Group.EditViewModel>
    {
        public _Views_Groups_Manage_cshtml()
        {
        }

        public override void Execute()
        {
        }

        private System.Web.WebPages.HelperResult __RazorOutput13(object item) {
            return new System.Web.WebPages.HelperResult(__RunStatements);
        }
        
        void __RunStatements(System.IO.TextWriter __razor_template_writer) {
WriteLiteralTo(__razor_template_writer, "        <script type=\"text/javascript\">\r\n\r\n            $(document).ready(function () {\r" +
"\n                $(\"#Grp_Name_Value\").on(\"change paste keyup\", function () {\r\n   " +
"                 toggleUpdateButton();\r\n                });\r\n\r\n                " +
"$(\"#Grp_Description_Value\").on(\"change paste keyup\", function () {\r\n         " +
"           toggleUpdateButton();\r\n                });\r\n            });\r\n\r\n         " +
"   function toggleUpdateButton() {\r\n                var valueChanged = isValueCha" +
"nged();\r\n                if (valueChanged == true) {\r\n                    $" +
"(\"#btnUpdateGroup\").removeAttr(\'disabled\');\r\n                }\r\n                " +
"else {\r\n                    $(\"#btnUpdateGroup\").attr(\'disabled\', \'true\');\r\n   " +
"             }\r\n            }\r\n\r\n            function isValueChanged() {\r\n  " +
"              var hasChanged = false;\r\n                var previousName = $" +
"(\'#Grp_Name_Value_Previous\').val();\r\n                var currentName = $(\'#Gr" +
"p_Name_Value\').val();\r\n                var previousDescription = $(\'#Grp_Descr" +
"iption_Value_Previous\').val();\r\n                var currentDescription = $(\'" +
"#Grp_Description_Value\').val();\r\n\r\n\r\n                if (previousName.valueOf(" +
") != currentName.valueOf()) {\r\n                    hasChanged = true;\r\n       " +
"         }\r\n                else if (previousDescription.valueOf() != currentD" +
"escription.valueOf()) {\r\n                    hasChanged = true;\r\n              " +
"  }\r\n                else {\r\n                    hasChanged = false;\r\n       " +
"         }\r\n                return hasChanged;\r\n            }\r\n        </script>\r" +
"\n");

}
    }
}
#pragma warning restore 1591
