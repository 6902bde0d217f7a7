using BrareTra.RALNOTEC.Models;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class CustomFieldWebGridPage : PA7WebGridPage
    {
        /// <summary>
        /// The numbers are fixed explicitly, so Search is also the default value of the enum.
        /// </summary>
        public enum CustomFieldListType
        {
            Search = 0,
            Manage = 1,
        }

        private PACustomFieldType fieldType;
        /// <summary>
        /// A new page lists fields for management unless the caller asks for search.
        /// </summary>
        private CustomFieldListType listType = CustomFieldListType.Manage;

        public PACustomFieldType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        public CustomFieldListType ListType
        {
            get { return listType; }
            set { listType = value; }
        }
    }
}
