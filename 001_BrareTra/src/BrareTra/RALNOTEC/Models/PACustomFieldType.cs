using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Resources.User;
namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Both is 0, so an unset value means both modes.
    /// </summary>
    public enum PABasicColorOptions
    {
        Both = 0,
        ColorOnly,
        MonoOnly
    }

    /// <summary>
    /// Yes is 1 and No is 0, so No is the default value.
    /// </summary>
    public enum PABasicFilter
    {
        [Display(ResourceType = typeof(CustomFieldForm_Resources), Name = "CustomFieldForm_LimitYes")]
        Yes = 1,
        [Display(ResourceType = typeof(CustomFieldForm_Resources), Name = "CustomFieldForm_LimitNo")]
        No = 0
    }

    //the type of field
    public enum PACustomFieldType
    {
        //two level reletionship.
        //values = level1
        //value(level1).values = list of level 2 values that are reletated to level1
        Dropdown = 0,
        //normal list
        SimpleDropdown = 1,
        /// <summary>
        /// Option and NonValidated have no comments of their own; their values are fixed at 2 and
        /// 3.
        /// </summary>
        Option = 2,
        NonValidated = 3,
        //a plain text field (i.e. no storage space is needed in the db)
        Linked = 4, //field value links to another field value for advanced value setting
        // free text held to a set of allowed values; its values are shown by their code
        ConstrainedText = 5,
        // values naming users: the client web API finds a value by code through the value search
        User = 6,
        // flags of a field's origin and display, above the kinds: pa a built-in field, user a
        // user-defined one, hidden a field not shown; no stored field has them
        pa = 8,
        user = 16,
        hidden = 32
    }
}
