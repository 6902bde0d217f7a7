namespace ASP
{
    #line hidden

    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Linq;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using RazorGenerator.Mvc;
    using System.Web.Mvc;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web.Helpers;
    using BrareTra.RALNOTEC.Web.ResourceStrings;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    using BrareTra.Web.Infrastructure;
    using Resources;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>

    #line 5 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
    [GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/Shared/_jobCustomFieldsList.cshtml")]
    public partial class _Views_Shared__jobCustomFieldsList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.ChangeCustomFieldViewModel>>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public _Views_Shared__jobCustomFieldsList_cshtml()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        WriteLiteral(" \n");

WriteLiteral("\n");

WriteLiteral("\n");

#line 11 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
   Write(ScriptBlock(() => {
        Script.Require("ng");
        Script.Require("BrareTra.PA7.CustomFieldListingController");
    }));


#line default
#line hidden
WriteLiteral(" \n\n");

WriteLiteral("<div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral(">\n\n");

#line 16 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
    
#line default
#line hidden
#line 16 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
     if (Model != null && Model.Any())
    {
        var displayUpdateButton = false;

        
#line default
#line hidden

#line 19 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
         foreach (var fieldType in System.Enum.GetValues(typeof(PACustomFieldType)))
        {

#line default
#line hidden

#line 21 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
             if (Model.Where(x => x.FieldType == (PACustomFieldType)fieldType).Any())
            {
                displayUpdateButton = true;
                var sectionTitle = (PACustomFieldType)fieldType == PACustomFieldType.Dropdown
                    ? T("Custom Fields")
                    : fieldType.ToString();

                var jobCustomFields = Model.Where(x => x.FieldType == (PACustomFieldType)fieldType).ToList();
                var prefix = "ChangeCustomFields[" + Model.FindIndex(x => x.FieldId == jobCustomFields[0].FieldId) + "].";

                Html.RenderPartial("EditorTemplates/ChangeCustomFieldListingSection", jobCustomFields, new ViewDataDictionary {
                    {"Prefix", prefix},
                    {"SectionTitle", sectionTitle},
                    {"Count", jobCustomFields.Count }
                });
            }

#line default
#line hidden

#line 35 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
        }

#line default
#line hidden
WriteLiteral(" \n");

WriteLiteral("        <div");

WriteLiteral(" class=\"pull-right\"");

WriteLiteral(">\n");

WriteLiteral("            ");

#line 37 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
       Write(Html.Button(T("Update all custom fields"))
                .ButtonType(ButtonType.Button)
                .Size(ButtonSize.ExtraSmall)
                .HtmlAttributes(new { @class = "ladda-button", id = "btnChangeCustomFieldsValues" })
                );

#line default
#line hidden
WriteLiteral("\n        </div>\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("></div>\n");

#line 42 "..\..\Views\Shared\_jobCustomFieldsList.cshtml"
    }

#line default
#line hidden
WriteLiteral("</div>\n");

        }
    }
}

#pragma warning restore 1591
