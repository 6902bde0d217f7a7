using AutoMapper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace BrareTra.RALNOTEC.ClientServices.Controllers
{
    using CustomField = BrareTra.RALNOTEC.Models.CustomField;
    using Mapper = BrareTra.RALNOTEC.Common.SafeMapper;

    /// <summary>
    /// This API end point is used to retrieve and update custom field information.
    /// </summary>
    /// 
    [RoutePrefix("printapi/customfields")]
    [Authorize]
    public class CustomFieldsController : BaseController
    {
        private ICustomFieldService _fieldService;
        private IUserService _userService;

        public CustomFieldsController(ICustomFieldService fieldService, IUserService userService)
        {
            _fieldService = fieldService;
            _userService = userService;
        }

        /// <summary>
        /// Gets a list of possible values for a custom field.
        /// </summary>
        /// <remarks>
        /// A HTTP GET request to printapi/customfields/{fieldId}/values/0 will return all value options 
        /// if the selected field has no parent field, or all of the values for the selected parent field (The User a Department is selected for)
        /// if the selected value field has a parent field.
        /// 
        /// Use the ValueTitle property of the Custom Field Value object as the label for on-screen text.
        /// 
        /// Requests that do not contain a valid API Key will return the HTTP
        /// status code 401 Unauthorized.
        /// </remarks>
        /// <param name="fieldId">The Primary Key ID of the custom field to get values for.</param>
        /// <param name="parentValueId">The Primary Key ID of the currently selected value for this field, for example the selected user or department ID.</param>
        /// <returns>Status 200 OK - Values for the selected field. No results will return status 200 OK with an empty array.</returns>
        /// <response code="200">Values for the selected field.</response>
        [Route("{fieldId}/values/{parentValueId}")]
        [HttpGet]
        public IHttpActionResult GetValuesForField(int fieldId, int parentValueId)
        {
            // A parentValueId of 0 is the value GetAll passes when every value of the field is
            // wanted.
            IEnumerable<CustomFieldValue> values = _fieldService.GetValuesForField(fieldId, parentValueId);

            return Ok(Mapper.Map<IEnumerable<CustomFieldValue>, IEnumerable<ClientCustomFieldValue>>(values));
        }

        /// <summary>
        /// Gets a value for a custom field, for example a single User or Department.
        /// </summary>
        /// <param name="fieldId">The Primary Key ID of the custom field to retrieve a value for.</param>
        /// <param name="valueId">The Primary Key ID of the selected custom field value.</param>
        /// <returns>Status 200 OK - Value matching the selected ValueId for the selected field. Status 404 Not Found if no matching value was found.</returns>
        [Route("{fieldId}/value/{valueId}")]
        [HttpGet]
        public IHttpActionResult GetValueForFieldById(int fieldId, int valueId)
        {
            CustomFieldValue value = _fieldService.GetValueById(fieldId, valueId);

            // A missing value gives 404 instead of an empty 200 body.
            if (value == null)
                return NotFound();

            return Ok(Mapper.Map<CustomFieldValue, ClientCustomFieldValue>(value));
        }

        /// <summary>
        /// Gets a value for a custom field based on the "ExternalCode" property of the TrackingCode for the selected value.
        /// </summary>
        /// <param name="fieldId">The Primary Key ID of the custom field to retrieve a value for.</param>
        /// <param name="parentValueId">This argument is ignored as the code is unique.</param>
        /// <param name="code">The ExternalCode to search for.</param>
        /// <returns>Status 200 OK and a Value if a match is found. Status 404 Not Found if no match is found.</returns>
        [Route("{fieldId}/valueforcode/{parentValueId}")]
        [HttpGet]
        public IHttpActionResult GetValueForFieldByCode(int fieldId, int parentValueId, [FromUri] string code)
        {
            // An empty or whitespace code goes to Search, whose null-term check still lets it
            // through, so the search runs with the blank term capped at one result.
            if (string.IsNullOrWhiteSpace(code))
                return Search(new CustomFieldValueSearch { FieldId = fieldId, MaximumResults = 1, SearchTerm = code });

            CompleteCustomField field = _fieldService.GetCompleteCustomFieldById(fieldId);
            // User fields are looked up through the custom field search instead of the
            // tracking-code data source, returning at most one match.
            if (field.SourceField.FieldDataTypeId == (int)PACustomFieldType.User)
                return Search(new CustomFieldValueSearch { FieldId = fieldId, MaximumResults = 1, SearchTerm = code });

            // The data source is built from the complete field so the ExternalCode lookup runs
            // against that field's own source.
            IPACustomFieldDataSource customFieldDataSource = PACustomFieldSourceFactory.Instantiate(field);
            TrackingCode value = _fieldService.GetTrackingCodeForFieldByCode(customFieldDataSource, code);

            if (value == null)
                return NotFound();

            // A match is a TrackingCode rather than a CustomFieldValue, so it needs its own
            // mapping into the client shape.
            return Ok(Mapper.Map<TrackingCode, ClientCustomFieldValue>(value));
        }

        /// <summary>
        /// Gets a list of all enabled custom fields and their possible values.
        /// </summary>
        /// <returns>Status 200 OK - List of all enabled custom fields, and all of their possible values. This method will return a HTTP status of 200 OK with an empty array if there are no enabled custom fields. Status 401 Unauthorized - Invalid API Key provided.</returns>
        [HttpGet]
        public IHttpActionResult GetAll()
        {
            IEnumerable<CustomField> customFields = _fieldService.GetEnabledCustomFields();
            IEnumerable<ClientCustomField> outgoing = Mapper.Map<IEnumerable<CustomField>, IEnumerable<ClientCustomField>>(customFields);

            // Setting Values on each item relies on the mapped sequence yielding the same
            // instances when it is enumerated again for the response.
            foreach (ClientCustomField field in outgoing)
            {
                // This makes one service call per enabled field, always with parent 0.
                field.Values = Mapper.Map<IEnumerable<CustomFieldValue>, IEnumerable<ClientCustomFieldValue>>(_fieldService.GetValuesForField(field.Id, 0));
            }

            return Ok(outgoing);
        }

        /// <summary>
        /// Searches enabled custom fields for values that match the supplied search term.
        /// </summary>
        /// <remarks>
        /// Search terms should be at least two or three characters long to return useful results. A single character search term is not supported.
        /// </remarks>
        /// <param name="search">The information required to perform the search.</param>
        /// <returns>Status 200 OK - Array of custom field values, if any match the search criteria. Status 400 Bad Request - The search object is null or contains invalid values. Status 401 Unauthorized - Invalid API Key provided.</returns>
        [HttpPost]
        [Route("values/search")]
        [HttpPut]
        public IHttpActionResult Search(CustomFieldValueSearch search)
        {
            // A zero FieldId or MaximumResults is treated as not supplied. An empty SearchTerm is
            // not rejected here, only a null one.
            if (search == null || search.SearchTerm == null || search.FieldId == 0 || search.MaximumResults == 0)
                return BadRequest("The provided Search object is not valid. Please ensure FieldId, SearchTerm, and MaximumResults are supplied.");

            // The cap is checked before any service call, so an oversized request never reaches
            // the data layer.
            if (search.MaximumResults > PAConstants.MaxCustomFieldSearchResults)
                return BadRequest(string.Format("The provided MaximumResults exceeds the limit of {0}.", PAConstants.MaxCustomFieldSearchResults));

            // The field is loaded only to stamp its Id and name onto each result, because the
            // mapped values do not carry them.
            CustomField field = _fieldService.GetCompleteCustomFieldById(search.FieldId).SourceField;
            if (field == null)
                return NotFound();
            IEnumerable<CustomFieldValue> values = _fieldService.SearchCustomField(search.FieldId, search.SearchTerm, search.MaximumResults);

            IEnumerable<ClientCustomFieldValue> outgoing = Mapper.Map<IEnumerable<CustomFieldValue>, IEnumerable<ClientCustomFieldValue>>(values);

            // ToArray takes a single snapshot of the mapping, and the response returns that same
            // outgoing sequence. The stamped Id and name only appear if enumerating it again
            // yields the same instances.
            Array.ForEach(outgoing.ToArray(), o =>
            {
                o.CustomFieldId = field.Id;
                o.CustomFieldName = field.FieldName;
            });

            return Ok(outgoing);
        }

        /// <summary>
        /// Adds a custom field value to the user and/or department table if it is supported / enabled.
        /// </summary>
        /// <param name="toAdd">The custom field value to add.</param>
        /// <returns>Status 404 Not Found - Adding custom field values is not supported.</returns>
        [HttpPost]
        [Route("values")]
        [Authorize]
        public IHttpActionResult AddCustomFieldValue(CustomFieldValue toAdd)
        {
            // The route and Authorize attribute are registered, but the action always answers 404
            // whatever the body holds.
            return NotFound();
        }
    }
}
