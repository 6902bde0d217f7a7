using System.Collections.Generic;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    /// <summary>
    /// Prompt settings shown to copier users: whether comments are allowed and which custom fields
    /// are asked for.
    /// </summary>
    public class Prompts
    {
        #region Constructors
        public Prompts()
        {

        }
        #endregion

        #region Properties
        private bool allowComments = default(bool); public bool AllowComments { get { return allowComments; } set { allowComments = value; } }
        private bool useUserCustomFields = default(bool); public bool UseUserCustomFields { get { return useUserCustomFields; } set { useUserCustomFields = value; } }
        /// <summary>
        /// Null until assigned, so an empty selection and an unset one are distinct states.
        /// </summary>
        private List<int> customFieldIds = default(List<int>); public List<int> CustomFieldIds { get { return customFieldIds; } set { customFieldIds = value; } }
        #endregion
    }
}
