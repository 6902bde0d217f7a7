/*
 * Carries one search over a custom field's values: the field id, a parent value id, the search
 * text and paging values, alongside PageCount and a MatchingValues list in the same object.
 * SearchTerm and MaximumResults have no storage of their own; they read and write the same fields
 * as SearchFor and PageSize.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
    using Models;

    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    [Serializable()]
    public class CustomFieldValueSearch
    {
        private int                             _fieldId;
        private int                             _parentValueId;
        private string                          _searchFor;
        private int                             _pageNumber;
        private int                             _pageSize;
        private int                             _pageCount;
        private List<CustomFieldValue>          _matchingValues;
        public int FieldId
        {
            get { return _fieldId; }
            set { _fieldId = value; }
        }
        public int ParentValueId
        {
            get { return _parentValueId; }
            set { _parentValueId = value; }
        }
        public string SearchFor
        {
            get { return _searchFor; }
            set { _searchFor = value; }
        }
        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }
        /// <summary>
        /// SearchFor and PageSize as the client web API's search names them.
        /// </summary>
        public string SearchTerm
        {
            // Shares _searchFor with SearchFor, so setting SearchTerm to "ink" makes SearchFor
            // return "ink" as well.
            get { return _searchFor; }
            set { _searchFor = value; }
        }
        public int MaximumResults
        {
            // Backed by _pageSize: setting MaximumResults to 25 makes PageSize 25, and a later
            // PageSize assignment overrides it.
            get { return _pageSize; }
            set { _pageSize = value; }
        }
        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }
        public List<CustomFieldValue> MatchingValues
        {
            // Returns the stored list itself, not a copy.
            get { return _matchingValues; }
            set { _matchingValues = value; }
        }
    }
}
