namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Web;
    using BrareTra.RALNOTEC.Web.Controllers;
    using BrareTra.RALNOTEC.Web.Models;
    using BrareTra.RALNOTEC.Web.ViewModels.CostCenter;
    using BrareTra.RALNOTEC.Web.ViewModels.Reports;
    using BrareTra.RALNOTEC.Web.ViewModels.Shared;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PendingJob/CustomFieldList.cshtml")]
    public class _Views_PendingJob_CustomFieldList_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.List<BrareTra.RALNOTEC.Web.ViewModels.Shared.ChangeCustomFieldViewModel>> {
        
        #line hidden
        
        public _Views_PendingJob_CustomFieldList_cshtml() {
        }
        public override void Execute() {
            
            #line 1 "..\..\Views\PendingJob\CustomFieldList.cshtml"
  
    var counter = 0;

            
            #line default
            #line hidden
WriteLiteral("<fieldset");

WriteAttribute("class", Tuple.Create(" class=\"", 173), Tuple.Create("\"", 196)
, Tuple.Create(Tuple.Create("", 181), Tuple.Create("topSpace", 181), true)
);
WriteLiteral(">\r\n");


            
            #line 3 "..\..\Views\PendingJob\CustomFieldList.cshtml"
 foreach (var item in Model)
{
            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\PendingJob\CustomFieldList.cshtml"
      
        var canHaveOtherValue = false;
        if (counter%2 == 0)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div><label");

WriteLiteral(" for=\"CustomField_");

            
            #line 7 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                           Write(item.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 7 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                          Write(item.Title);

            
            #line default
            #line hidden
WriteLiteral("</label>:</div>\r\n            <div");

WriteLiteral(" id=\"changeFieldCheckboxList\"");

WriteLiteral(" class=\"changeFixedCboListContainer\"");

WriteLiteral(" data-all-items-checked=\"false\"");

WriteLiteral(" data-all-items-disabled=\"");

            
            #line 8 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                        Write(item.Required.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-all-items-required=\"");

            
            #line 8 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                                                      Write(item.Required.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");


            
            #line 9 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                
            
            #line default
            #line hidden
            
            #line 9 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                 switch (item.FieldType)
                {
                    
            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\PendingJob\CustomFieldList.cshtml"
               case PACustomFieldType.Boolean:
            
            #line default
            #line hidden
WriteLiteral("                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 452), Tuple.Create("\"", 487)
, Tuple.Create(Tuple.Create("", 458), Tuple.Create("CustomField_", 458), true)
, Tuple.Create(Tuple.Create("", 470), Tuple.Create("NA", 470), true)
, Tuple.Create(Tuple.Create("", 473), Tuple.Create("_", 473), true)
, Tuple.Create(Tuple.Create("", 474), Tuple.Create<System.Object, System.Int32>(item.Id, 474), false)
);
WriteLiteral(">NA</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 501), Tuple.Create("\"", 532)
, Tuple.Create(Tuple.Create("", 506), Tuple.Create("CustomField_NA_", 506), true)
, Tuple.Create(Tuple.Create("", 521), Tuple.Create<System.Object, System.Int32>(item.Id, 521), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 533), Tuple.Create("\"", 573)
, Tuple.Create(Tuple.Create("", 540), Tuple.Create("CustomField_", 540), true)
, Tuple.Create(Tuple.Create("", 552), Tuple.Create<System.Object, System.Int32>(item.Id, 552), false)
, Tuple.Create(Tuple.Create("", 564), Tuple.Create("_input", 564), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 574), Tuple.Create("\"", 600)
, Tuple.Create(Tuple.Create("", 590), Tuple.Create<System.Object, System.Int32>(item.Id, 590), false)
);
WriteLiteral(" data-value=\"-1\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 611), Tuple.Create("\"", 620)
, Tuple.Create(Tuple.Create("", 611), Tuple.Create<System.Object, System.Int32>(item.Value != "1" && item.Value != "0", 611), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

WriteLiteral("<label");

WriteAttribute("for", Tuple.Create(" for=\"", 658), Tuple.Create("\"", 696)
, Tuple.Create(Tuple.Create("", 664), Tuple.Create("CustomField_True_", 664), true)
, Tuple.Create(Tuple.Create("", 682), Tuple.Create<System.Object, System.Int32>(item.Id, 682), false)
);
WriteLiteral(">True</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 710), Tuple.Create("\"", 742)
, Tuple.Create(Tuple.Create("", 715), Tuple.Create("CustomField_True_", 715), true)
, Tuple.Create(Tuple.Create("", 732), Tuple.Create<System.Object, System.Int32>(item.Id, 732), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 743), Tuple.Create("\"", 783)
, Tuple.Create(Tuple.Create("", 750), Tuple.Create("CustomField_", 750), true)
, Tuple.Create(Tuple.Create("", 762), Tuple.Create<System.Object, System.Int32>(item.Id, 762), false)
, Tuple.Create(Tuple.Create("", 774), Tuple.Create("_input", 774), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 784), Tuple.Create("\"", 810)
, Tuple.Create(Tuple.Create("", 800), Tuple.Create<System.Object, System.Int32>(item.Id, 800), false)
);
WriteLiteral(" data-value=\"1\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 819), Tuple.Create("\"", 828)
, Tuple.Create(Tuple.Create("", 819), Tuple.Create<System.Object, System.Int32>(item.Value == "1", 819), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

WriteLiteral("<label");

WriteAttribute("for", Tuple.Create(" for=\"", 866), Tuple.Create("\"", 905)
, Tuple.Create(Tuple.Create("", 872), Tuple.Create("CustomField_False_", 872), true)
, Tuple.Create(Tuple.Create("", 891), Tuple.Create<System.Object, System.Int32>(item.Id, 891), false)
);
WriteLiteral(">False</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 919), Tuple.Create("\"", 952)
, Tuple.Create(Tuple.Create("", 924), Tuple.Create("CustomField_False_", 924), true)
, Tuple.Create(Tuple.Create("", 942), Tuple.Create<System.Object, System.Int32>(item.Id, 942), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 953), Tuple.Create("\"", 993)
, Tuple.Create(Tuple.Create("", 960), Tuple.Create("CustomField_", 960), true)
, Tuple.Create(Tuple.Create("", 972), Tuple.Create<System.Object, System.Int32>(item.Id, 972), false)
, Tuple.Create(Tuple.Create("", 984), Tuple.Create("_input", 984), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 994), Tuple.Create("\"", 1020)
, Tuple.Create(Tuple.Create("", 1010), Tuple.Create<System.Object, System.Int32>(item.Id, 1010), false)
);
WriteLiteral(" data-value=\"0\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 1029), Tuple.Create("\"", 1038)
, Tuple.Create(Tuple.Create("", 1029), Tuple.Create<System.Object, System.Int32>(item.Value == "0", 1029), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

            
            #line 15 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                     break;
                
                default:
                    var arValues = item.Values.ToList().OrderBy(v => v.Value).ToList();
                    var cCounter = 0;
                    canHaveOtherValue = (item.OtherValue != "" || item.Value == item.OtherValue);
                break;
            }
            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n");


            
            #line 30 "..\..\Views\PendingJob\CustomFieldList.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"columnOptionTwo divider\"");

WriteLiteral("><label");

WriteLiteral(" for=\"CustomField_");

            
            #line 32 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                          Write(item.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">");

            
            #line 32 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                         Write(item.Title);

            
            #line default
            #line hidden
WriteLiteral("</label>:</div><div");

WriteLiteral(" id=\"changeFieldCheckboxList\"");

WriteLiteral(" class=\"changeFixedCboListContainer\"");

WriteLiteral(" data-all-items-checked=\"false\"");

WriteLiteral(" data-all-items-disabled=\"");

            
            #line 33 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                        Write(item.Required.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-all-items-required=\"");

            
            #line 33 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                                                      Write(item.Required.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n");


            
            #line 34 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                
            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                 switch (item.FieldType)
                {
                    
            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\PendingJob\CustomFieldList.cshtml"
               case PACustomFieldType.Boolean:
            
            #line default
            #line hidden
WriteLiteral("                    <label");

WriteAttribute("for", Tuple.Create(" for=\"", 1246), Tuple.Create("\"", 1281)
, Tuple.Create(Tuple.Create("", 1252), Tuple.Create("CustomField_", 1252), true)
, Tuple.Create(Tuple.Create("", 1264), Tuple.Create("NA", 1264), true)
, Tuple.Create(Tuple.Create("", 1267), Tuple.Create("_", 1267), true)
, Tuple.Create(Tuple.Create("", 1268), Tuple.Create<System.Object, System.Int32>(item.Id, 1268), false)
);
WriteLiteral(">NA</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1295), Tuple.Create("\"", 1326)
, Tuple.Create(Tuple.Create("", 1300), Tuple.Create("CustomField_NA_", 1300), true)
, Tuple.Create(Tuple.Create("", 1315), Tuple.Create<System.Object, System.Int32>(item.Id, 1315), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 1327), Tuple.Create("\"", 1367)
, Tuple.Create(Tuple.Create("", 1334), Tuple.Create("CustomField_", 1334), true)
, Tuple.Create(Tuple.Create("", 1346), Tuple.Create<System.Object, System.Int32>(item.Id, 1346), false)
, Tuple.Create(Tuple.Create("", 1358), Tuple.Create("_input", 1358), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 1368), Tuple.Create("\"", 1394)
, Tuple.Create(Tuple.Create("", 1384), Tuple.Create<System.Object, System.Int32>(item.Id, 1384), false)
);
WriteLiteral(" data-value=\"-1\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 1405), Tuple.Create("\"", 1414)
, Tuple.Create(Tuple.Create("", 1405), Tuple.Create<System.Object, System.Int32>(item.Value != "1" && item.Value != "0", 1405), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

WriteLiteral("<label");

WriteAttribute("for", Tuple.Create(" for=\"", 1452), Tuple.Create("\"", 1490)
, Tuple.Create(Tuple.Create("", 1458), Tuple.Create("CustomField_True_", 1458), true)
, Tuple.Create(Tuple.Create("", 1476), Tuple.Create<System.Object, System.Int32>(item.Id, 1476), false)
);
WriteLiteral(">True</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1504), Tuple.Create("\"", 1536)
, Tuple.Create(Tuple.Create("", 1509), Tuple.Create("CustomField_True_", 1509), true)
, Tuple.Create(Tuple.Create("", 1526), Tuple.Create<System.Object, System.Int32>(item.Id, 1526), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 1537), Tuple.Create("\"", 1577)
, Tuple.Create(Tuple.Create("", 1544), Tuple.Create("CustomField_", 1544), true)
, Tuple.Create(Tuple.Create("", 1556), Tuple.Create<System.Object, System.Int32>(item.Id, 1556), false)
, Tuple.Create(Tuple.Create("", 1568), Tuple.Create("_input", 1568), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 1578), Tuple.Create("\"", 1604)
, Tuple.Create(Tuple.Create("", 1594), Tuple.Create<System.Object, System.Int32>(item.Id, 1594), false)
);
WriteLiteral(" data-value=\"1\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 1613), Tuple.Create("\"", 1622)
, Tuple.Create(Tuple.Create("", 1613), Tuple.Create<System.Object, System.Int32>(item.Value == "1", 1613), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

WriteLiteral("<label");

WriteAttribute("for", Tuple.Create(" for=\"", 1660), Tuple.Create("\"", 1699)
, Tuple.Create(Tuple.Create("", 1666), Tuple.Create("CustomField_False_", 1666), true)
, Tuple.Create(Tuple.Create("", 1685), Tuple.Create<System.Object, System.Int32>(item.Id, 1685), false)
);
WriteLiteral(">False</label><input");

WriteLiteral(" type=\"radio\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1713), Tuple.Create("\"", 1746)
, Tuple.Create(Tuple.Create("", 1718), Tuple.Create("CustomField_False_", 1718), true)
, Tuple.Create(Tuple.Create("", 1736), Tuple.Create<System.Object, System.Int32>(item.Id, 1736), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 1747), Tuple.Create("\"", 1787)
, Tuple.Create(Tuple.Create("", 1754), Tuple.Create("CustomField_", 1754), true)
, Tuple.Create(Tuple.Create("", 1766), Tuple.Create<System.Object, System.Int32>(item.Id, 1766), false)
, Tuple.Create(Tuple.Create("", 1778), Tuple.Create("_input", 1778), true)
);
WriteAttribute("data-field-id", Tuple.Create(" data-field-id=\"", 1788), Tuple.Create("\"", 1814)
, Tuple.Create(Tuple.Create("", 1804), Tuple.Create<System.Object, System.Int32>(item.Id, 1804), false)
);
WriteLiteral(" data-value=\"0\"");

WriteAttribute("checked", Tuple.Create(" checked=\"", 1823), Tuple.Create("\"", 1832)
, Tuple.Create(Tuple.Create("", 1823), Tuple.Create<System.Object, System.Int32>(item.Value == "0", 1823), false)
);
WriteLiteral(" class=\"js-custom-field-checkbox\" />");

            
            #line 40 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                     break;
                
                default:
                    var arValues = item.Values.ToList().OrderBy(v => v.Value).ToList();
                    var cCounter = 0;
                    canHaveOtherValue = (item.OtherValue != "" || item.Value == item.OtherValue);
                break;
            }
            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n");


            
            #line 54 "..\..\Views\PendingJob\CustomFieldList.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"changeCustomField_");

            
            #line 55 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                  Write(item.Id);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"custom-field-group ");

            
            #line 55 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                                                                   Write((counter%2==0)?"":"columnOptionTwo");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("style", Tuple.Create(" style=\"", 1894), Tuple.Create("\"", 1918)
, Tuple.Create(Tuple.Create("", 1902), Tuple.Create("display:block;", 1902), true)
, Tuple.Create(Tuple.Create(" ", 1916), Tuple.Create("", 1917), true)
);
WriteLiteral(">\r\n        <div>\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customField\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1986), Tuple.Create("\"", 2020)
, Tuple.Create(Tuple.Create("", 1991), Tuple.Create("ChangeCustomField_", 1991), true)
, Tuple.Create(Tuple.Create("", 2010), Tuple.Create<System.Object, System.Int32>(item.Id, 2010), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2021), Tuple.Create("\"", 2055)
, Tuple.Create(Tuple.Create("", 2028), Tuple.Create("CustomField.", 2028), true)
, Tuple.Create(Tuple.Create("", 2041), Tuple.Create<System.Object, System.Int32>(item.Id, 2041), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2056), Tuple.Create("\"", 2074)
, Tuple.Create(Tuple.Create("", 2064), Tuple.Create<System.Object, System.Int32>(item.Id, 2064), false)
);
WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldRequired\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2117), Tuple.Create("\"", 2155)
, Tuple.Create(Tuple.Create("", 2122), Tuple.Create("ChangeCustomFieldRequired_", 2122), true)
, Tuple.Create(Tuple.Create("", 2148), Tuple.Create<System.Object, System.Int32>(item.Id, 2148), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2156), Tuple.Create("\"", 2196)
, Tuple.Create(Tuple.Create("", 2163), Tuple.Create("CustomFieldRequired.", 2163), true)
, Tuple.Create(Tuple.Create("", 2184), Tuple.Create<System.Object, System.Int32>(item.Id, 2184), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2197), Tuple.Create("\"", 2220)
, Tuple.Create(Tuple.Create("", 2205), Tuple.Create<System.Object, System.Int32>(item.Required, 2205), false)
);
WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldType\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2253), Tuple.Create("\"", 2288)
, Tuple.Create(Tuple.Create("", 2258), Tuple.Create("ChangeCustomFieldType_", 2258), true)
, Tuple.Create(Tuple.Create("", 2281), Tuple.Create<System.Object, System.Int32>(item.Id, 2281), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2289), Tuple.Create("\"", 2327)
, Tuple.Create(Tuple.Create("", 2296), Tuple.Create("CustomFieldType.", 2296), true)
, Tuple.Create(Tuple.Create("", 2315), Tuple.Create<System.Object, System.Int32>(item.Id, 2315), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2328), Tuple.Create("\"", 2340)
, Tuple.Create(Tuple.Create("", 2336), Tuple.Create<System.Object, System.Int32>(item.FieldType, 2336), false)
);
WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldGroupName\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2388), Tuple.Create("\"", 2427)
, Tuple.Create(Tuple.Create("", 2393), Tuple.Create("ChangeCustomFieldGroup_", 2393), true)
, Tuple.Create(Tuple.Create("", 2420), Tuple.Create<System.Object, System.Int32>(item.Id, 2420), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2428), Tuple.Create("\"", 2467)
, Tuple.Create(Tuple.Create("", 2435), Tuple.Create("CustomFieldGroup.", 2435), true)
, Tuple.Create(Tuple.Create("", 2455), Tuple.Create<System.Object, System.Int32>(item.Id, 2455), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2468), Tuple.Create("\"", 2495)
, Tuple.Create(Tuple.Create("", 2476), Tuple.Create<System.Object, System.Int32>(item.GroupName, 2476), false)
);
WriteLiteral(" />\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldTitle\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2528), Tuple.Create("\"", 2565)
, Tuple.Create(Tuple.Create("", 2533), Tuple.Create("ChangeCustomFieldTitle_", 2533), true)
, Tuple.Create(Tuple.Create("", 2558), Tuple.Create<System.Object, System.Int32>(item.Id, 2558), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2566), Tuple.Create("\"", 2604)
, Tuple.Create(Tuple.Create("", 2573), Tuple.Create("CustomFieldTitle.", 2573), true)
, Tuple.Create(Tuple.Create("", 2592), Tuple.Create<System.Object, System.Int32>(item.Id, 2592), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2605), Tuple.Create("\"", 2627)
, Tuple.Create(Tuple.Create("", 2613), Tuple.Create<System.Object, System.Int32>(item.Title, 2613), false)
);
WriteLiteral(" />\r\n");


            
            #line 60 "..\..\Views\PendingJob\CustomFieldList.cshtml"
            
            
            #line default
            #line hidden
            
            #line 60 "..\..\Views\PendingJob\CustomFieldList.cshtml"
             switch (item.FieldType)
            {
                
            
            #line default
            #line hidden
            
            #line 62 "..\..\Views\PendingJob\CustomFieldList.cshtml"
           case PACustomFieldType.Boolean:
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldValue\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2748), Tuple.Create("\"", 2781)
, Tuple.Create(Tuple.Create("", 2753), Tuple.Create("ChangeCustomField", 2753), true)
, Tuple.Create(Tuple.Create("", 2770), Tuple.Create<System.Object, System.Int32>(item.Id, 2770), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2782), Tuple.Create("\"", 2812)
, Tuple.Create(Tuple.Create("", 2789), Tuple.Create("CustomFieldValue.", 2789), true)
, Tuple.Create(Tuple.Create("", 2806), Tuple.Create<System.Object, System.Int32>(item.Id, 2806), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2813), Tuple.Create("\"", 2835)
, Tuple.Create(Tuple.Create("", 2821), Tuple.Create<System.Object, System.Int32>(item.Value, 2821), false)
);
WriteLiteral(" />\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"customFieldOtherValue\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2888), Tuple.Create("\"", 2926)
, Tuple.Create(Tuple.Create("", 2893), Tuple.Create("ChangeCustomFieldOther", 2893), true)
, Tuple.Create(Tuple.Create("", 2915), Tuple.Create<System.Object, System.Int32>(item.Id, 2915), false)
);
WriteAttribute("name", Tuple.Create(" name=\"", 2927), Tuple.Create("\"", 2962)
, Tuple.Create(Tuple.Create("", 2934), Tuple.Create("CustomFieldOtherValue.", 2934), true)
, Tuple.Create(Tuple.Create("", 2956), Tuple.Create<System.Object, System.Int32>(item.Id, 2956), false)
);
WriteAttribute("value", Tuple.Create(" value=\"", 2963), Tuple.Create("\"", 2991)
, Tuple.Create(Tuple.Create("", 2971), Tuple.Create<System.Object, System.Int32>(item.OtherValue, 2971), false)
);
WriteLiteral(" />\r\n");


            
            #line 65 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                break;
            
            default:
                var arValues = item.Values.ToList().OrderBy(v => v.Value).ToList();
                var cCounter = 0;
                canHaveOtherValue = (item.OtherValue != "" || item.Value == item.OtherValue);
            break;
        }
            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n");


            
            #line 75 "..\..\Views\PendingJob\CustomFieldList.cshtml"
    counter++;

    if ((counter%2 == 0) || (Model.Count == counter))
    {
        var clear = "";
        if (Model.Count == counter) 
        {
            clear = "clear";
        }

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"halfSpan ");

            
            #line 83 "..\..\Views\PendingJob\CustomFieldList.cshtml"
                            Write(clear);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">&nbsp;</div>\r\n");


            
            #line 84 "..\..\Views\PendingJob\CustomFieldList.cshtml"
    }
}

            
            #line default
            #line hidden
WriteLiteral("</fieldset>");

        }
    }
}
#pragma warning restore 1591
