using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    public class JobCustomFieldSearchCriteria : IModelValidate
    {
        #region Properties
        public int FieldId { get; set; }
        public int? SelectedValueId { get; set; }
        public string ValueSearchText { get; set; }

        /// <summary>
        /// Names a dependent field whose value can be matched alongside the parent field.
        /// </summary>
        public int ChildFieldId { get; set; }
        public int? SelectedChildValueId { get; set; }
        public string ChildValueSearchText { get; set; }

        /// <summary>
        /// The captions of the field, its child field and their values chosen, kept with the
        /// condition as the search form showed them (JobCustomFieldSearchCriteriaMapper).
        /// </summary>
        public string FieldCaption { get; set; }
        public string SelectedValueCaption { get; set; }
        public string ChildFieldCaption { get; set; }
        public string SelectedChildValueCaption { get; set; }

        #endregion
        #region Methods



        /// <summary>
        /// Always returns null; no field or value combination is rejected here.
        /// </summary>
        public ValidateResult Validate()
        {
            return null;
        }

        #endregion Methods
    }
}
