// ReSharper disable once CheckNamespace
namespace BrareTra.RALNOTEC.JobQueryBuilder
{
#pragma warning disable 1591


    /// <summary>
    /// A column for a section of custom field. The only difference
    /// between a regular column and a custom field column is that the ResultKey
    /// is suffixed with the FieldId.
    /// </summary>
    internal partial class CustomFieldColumn : Column
    {
        /// <summary>
        /// Its value can only be set from inside this class.
        /// </summary>
        private int _fieldId;

        /// <summary>
        /// Gets the key used in the results dictionary when using 
        /// a sql user object reader to populate basic results from the database.
        /// </summary>
        public override string ResultKey
        {
            // The base key is followed directly by the field id with no separator. For example, a
            // base key "Code" with field 12 gives "Code12", which keeps each field's columns
            // distinct in the results dictionary.
            get { return $"{base.ResultKey}{FieldId}"; }
        }

        /// <summary>
        /// Gets the id of the custom field this column belongs to.
        /// </summary>
        public int FieldId
        {
            get { return _fieldId; }
            private set { _fieldId = value; }
        }
    }
}
