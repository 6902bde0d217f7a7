namespace ASP
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Html;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Caching;
    using System.Resources;
    using System.DirectoryServices;
    using System.DirectoryServices.AccountManagement;
    using AutoMapper;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Data.SqlClient;
    using System.ComponentModel.DataAnnotations;
    using WebActivatorEx;
    using System.Runtime.Remoting;
    using System.Security.Cryptography;
    using NLog;
    using System.Transactions;
    using System.Windows.Forms;
    using System.IO.Compression;
    using System.Web.Hosting;
    using System.Web.Http.ModelBinding;
    using System.Web.Script.Serialization;
    using System.Web.Security.AntiXss;
    
    #line 2 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
    using BrareTra.RALNOTEC.Web.App;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
    using BrareTra.RALNOTEC.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
    using BrareTra.RALNOTEC.Models.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
    using BrareTra.RALNOTEC.Resources;
    
    #line default
    #line hidden
    
    using WebMatrix.Data;
    using WebGrease;
    using WebGrease.Css.Extensions;
    using System.Web.UI.WebControls;
    using BrareTra.RALNOTEC.Models.Entities;
    using Microsoft.CSharp.RuntimeBinder;
    
    /// <summary>
    ///Class IntegrationSettings
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/IDMIntegration/IntegrationSettings.cshtml")]
    public class _Views_IDMIntegration_IntegrationSettings_cshtml : System.Web.Mvc.WebViewPage<BrareTra.RALNOTEC.Web.ViewModels.IDMIntegration.IntegrationSettingsViewModel>
    {
        /// <summary>
        ///Executes the page hierarchy for this instance.
        ///</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Execute()
        {
        }
        
        #line 59 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
        
        private System.Web.WebPages.HelperResult __RenderAssignValidationSourcesStaging(dynamic item) {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                int configRow = item.ConfigRow;
                
                #line 60 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
                WriteTo(__razor_helper_writer, item.UserStagingTableId == 1 
    ? Html.DropDownListFor(m => m.MappingConfig.PAUserStagingCfg[configRow].ValidationSource, new SelectListItem[]
    { 
        new SelectListItem { Text = "", Value = "0" },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauAccount).ToString(), Value = Html.Raw(Model.AdUserFields.pauAccount.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauAuthentication).ToString(), Value = Html.Raw(Model.AdUserFields.pauAuthentication.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauCard_Number).ToString(), Value = Html.Raw(Model.AdUserFields.pauCard_Number.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauCost_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauCost_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauDepartment).ToString(), Value = Html.Raw(Model.AdUserFields.pauDepartment.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauDepartment_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauDepartment_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmail).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmail.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmployee_Fax).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmployee_Fax.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmployee_Number).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmployee_Number.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmployee_Telephone).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmployee_Telephone.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmployee_Title).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmployee_Title.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauEmployee_Type).ToString(), Value = Html.Raw(Model.AdUserFields.pauEmployee_Type.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauExport_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauExport_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauFunding_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauFunding_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauGrade_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauGrade_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauJob_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauJob_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauLocation).ToString(), Value = Html.Raw(Model.AdUserFields.pauLocation.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauLocation_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauLocation_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauNotes).ToString(), Value = Html.Raw(Model.AdUserFields.pauNotes.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauProject_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauProject_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauSection).ToString(), Value = Html.Raw(Model.AdUserFields.pauSection.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauSection_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauSection_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauStatus).ToString(), Value = Html.Raw(Model.AdUserFields.pauStatus.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauSub_Department_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauSub_Department_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauSub_Location_Code).ToString(), Value = Html.Raw(Model.AdUserFields.pauSub_Location_Code.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauSupervisor).ToString(), Value = Html.Raw(Model.AdUserFields.pauSupervisor.GetStrEnumValue()).ToString() } }, new { @class = "styled" })
        : Html.DropDownListFor(m => m.MappingConfig.PAUserAccountStagingCfg[configRow].ValidationSource, new SelectListItem[]
    { 
        new SelectListItem { Text = "", Value = "0" },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaAccount).ToString(), Value = Html.Raw(Model.AdUserFields.pauaAccount.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaAccount_Name).ToString(), Value = Html.Raw(Model.AdUserFields.pauaAccount_Name.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaUser).ToString(), Value = Html.Raw(Model.AdUserFields.pauaUser.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaBudget_Balance).ToString(), Value = Html.Raw(Model.AdUserFields.pauaBudget_Balance.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaMonthly_Budget).ToString(), Value = Html.Raw(Model.AdUserFields.pauaMonthly_Budget.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaMonthly_Budget_Top_Up_Amount).ToString(), Value = Html.Raw(Model.AdUserFields.pauaMonthly_Budget_Top_Up_Amount.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaPeriod_From).ToString(), Value = Html.Raw(Model.AdUserFields.pauaPeriod_From.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaPeriod_To).ToString(), Value = Html.Raw(Model.AdUserFields.pauaPeriod_To.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaStatus).ToString(), Value = Html.Raw(Model.AdUserFields.pauaStatus.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaGroup).ToString(), Value = Html.Raw(Model.AdUserFields.pauaGroup.GetStrEnumValue()).ToString() },
        new SelectListItem { Text = Html.Raw(Model.AdUserFields.pauaType).ToString(), Value = Html.Raw(Model.AdUserFields.pauaType.GetStrEnumValue()).ToString() } }, new { @class = "styled" }));

                
                #line default
                #line hidden
            });
        }
        
        #line default
        #line hidden
        
        #line 11 "..\..\Views\IDMIntegration\IntegrationSettings.cshtml"
        
        #line default
        #line hidden
        #pragma warning restore 1591
    }
}
