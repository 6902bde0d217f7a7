/*
 * Byte-sized document access levels, from View (0) to FullControl (3).
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum DefaultDocumentAclType : byte
    {
        View,
        Edit,
        EditDelete,
        FullControl

    }
}
