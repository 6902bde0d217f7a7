/*
 * Runs the admin pages for custom fields and their values: create, edit and delete, manage and
 * search grids, and the JSON lookups the client script calls. Posted forms follow one path: check
 * model binding, map the view model to a domain object, stamp UserModified with the signed-in
 * user, have ICustomFieldService validate it, then save and answer JSON with Success and the id. A
 * refusal copies the service's errors into ModelState and re-renders the same partial with a
 * generic message. Each id lookup goes through _GetExistingField or _GetExistingValue, which throw
 * on unknown ids. PerformValueSearch builds the paged grid model that both value lists render.
 */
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
    /// Every action needs the CanManageCustomFields policy and the Suite license feature, unless an
    /// action carries its own attribute, as SearchValues does.
    /// </summary>
    [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanManageCustomFields,RequireFeature = PALicenseFeatures.Suite)]
    public class CustomFieldController : InlineUpdateController
    {
        /// <summary>
        /// The single source of field and value data; every read, check and write below goes
        /// through it.
        /// </summary>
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
            // A new field defaults to a simple dropdown, and IsLimitReached lets the form show
            // when no more fields may be added.
            var model = new CreateFieldViewModel { FieldType = PACustomFieldType.SimpleDropdown, IsLimitReached = _service.IsFieldLimitReached() };
            return PartialView("CreateField", model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult CreateField(CreateFieldViewModel toCreate)
        {
            // Binding errors stop the post before any service call; the partial comes back with
            // the posted input and a generic error.
            if (ModelState.IsValid == false)
            {
                return _CreateFieldWithErrors(toCreate);
            }

            CustomField fieldToCreate = toCreate.AsDomainObject();
            fieldToCreate.UserModified = User.Identity.Name;
            // The service's business checks run only after binding succeeds, and nothing is saved
            // unless they pass.
            ValidateResult result = _service.ValidateNewField(fieldToCreate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _CreateFieldWithErrors(toCreate);
            }

            // The field is saved first so that CreateLinkedField below gets a stored parent; it
            // also fills FieldId for the JSON reply.
            _service.CreateCustomField(fieldToCreate);

            // A linked field's values lead to a second field, created with it.
            if (toCreate.FieldType == PACustomFieldType.Linked)
            {
                // The child field takes its caption from ChildCaption and is always a simple
                // dropdown. If this step fails, CreateCustomField has already run, and the form is
                // shown again with the errors.
                result = _service.CreateLinkedField(fieldToCreate, new CustomField { Caption = toCreate.ChildCaption, FieldType = PACustomFieldType.SimpleDropdown, UserModified = User.Identity.Name });
                if (result.Success == false)
                {
                    result.AddToModelState(ModelState);
                    return _CreateFieldWithErrors(toCreate);
                }
            }

            return Json(new { Success = true, fieldToCreate.FieldId });
        }

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditField(int id)
        {
            // An unknown id throws rather than showing an empty form.
            return PartialView("EditField", new EditFieldMapper().MapToModel(_GetExistingField(id)));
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

            CustomField existingField = _GetExistingField(toUpdate.Id);
            // The posted values are laid over the stored field, so anything the form does not
            // carry keeps its stored value.
            CustomField fieldToUpdate = toUpdate.AsUpdatedDomainObject(existingField);
            fieldToUpdate.UserModified = User.Identity.Name;
            ValidateResult result = _service.ValidateExistingField(fieldToUpdate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _EditFieldWithErrors(toUpdate);
            }

            _service.UpdateCustomField(fieldToUpdate);

            return Json(new { Success = true, fieldToUpdate.FieldId });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult DeleteField(int id)
        {
            CustomField existingField = _GetExistingField(id);
            // Deletion is checked by the service first; a refused delete answers the refusal
            // (the form that posted it shows it).
            if (_service.CanDeleteField(existingField) == false)
            {
                // The refusal goes back as JSON with Success false and this message in Errors, and
                // the field is left in place.
                return ResultJson(new ValidateResult(false, "The custom field is used by jobs and can't be deleted."));
            }
            _service.DeleteField(existingField);
            return Json(new { Success = true, existingField.FieldId });
        }

        #endregion

        #region Values

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult CreateValue(int fieldId, int parentValueId = 0)
        {
            // A parentValueId of 0 asks for a first-level value; anything else names the value
            // this one sits under.
            var model = _BuildCreateValueModel(fieldId, parentValueId);
            return PartialView("CreateValue", model);
        }

        private CreateValueViewModel _BuildCreateValueModel(int fieldForId, int parentValueId = 0)
        {
            var field = _GetExistingField(fieldForId);
            // The model starts from the field's defaults; the limit flag is per field, not global.
            var model = field.AsCreateValueViewModelWithDefaults();
            model.IsLimitReached = _service.IsFieldValueLimitReached(fieldForId);

            CustomFieldValue parentValue = null;
            // A nonzero id is looked up only to confirm it exists; an unknown parent throws here
            // instead of reaching the form.
            if (parentValueId != 0)
            {
                parentValue = _GetExistingValue(parentValueId);
            }

            if (parentValue != null) model.ParentFieldValueId = parentValue.ValueId;
            return model;
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult CreateValue(CreateValueViewModel toCreate,bool createMore = false)
        {
            // Binding errors re-render the create partial with a generic error, before any lookup.
            if (ModelState.IsValid == false) { return _CreateValueWithErrors(toCreate); }

            // The field and parent are looked up so that a missing one throws before anything is
            // saved.
            CustomField field = _GetExistingField(toCreate.CustomFieldId);
            CustomFieldValue parent = null;
            if (toCreate.ParentFieldValueId != 0)
            {
                parent = _GetExistingValue(toCreate.ParentFieldValueId);
            }

            CustomFieldValue valueToCreate = toCreate.AsDomainObject();
            valueToCreate.UserModified = User.Identity.Name;
            ValidateResult result = _service.ValidateNewFieldValue(valueToCreate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _CreateValueWithErrors(toCreate);
            }

            _service.CreateFieldValue(valueToCreate);

            // With "create more" the form comes back empty for the same field and parent, so the
            // next value can be typed at once.
            if (createMore == true)
            {
                // For example, saving code RED with createMore returns a fresh form for the same
                // field and parent with the note "RED saved." instead of JSON.
                var returnModel = _BuildCreateValueModel(toCreate.CustomFieldId, toCreate.ParentFieldValueId);
                returnModel.CreateMessage = string.Format("{0} saved.", valueToCreate.Code);
                return PartialView("CreateValue", returnModel);
            }

            return Json(new { Success = true, valueToCreate.ValueId });
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateValueActiveStatus(int valueId, bool active)
        {
            CustomFieldValue existingValue = _GetExistingValue(valueId);

            string message = null;
            // On refusal nothing changes and the service's status message is carried to the list;
            // on success the new state is saved with the user stamped.
            ValidateResult result = _service.ValidateUpdateExistingFieldValueActiveStatus(existingValue, active);
            if (result.Success == false)
            {
                message = result.StatusMessage;
            }
            else
            {
                existingValue.UserModified = User.Identity.Name;
                _service.UpdateFieldValueActiveStatus(existingValue, active);
            }
            // Either way the reply is the values list for the value's field and parent, with
            // message null after a successful change.
            return RedirectToAction("GetValuesForManage", new { fieldId = existingValue.FieldId, parentValueId = existingValue.ParentValueId, message = message });
        }

        #region Used by Javascript for drill-in UI and the "fancy" select

        [HttpGet]
        [AjaxOrChildActionOnly]
        [AuthorizeQUASATOSecurity(RequirePolicy = PAPolicies.CanLoginToSite, RequireFeature = PALicenseFeatures.Suite)]
        public ActionResult SearchValues(int fieldId, int parentValueId = 0,
            string searchTerm = "", int pageSize = 25)
        {
            // An unknown field id throws before any search runs.
            var field = _GetExistingField(fieldId);
            char[] splitter = { '/', '\\' };
            // Slashes of either kind split the typed text into path segments, and only the last
            // non-empty one is searched. For example, "Colors/Re" searches "Re", "Colors/"
            // searches "Colors", and an empty or null term searches with null.
            string[] tokens = (searchTerm ?? "").Split(splitter, StringSplitOptions.RemoveEmptyEntries);
            string last = tokens.LastOrDefault();
            List<CustomFieldValueListItem> vals;
            if (string.IsNullOrEmpty(last))
            {
                vals = _service.GetValuesAsSelectListItems(field.Id, parentValueId, null, pageSize);
            }
            else
            {
                vals = _service.GetValuesAsSelectListItems(field.Id, parentValueId, last, pageSize);
            }

            // hasChildren is worked out once for the field and copied onto every row, so the
            // drill-in UI knows whether any value can be opened further.
            var hasChildren = _service.FieldHasChildren(field);
            var result = vals.Select(v => new { id = v.Id, label = v.Name, hasChildren });
            // AllowGet is required because this action answers GET requests with JSON.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion

        [HttpGet]
        [AjaxOrChildActionOnly]
        public ActionResult EditValue(int valueId)
        {
            CustomFieldValue existingValue = _GetExistingValue(valueId);
            var model = existingValue.AsEditableValueViewModel();
            return PartialView("EditValue", model);
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult EditValue(EditValueViewModel toUpdate)
        {
            if (ModelState.IsValid == false) { return _EditValueWithErrors(toUpdate); }

            var existingValue = _GetExistingValue(toUpdate.Id);
            // As with fields, the posted edit is merged onto the stored value before it is
            // validated.
            var valueToUpdate = toUpdate.AsUpdatedDomainObject(existingValue);
            valueToUpdate.UserModified = User.Identity.Name;
            ValidateResult result = _service.ValidateExistingFieldValue(valueToUpdate);
            if (result.Success == false)
            {
                result.AddToModelState(ModelState);
                return _EditValueWithErrors(toUpdate);
            }

            _service.UpdateFieldValue(valueToUpdate);

            return Json(new { Success = true, valueToUpdate.ValueId });
        }

        [HttpPost]
        [AjaxOnly]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteValue(int id)
        {
            CustomFieldValue existingValue = _GetExistingValue(id);
            // The same rule as for fields: a value the service refuses to delete stays, and the
            // message comes back in the JSON errors.
            if (_service.CanDeleteValue(existingValue) == false)
            {
                return ResultJson(new ValidateResult(false, "The value is used by jobs and can't be deleted."));
            }
            _service.DeleteValue(existingValue);
            return Json(new { Success = true, existingValue.ValueId });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult ApplyDefaults(EditValueViewModel parentValue)
        {
            // The bound model is used only for its Id and to redisplay the form when binding
            // fails; the defaults come from the stored value.
            if (ModelState.IsValid == false) { return _EditValueWithErrors(parentValue); }

            var value = _GetExistingValue(parentValue.Id);
            value.UserModified = User.Identity.Name;
            _service.ApplyCustomFieldDefaults(value);
            return Json(new { Success = true, value.ValueId });
        }

        // used for paging/sorting, no http binding directly 
        [AjaxOrChildActionOnly]
        public ActionResult GetValuesForManage(PagingInfo pagingInfo, ManageValuesViewModel searchInfo)
        {
            // The third argument keeps the list to values under the criteria's parent value.
            var pageResult = PerformValueSearch(pagingInfo, searchInfo, true);
            return PartialView("ValuesList", pageResult);
        }

        // used for paging/sorting, no http binding directly 
        [AjaxOrChildActionOnly]
        public ActionResult GetValuesForSearch(PagingInfo pagingInfo, SearchViewModel searchInfo)
        {
            // This list is also restricted to the criteria's parent value, as the manage list is.
            var pageResult = PerformValueSearch(pagingInfo, searchInfo, true);
            return PartialView("ValuesList", pageResult);
        }

        [HttpGet]
        public ActionResult Manage()
        {
            return View("Manage", new ManageViewModel { Fields = _ListFields() });
        }

        /// <summary>
        /// The rows of the manage page's grid (its Ajax read): each field's id, caption and type.
        /// </summary>
        [HttpPost]
        [AjaxOnly]
        public ActionResult CustomList()
        {
            // Every field is sent at once with no paging, so total always equals the number of
            // rows; the type goes out as the enum's name.
            var rows = _ListFields().Select(f => new { CustomFieldID = f.FieldId, CustomField1 = f.Caption, PACustomFieldType = new { PACustomFieldTypeName = f.FieldType.ToString() } }).ToList();
            return Json(new { data = rows, total = rows.Count });
        }

        /// <summary>
        /// The manage page's New button: the create form on a page of its own.
        /// </summary>
        [HttpGet]
        public ActionResult New()
        {
            return View("New", new CreateFieldViewModel { FieldType = PACustomFieldType.SimpleDropdown, IsLimitReached = _service.IsFieldLimitReached() });
        }

        /// <summary>
        /// The manage page's values button: the values of the field chosen in the grid.
        /// </summary>
        [HttpGet]
        public ActionResult Values(int id)
        {
            return RedirectToAction("ManageValues", new { fieldId = id });
        }

        /// <summary>
        /// The manage page's Delete button (ManageViewModel.IdsProcess with method Delete): the fields
        /// chosen in the grid are deleted one by one; a field that jobs use is refused and named in the
        /// errors.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult IdsProcess(string method, int[] ids)
        {
            var result = new ValidateResult();
            // "DeleteValue" deletes values and "Delete" deletes fields, both matched ignoring
            // case; any other method returns one error keyed "method" and deletes nothing.
            bool values = string.Equals(method, "DeleteValue", StringComparison.OrdinalIgnoreCase);
            if (!values && !string.Equals(method, "Delete", StringComparison.OrdinalIgnoreCase))
            {
                result.AddError("No such action on the chosen fields.", "method");
                return ResultJson(result);
            }
            // A null ids array deletes nothing. Each id's result is merged, so one refused delete
            // does not stop the rest, and every refusal shows in the reply.
            foreach (int id in ids ?? new int[0])
                result.Merge(values ? _service.DeleteFieldValue(id) : _service.DeleteField(id));
            return ResultJson(result);
        }

        /// <summary>
        /// The rows of the values page's grid (its Ajax read, with the page's fieldId and parentValueId): each
        /// value's id, code (ID, which the grid edits), description and active state.
        /// </summary>
        [HttpPost]
        [AjaxOnly]
        public ActionResult CustomKeyFetch(int fieldId, int parentValueId = 0)
        {
            // Every value under the field and parent is returned with no paging; the active flag
            // goes out as the text Active or Inactive.
            var rows = _service.GetFieldValues(fieldId, parentValueId)
                .Select(v => new { v.ValueId, ID = v.Code, v.Description, Extra = v.IsActive ? "Active" : "Inactive" }).ToList();
            return Json(new { data = rows, total = rows.Count });
        }

        /// <summary>
        /// The values page's Save button: the codes typed in the grid (ids[i] takes codes[i]).
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AjaxOnly]
        public ActionResult CustomKeySave(int[] ids, string[] codes)
        {
            var result = new ValidateResult();
            // The two arrays pair by position, so ids[2] gets codes[2]. An unknown id throws out
            // of the loop, but a refused update is merged into the result and the loop goes on.
            for (int i = 0; i < (ids ?? new int[0]).Length; i++)
            {
                var value = _GetExistingValue(ids[i]);
                value.Code = codes[i];
                value.UserModified = User.Identity.Name;
                result.Merge(_service.UpdateFieldValue(value));
            }
            return ResultJson(result);
        }

        /// <summary>
        /// The values grid's Edit link: the value's edit form on a page of its own.
        /// </summary>
        [HttpGet]
        public ActionResult EditValuePage(int valueId)
        {
            // The full page shows the same value data the edit partial uses, mapped with
            // EditValueMapper.
            return View("EditValuePage", new EditValueMapper().MapToModel(_GetExistingValue(valueId)));
        }

        /// <summary>
        /// The values grid's Delete link: the value named, with the form that deletes it.
        /// </summary>
        [HttpGet]
        public ActionResult ConfirmValueDelete(int valueId, int fieldId)
        {
            // The confirm page is built only from the value; an unknown valueId throws.
            return View("ConfirmValueDelete", new EditValueMapper().MapToModel(_GetExistingValue(valueId)));
        }

        /// <summary>
        /// The values page's New button: the create form for the page's field (and parent value) on a page of its own.
        /// </summary>
        [HttpGet]
        public ActionResult NewValue(int fieldId, int parentValueId = 0)
        {
            // The same model as the CreateValue partial, including the limit flag and the parent
            // check.
            return View("NewValue", _BuildCreateValueModel(fieldId, parentValueId));
        }

        [HttpGet]
        public ActionResult ManageValues(int fieldId, int parentValueId = 0)
        {
            var field = _GetExistingField(fieldId);
            var byFieldModel = new ManageValuesViewModel();
            byFieldModel.FieldId = fieldId;
            byFieldModel.ParentValueId = parentValueId;
            byFieldModel.FieldName = field.Caption;
            byFieldModel.FieldType = field.FieldType;
            // The link ids let the page offer navigation to the linked child or parent field.
            byFieldModel.ChildFieldId = field.LinkChildId;
            byFieldModel.ParentFieldId = field.LinkParentId;

            // A second-level list names the value it belongs to.
            if (parentValueId != 0)
            {
                // An unknown parent id throws here rather than showing a list with no heading.
                var parentValue = _GetExistingValue(parentValueId);
                byFieldModel.ParentValueCode = parentValue.Code;
                byFieldModel.ParentFormatted = parentValue.FormattedCodeDescription;
            }
            return View("ManageValues", byFieldModel);
        }

        [HttpGet]
        public ActionResult Search()
        {
            return View("Search", new SearchViewModel { Fields = _ListFields() });
        }

        protected CustomFieldWebGridPage PerformValueSearch(PagingInfo pagingInfo, SearchCriteriaViewModel searchInfo,
            bool restrictToParentValueId = false)
        {
            // The values page's grid, or the search's.
            var listType = searchInfo is ManageValuesViewModel ? CustomFieldWebGridPage.CustomFieldListType.Manage : CustomFieldWebGridPage.CustomFieldListType.Search;
            if (pagingInfo.PageSize == 0)
            {
                // A page size of 0 from binding becomes 25.
                pagingInfo.PageSize = 25;
            }
            // The grid's pager links name the page (from 1) in its page parameter.
            int page;
            // The query-string page is counted from 1 and overrides the bound PageIndex. For
            // example, page=3 gives PageIndex 2, while page=0, a non-number or no request leaves
            // PageIndex as bound.
            if (int.TryParse(Request?.QueryString["page"], out page) && page > 0)
            {
                pagingInfo.PageIndex = page - 1;
            }

            CustomField field = _GetExistingField(searchInfo.FieldId);
            int totalCount;
            // Restricted: values under the given parent only (a field's first level with parent 0); the
            // search text matches anywhere in a code or description.
            var foundValues = _service.SearchFieldValueItems(
                new CustomFieldValueSearchCriteria { FieldId = searchInfo.FieldId, ParentValueId = searchInfo.ParentValueId, SearchFor = searchInfo.SearchFor },
                pagingInfo, out totalCount, restrictToParentValueId, true)
                .Where(v => !searchInfo.ActiveOnly || v.IsActive).ToList();

            // The grid's rows: each value's place on the page, its code, description and the time it was changed.
            var stored = _service.GetFieldValues(searchInfo.FieldId, searchInfo.ParentValueId).ToDictionary(v => v.ValueId);
            return new CustomFieldWebGridPage
            {
                Info = pagingInfo,
                Items = foundValues,
                TotalItemCount = totalCount,
                FieldType = field.FieldType,
                ListType = listType,
                Parent = new CustomFieldValuesParent { CustomFieldItem = new CustomFieldItem { ListItemType = field.FieldId, Type = field.FieldType } },
                CustomFieldValueListItems = foundValues.Select((v, i) => new CustomFieldValueRow
                {
                    CustomFieldListItemId = v.ValueId,
                    DisplayOrder = pagingInfo.PageIndex * pagingInfo.PageSize + i + 1,
                    Value = v.Code,
                    Description = v.Description,
                    DateModified = stored.ContainsKey(v.ValueId) ? stored[v.ValueId].DateModified : DateTime.MinValue
                }).ToList(),
                Search = searchInfo as SearchViewModel ?? new SearchViewModel { FieldId = searchInfo.FieldId, ParentValueId = searchInfo.ParentValueId, SearchFor = searchInfo.SearchFor, Fields = _ListFields() },
                SearchBaseAction = Url?.Action(listType == CustomFieldWebGridPage.CustomFieldListType.Search ? "GetValuesForSearch" : "GetValuesForManage")
            };
        }

        #endregion

        private ActionResult _CreateFieldWithErrors(CreateFieldViewModel withErrors)
        {
            // The empty key makes this a form-level error, shown next to any per-field errors
            // already in ModelState.
            ModelState.AddModelError("", t_cust.CustomField_CreateField_Invalid_Field);
            return PartialView("CreateField", withErrors);
        }

        private ActionResult _CreateValueWithErrors(CreateValueViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_CreateValue_Invalid_Value);
            return PartialView("CreateValue", withErrors);
        }

        private ActionResult _EditFieldWithErrors(EditFieldViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_EditField_Invalid_Field);
            return PartialView("EditField", withErrors);
        }


        private ActionResult _EditValueWithErrors(EditValueViewModel withErrors)
        {
            ModelState.AddModelError("", t_cust.CustomField_EditValue_Invalid_Value);
            return PartialView("EditValue", withErrors);
        }

        /// <summary>
        /// Maps every field the service returns into list items for the pages' field pickers and
        /// grids.
        /// </summary>
        private List<ListItemViewModel> _ListFields()
        {
            var mapper = new ListItemMapper();
            return _service.GetAllFields().Select(f => mapper.MapToModel(f)).ToList();
        }

        private ActionResult ResultJson(ValidateResult result)
        {
            // The JSON shape used for refusals and batch results: Success plus a list of the error
            // messages only.
            return Json(new { result.Success, Errors = result.Errors.Select(e => e.Message) });
        }

        private CustomField _GetExistingField(int id)
        {
            // A null from the service becomes an InvalidOperationException naming the id, so
            // callers never get a null field.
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
            // As with fields, a missing value throws with its id rather than returning null.
            CustomFieldValue result = _service.GetCustomFieldValueById(id);
            if (result == null)
            {
                throw new InvalidOperationException(
                    String.Format("id {0} doesn't point to a valid customfieldvalue", id));
            }

            return result;
        }
    }
}
