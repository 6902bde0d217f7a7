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
        /// <summary>
        /// Every member returns zero or null and ignores assignments. A search therefore always
        /// reports page 0 of 0 pages with no matching values, whatever FieldId, SearchFor or
        /// PageSize is given.
        /// </summary>
        public int FieldId
        {
            get { return 0; }
            set { }
        }
        public int ParentValueId
        {
            get { return 0; }
            set { }
        }
        public string SearchFor
        {
            get { return null; }
            set { }
        }
        public int PageNumber
        {
            get { return 0; }
            set { }
        }
        public int PageSize
        {
            get { return 0; }
            set { }
        }
        public int PageCount
        {
            get { return 0; }
            set { }
        }
        public List<CustomFieldValue> MatchingValues
        {
            get { return null; }
            set { }
        }
    }
}
