/*
 * Formats of a secure job's data, from raw and compressed raw to document and image types.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PASecureJobDataType
    {
        Unknown = 0,
        Raw,
        RawCompressed,
        PDF,
        XPS,
        DriverXPS,
        JPG,
        PNG,
        Office,
        EMF
    }
}
