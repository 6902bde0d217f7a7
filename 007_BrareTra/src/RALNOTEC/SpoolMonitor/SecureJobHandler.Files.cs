namespace BrareTra.RALNOTEC.SpoolMonitor
{
    using System.IO;
    using System.Xml.Serialization;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// A held job's control file and job file: its print settings and its data file as XML.
    /// </summary>
    partial class SecureJobHandler
    {
        private string CreateControlFile(SecureJobFormData formData)
        {
            return ToXml(formData);
        }

        private string CreateJobFile(SecureJobFileData fileData)
        {
            return ToXml(fileData);
        }

        private static string ToXml<T>(T toWrite)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, toWrite);
                return writer.ToString();
            }
        }
    }
}
