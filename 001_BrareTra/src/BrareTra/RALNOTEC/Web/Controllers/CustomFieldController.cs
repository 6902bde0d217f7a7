using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Models.Extensions;
using BrareTra.RALNOTEC.Web.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.CustomField;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.Web.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.Controllers
{
    /// <summary>
    /// Every action here needs the custom-field management policy and the Suite license feature,
    /// unless an action carries its own attribute; SearchValues narrows this to the login policy.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageCustomFields,RequireFeature = PALicenseFeatures.Suite)]
    public class CustomFieldController : InlineUpdateController
    {
        private readonly ICustomFieldService _service;
        public CustomFieldController(ICustomFieldService service)
        {
            this._service = service;
        }

        #region Field 

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateField()
        {
            return null;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult CreateField(CreateFieldViewModel toCreate)
        {
            if (ModelState.IsValid == false)
            {
                return _CreateFieldWithErrors(toCreate);
            }

            // The view model becomes a domain object before validation, so the service checks the
            // same object it will then persist.
            CustomField fieldToCreate = toCreate.AsDomainObject();
            ValidateResult result = _service.ValidateNewField(fieldToCreate);
            if (result.Success == false)
            {
                // Service errors are copied into ModelState so the redisplayed form shows them
                // beside the model-binding errors.
                result.AddToModelState(ModelState);
                return _CreateFieldWithErrors(toCreate);
            }

            _service.CreateCustomField(fieldToCreate);

            // A successful create does not return the form; it tells the client to refresh the
            // main tab's field list.
            return UpdateContentResult(t_cust.Fld_Tabpage_Main, t_cust.Fld_Tabpage_Main_FieldList);
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditField(int id)
        {
            return null;
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult EditField(EditFieldViewModel toUpdate)
        {
            if (ModelState.IsValid == false)
            {
                return _EditFieldWithErrors(toUpdate);
            }

            // Throws when the id matches no field, so a stale or forged id fails before any
            // mapping or validation runs.
            CustomField existingField = _GetExistingField(toUpdate.Id);
            // Posted edits are layered onto the stored field, so properties missing from the form
            // keep their stored values.
            CustomField fieldToUpdate = toUpdate.AsUpdatedDomainObject(existingField);
            ValidateResult result = _service.ValidateExistingField(fieldToUpdate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _EditFieldWithErrors(toUpdate);
            }

            _service.UpdateCustomField(fieldToUpdate);

            return UpdateContentResult(t_cust.Fld_Tabpage_Main, t_cust.Fld_Tabpage_Main_FieldList);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult DeleteField(int id)
        {
            CustomField existingField = _GetExistingField(id);
            // Deletion is checked by the service first; a refused delete throws instead of
            // returning a validation message.
            if (_service.CanDeleteField(existingField) == false)
            {
                throw new InvalidOperationException("can't delete the field");
            }
            _service.DeleteField(existingField);
            return UpdateContentResult(t_cust.Fld_Tabpage_Main, t_cust.Fld_Tabpage_Main_FieldList);
        }

        #endregion

        #region Values

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateValue(int fieldId, int parentValueId = 0)
        {
            var model = _BuildCreateValueModel(fieldId, parentValueId);
            return View(T4MVC.Shared.Common.Views.AutoView, model);
        }

        private CreateValueViewModel _BuildCreateValueModel(int fieldForId, int parentValueId = 0)
        {
            var field = _GetExistingField(fieldForId);
            var model = field.AsCreateValueViewModelWithDefaults();

            CustomFieldValue parentValue = null;
            // Zero means "no parent", so the parent lookup is skipped for top-level values.
            if (parentValueId != 0)
            {
                // A nonzero parent id that matches no value throws here rather than producing a
                // model with a dangling parent.
                parentValue = _GetExistingValue(parentValueId);
            }

            // The id comes from the loaded value, so it is set only once the parent is confirmed
            // to exist.
            if (parentValue != null) model.ParentFieldValueId = parentValue.Id;
            return model;
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult CreateValue(CreateValueViewModel toCreate,bool createMore = false)
        {
            if (ModelState.IsValid == false) { return _CreateValueWithErrors(toCreate); }

            CustomField field = _GetExistingField(toCreate.CustomFieldId);
            CustomFieldValue parent = null;
            // The parent is loaded only to confirm it exists; a missing parent throws before
            // anything is created.
            if (toCreate.ParentFieldValueId != 0)
            {
                parent = _GetExistingValue(toCreate.ParentFieldValueId);
            }

            CustomFieldValue valueToCreate = toCreate.AsDomainObject();
            ValidateResult result = _service.ValidateNewFieldValue(valueToCreate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _CreateValueWithErrors(toCreate);
            }

            _service.CreateFieldValue(valueToCreate);

            // With "create more" the form comes back empty for the same field and parent, with
            // focus on Name, so the next value can be typed at once.
            if (createMore == true)
            {
                var returnModel = _BuildCreateValueModel(toCreate.CustomFieldId, toCreate.ParentFieldValueId);
                returnModel.FocusElementAfterShow = String.Format("#{0}", nameof(CreateValueViewModel.Name));
                // AddTitle may be null, in which case "Value" goes into the button text.
                string buttonText = String.Format(t_cust.Vw_CustomField_CreateValue_SaveAndAdd, toCreate.AddTitle ?? "Value");
                returnModel.SaveButtonText = buttonText;
                // This reuses the error-view helper only to render the form, so it also adds the
                // invalid-value model error even though the save succeeded.
                return _CreateValueWithErrors(returnModel);
            }

            return UpdateContentResult(t_cust.Fld_Tabpage_ValuesMap, t_cust.Fld_Tabpage_ValuesMap_ValueList);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateValueActiveStatus(int valueId, bool active)
        {
            CustomFieldValue existingValue = _GetExistingValue(valueId);

            string message = null;
            // A failed status change is not thrown; its message is passed to the redirected list
            // so the user sees why.
            ValidateResult result = _service.ValidateUpdateExistingFieldValueActiveStatus(existingValue, active);
            if (result.Success == false)
            {
                message = result.StatusMessage;
            }
            else
            {
                _service.UpdateFieldValueActiveStatus(existingValue, active);
            }
            // Redirects to the manage grid so the refreshed list reflects the new active status.
            return RedirectToAction("GetValuesForManage", new { message = message });
        }

        #region Used by Javascript for drill-in UI and the "fancy" select

        [HttpGet]
        [AjaxOrChildActionOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanLoginToSite, RequireFeature = PALicenseFeatures.Suite)]
        public ActionResult SearchValues(int fieldId, int parentValueId = 0,
            string searchTerm = "", int pageSize = 25)
        {
            var field = _GetExistingField(fieldId);
            // Search terms may be typed as a path such as "A/B\C"; only the final segment is
            // searched.
            char[] splitter = { '/', '\\' };
            // A null term is treated as empty, and RemoveEmptyEntries drops empty segments, so
            // "A//" searches "A".
            string[] tokens = (searchTerm ?? "").Split(splitter, StringSplitOptions.RemoveEmptyEntries);
            string last = tokens.LastOrDefault();
            List<CustomFieldValueListItem> vals;
            // When there is no usable segment, a null filter is passed, which returns the first
            // page of values under the parent unfiltered.
            if (string.IsNullOrEmpty(last))
            {
                vals = _service.GetValuesAsSelectListItems(field.Id, parentValueId, null, pageSize);
            }
            else
            {
                vals = _service.GetValuesAsSelectListItems(field.Id, parentValueId, last, pageSize);
            }

            // hasChildren is worked out once for the field and copied onto every item, so it is
            // the same for all values in the response.
            var hasChildren = _service.FieldHasChildren(field);
            var result = vals.Select(v => new { id = v.Id, label = v.Name, hasChildren });
            // AllowGet is required because MVC refuses JSON for GET requests by default, and this
            // action is GET-only.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditValue(int valueId)
        {
            CustomFieldValue existingValue = _GetExistingValue(valueId);
            var model = existingValue.AsEditableValueViewModel();
            return View(T4MVC.Shared.Common.Views.AutoView, model);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult EditValue(EditValueViewModel toUpdate)
        {
            if (ModelState.IsValid == false) { return _EditValueWithErrors(toUpdate); }

            var existingValue = _GetExistingValue(toUpdate.Id);
            var valueToUpdate = toUpdate.AsUpdatedDomainObject(existingValue);
            ValidateResult result = _service.ValidateExistingFieldValue(valueToUpdate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _EditValueWithErrors(toUpdate);
            }

            _service.UpdateFieldValue(valueToUpdate);

            return UpdateContentResult(t_cust.Fld_Tabpage_ValuesMap, t_cust.Fld_Tabpage_ValuesMap_ValueList);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteValue(int id)
        {
            CustomFieldValue existingValue = _GetExistingValue(id);
            if (_service.CanDeleteValue(existingValue) == false)
            {
                throw new InvalidOperationException("can't delete this value");
            }
            _service.DeleteValue(existingValue);
            return UpdateContentResult(t_cust.Fld_Tabpage_ValuesMap, t_cust.Fld_Tabpage_ValuesMap_ValueList);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult ApplyDefaults(EditValueViewModel parentValue)
        {
            // The model is only used to check binding and to supply the id; defaults are applied
            // from the stored value.
            if (ModelState.IsValid == false) { return _EditValueWithErrors(parentValue); }

            var value = _GetExistingValue(parentValue.Id);
            _service.ApplyCustomFieldDefaults(value);
            return UpdateContentResult(t_cust.Fld_Tabpage_ValuesMap, t_cust.Fld_Tabpage_ValuesMap_ValueList);
        }

        // used for paging/sorting, no http binding directly 
        [AjaxOrChildActionOnly]
        public ActionResult GetValuesForManage(PagingInfo pagingInfo, ManageValuesViewModel searchInfo)
        {
            // Paging and sorting always limit the results to the current parent value, unlike the
            // first Manage load.
            var pageResult = PerformValueSearch(pagingInfo, searchInfo, true);
            ManageValuesWebGridPage page = new ManageValuesWebGridPage(pageResult.Values, pagingInfo);
            page.CustomFieldId = searchInfo.FieldId;
            page.ParentFieldValueId = searchInfo.ParentValueId;
            return View(T4MVC.Shared.Common.Views.ValuesForManageWebGrid, page);
        }

        // used for paging/sorting, no http binding directly 
        [AjaxOrChildActionOnly]
        public ActionResult GetValuesForSearch(PagingInfo pagingInfo, SearchViewModel searchInfo)
        {
            var pageResult = PerformValueSearch(pagingInfo, searchInfo, true);

            CustomFieldValue parentValue = null;
            if (searchInfo.ParentValueId != 0)
            {
                parentValue = _service.GetCustomFieldValueById(searchInfo.ParentValueId);
            }

            // The field id is turned into a name through the CustomFields enum; an id with no enum
            // member gives null.
            string fieldName = Enum.GetName(typeof(DataLayer.CustomFields), searchInfo.FieldId);
            var page = new CustomFieldWebGridPage(pageResult.Values, pagingInfo,
                CustomFieldWebGridPage.CustomFieldListType.Search,
                String.Format(t_cust.Custom_Field_Clear_Value,
                    parentValue != null ? parentValue.Name : fieldName));
            page.CustomFieldId = searchInfo.FieldId;
            page.ParentFieldValueId = searchInfo.ParentValueId;
            return View(T4MVC.Shared.Common.Views.ValuesForManageWebGrid, page);
        }

        [HttpGet]
        public ActionResult Manage()
        {
            PagingInfo info = _GetPageInfo();
            var pageResult = PerformValueSearch(info, new ManageValuesViewModel());
            ManageValuesWebGridPage page = new ManageValuesWebGridPage(pageResult.Values, info);
            page.CustomFieldId = pageResult.SearchCriteria.FieldId;
            page.ParentFieldValueId = pageResult.SearchCriteria.ParentValueId;
            // A non-empty list needs no placeholder text, so it is only built when nothing
            // matched.
            if (pageResult.Values.Any() == false)
            {
                // For a value search the label is null; otherwise ParentValue is dereferenced,
                // which assumes the session criteria point to an existing parent.
                var label = pageResult.SearchCriteria.LookingForValue ? null : pageResult.ParentValue.Name;
                page.NoMatchingRecordsText = String.Format(t_cust.Stnd_NoAssociatedValue, label);
            }

            // ParentValue is dereferenced here unconditionally, so Manage expects the search
            // criteria to name a parent value.
            return View(T4MVC.Shared.Common.Views.Manage, new ManageCustomFieldPage(page, pageResult.Field.Name, pageResult.SearchCriteria.UrlRouteValue, parentValueName: pageResult.ParentValue.Name, parentValueId: pageResult.SearchCriteria.ParentValueId, restrictedValueAddress: pageResult.ParentValue.RestrictValueAddress));
            
        }

        [HttpGet]
        public ActionResult ManageValues(int fieldId, int parentValueId = 0)
        {
            var byFieldModel = new ManageValuesViewModel();
            byFieldModel.FieldId = fieldId;
            byFieldModel.ParentValueId = parentValueId;
            PagingInfo info = _GetPageInfo();
            var pageResult = PerformValueSearch(info, byFieldModel);

            ManageValuesWebGridPage page = new ManageValuesWebGridPage(pageResult.Values, info);
            page.CustomFieldId = byFieldModel.FieldId;
            page.ParentFieldValueId = byFieldModel.ParentValueId;
            return View(T4MVC.Shared.Common.Views.Manage, new ManageCustomFieldPage(page, pageResult.Field.Name, pageResult.SearchCriteria.UrlRouteValue));
        }

        [HttpGet]
        public ActionResult Search()
        {
            PagingInfo info = _GetPageInfo();
            var pageResult = PerformValueSearch(info, new SearchViewModel());
            CustomFieldWebGridPage page = new CustomFieldWebGridPage(pageResult.Values, info, CustomFieldWebGridPage.CustomFieldListType.Search);
            page.CustomFieldId = pageResult.SearchCriteria.FieldId;
            page.ParentFieldValueId = pageResult.SearchCriteria.ParentValueId;

            return View(T4MVC.Shared.Common.Views.Search, new SearchCustomFieldPage(page, pageResult.Field.Name));
        }

        protected CustomFieldWebGridPage PerformValueSearch(PagingInfo pagingInfo, SearchCriteriaViewModel searchInfo,
            bool restrictToParentValueId = false)
        {
            // capture the search info for other requests for this page 
            Session[SearchInfoKey] = searchInfo;

            SearchCriteria searchCriteria = searchInfo.AsDomainObject();
            CustomField field = _GetExistingField(searchCriteria.FieldId);

            // from the manage screen we need to not select on ParentValueId, but instead 
            // to grab all of the values and arrange them into a map so that any parent can be used
            // to drill into
            var newSearch = new SearchCriteria();
            // By default only the field and parent are copied, so criteria on searchCriteria
            // beyond FieldId and ParentValueId are not applied.
            newSearch.FieldId = searchCriteria.FieldId;
            newSearch.ParentValueId = searchCriteria.ParentValueId;
            if (restrictToParentValueId == false)
            {
                // Unrestricted searches swap in the filtered form of the full criteria, as
                // described above.
                newSearch = searchCriteria.AsFilteredSearch();
            }
            var foundValues = _service.GetValues(pagingInfo, newSearch);
            CustomFieldValue parentValue = null;
            // Zero means top level, so ParentValue stays null for searches at the root of a field.
            if (searchInfo.ParentValueId != 0)
            {
                parentValue = _service.GetCustomFieldValueById(searchInfo.ParentValueId);
            }

            // TempData values are read once and copied to ViewBag, since TempData entries go away
            // after they are read.
            var enableAddValue = TempData[ManageValuesWebGridPage.EnableAddValueTempKey] as bool?;
            if (enableAddValue.HasValue)
            {
                ViewBag.EnableAddValue = enableAddValue.Value;
            }

            var maxLevelFieldId = TempData[ManageValuesWebGridPage.MaxLevelFieldIdTempKey] as int?;
            if (maxLevelFieldId.HasValue)
            {
                ViewBag.MaxLevelFieldId = maxLevelFieldId.Value;
            }

            // The grid keeps the original criteria, not newSearch, so the view sees what the user
            // asked for.
            var result = new CustomFieldWebGridPage(foundValues, pagingInfo);
            result.CustomFieldId = searchCriteria.FieldId;
            result.ParentFieldValueId = searchCriteria.ParentValueId;
            result.Field = field;
            result.ParentValue = parentValue;
            result.SearchCriteria = searchCriteria;
            return result;
        }

        #endregion

        private ActionResult _CreateFieldWithErrors(CreateFieldViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_CreateField_Invalid_Field);
            return View(T4MVC.Shared.Common.Views.AutoView, withErrors);
        }

        private ActionResult _CreateValueWithErrors(CreateFieldViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_CreateValue_Invalid_Value);
            return View(T4MVC.Shared.Common.Views.AutoView, withErrors);
        }

        private ActionResult _EditFieldWithErrors(EditFieldViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_EditField_Invalid_Field);
            return View(T4MVC.Shared.Common.Views.AutoView, withErrors);
        }


        private ActionResult _EditValueWithErrors(EditFieldViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_EditValue_Invalid_Value);
            return View(T4MVC.Shared.Common.Views.AutoView, withErrors);
        }

        private CustomField _GetExistingField(int id)
        {
            CustomField result = _service.GetCustomFieldById(id);
            if (result == null)
            {
                throw new InvalidOperationException(
                    String.Format("id {0} doesn't point to a valid customfield", id));
            }

            return result;
        }

        private CustomFieldValue _GetExistingValue(int id)
        {
            CustomFieldValue result = _service.GetCustomFieldValueById(id);
            if (result == null)
            {
                throw new InvalidOperationException(
                    String.Format("id {0} doesn't point to a valid customfieldvalue", id));
            }

            return result;
        }

        private ValidateResult _ValidateCustomFieldDeleteability(CustomField toDelete, CustomField withSameName)
        {
            // Only user-defined fields can pass this check; any other field type fails with the
            // cannot-delete message.
            if (toDelete.CustomFieldType == PACustomFieldType.UserDefined) { return ValidateResult.SuccessResult; }
            return ValidateResult.FailResult(t_cust.CustomField_Cannot_Delete);
        }
    }
}
