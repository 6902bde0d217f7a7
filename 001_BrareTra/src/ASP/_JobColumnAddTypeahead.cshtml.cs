namespace ASP
{
    #line 1 "..\..\Views\Shared\_JobColumnAddTypeahead.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    
    #line 2 "..\..\Views\Shared\_JobColumnAddTypeahead.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\Views\Shared\_JobColumnAddTypeahead.cshtml"
    using BrareTra.RALNOTEC.Web.Extension;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Shared\_JobColumnAddTypeahead.cshtml"
    using BrareTra.RALNOTEC.Web.ViewModels;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_JobColumnAddTypeahead.cshtml")]
    public partial class _Views_Shared__JobColumnAddTypeahead_cshtml : System.Web.Mvc.WebViewPage<int>
    {
        public _Views_Shared__JobColumnAddTypeahead_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral(@"<script language=""javascript"" type=""text/javascript"">
    var projColumnMapTypeahead;

    $(document).ready(function() {

        var cmb = $('#pa7-jobinfo-dataview #ddlModalAddColumn');
        createbootstrapTypeahead(cmb);
    });

    function createbootstrapTypeahead(cmb) {
        var tq;
        var obj;
        var timer = false;

        function searchProjColumnMap() {
            obj = $(cmb);
            tq = obj.val();
            assignCurrentTypeAheadID(cmb[0].id);

            clearTimeout(timer);
            timer = setTimeout(function() {
                if (tq.trim() === '')
                    return;

                $.ajax({
                    type: 'GET',
                    url: URLs.DataView.GetTypeAheadMappingColumn,
                    dataType: 'json',
                    data: { q: tq, joinId: ");
            
            #line 31 "..\..\Views\Shared\_JobColumnAddTypeahead.cshtml"
                                      Write(Model);

            
            #line default
            #line hidden
WriteLiteral("},\r\n                    async: false,\r\n                    success: function(data) {\r\n                        if (data.length == 0) {\r\n                            // Hack to close the dropdown\r\n                            projColumnMapTypeahead.data(\'typeahead\').source = [];\r\n                            projColumnMapTypeahead.data(\'typeahead\').render([]).show();\r\n\r\n                            hideTypeAheadAddColumn();\r\n                            return;\r\n                        }\r\n                        return projColumnMapTypeahead.process(data);\r\n                    }\r\n                });\r\n            }, 300);\r\n        }\r\n\r\n        function autocompleteSelectionProjColumnMap(item) {\r\n            var id = item.itemid;\r\n            obj.data(\'itemid\', id);\r\n            disableItem(id);\r\n            var selectedVal = item.itemdisplayname;\r\n            return selectedVal;\r\n        }\r\n\r\n        projColumnMapTypeahead = cmb.typeahead({\r\n            source: function(query, process) {");
WriteLiteral(@"
                searchProjColumnMap();
            },
            updater: function(item) {
                return autocompleteSelectionProjColumnMap(item);
            },
            matcher: function(obj) {
                var itemid = obj.itemid;
                var disabled = Boolean(obj.disabled);
                var label = '';
                var item = (obj.itemLabel).trim();

                if (disabled) {
                    label = ' (already added)';
                }
                return ~(item + label).toLowerCase().indexOf(this.query.toLowerCase());
            },
            highlighter: function(obj) {
                var itemid = obj.itemid;
                var disabled = Boolean(obj.disabled);
                var query = this.query.replace(/[\-\[\]{}()*+?.,\\\^$|#\s]/g, '\\$&');
                var label = '';
                var regex;

                var item = obj.itemDescription;

                // get match text on the label only if item is not disabled
                if (disabled) {
                    label = ' (already ad" +
@"ded)';
                }

                // the description should be case insensitive because filtering is case insensitive
                // maintain the case of the item when inserting to <strong> attribute
                regex = new RegExp('(' + query + ')', 'gi');
                item = queryInsensitiveHtmlInsert(item, regex);

                return item + label;
            }
        });
    }

</script>");
        }
    }
}
#pragma warning restore 1591
