/*
 * Settings type that validates itself, round-trips through XML with a version, and copies itself.
 */
namespace BrareTra.RALNOTEC.Models
{
    public interface ISettingsBlob<T> : IModelValidate where T : class, new()
    {
        T FromXml(string xml);
        string ToXml();
        int XmlVersion { get; set; }
        bool XmlForceUpdate { get; }
        T Copy();
    }
}
