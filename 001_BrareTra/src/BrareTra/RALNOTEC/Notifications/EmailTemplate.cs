/*
 * Loads notification mail templates from XML resources embedded in an assembly and fills in their
 * placeholders. EmailTemplateManager finds the resource for a notification type and deserializes
 * it into an EmailTemplate. Callers set each EmailVariable's Value, either through SetVariable or
 * directly. SubjectWithVariables and BodyWithVariables then substitute those values into the text
 * again on every read. A freshly loaded template has every Value null, because values are never
 * read from the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Notifications
{
    public class EmailVariable
    {
        #region Properties

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Excluded from the XML, so a loaded variable starts as null, which FormatString turns
        /// into an empty string.
        /// </summary>
        [XmlIgnore]
        public string Value { get; set; }

        #endregion
    }

    [XmlRoot("Email")]
    public class EmailTemplate
    {
        #region Constructors

        public EmailTemplate()
        {
            EmailVariables = new List<EmailVariable>();
            Subject = string.Empty;
            Body = string.Empty;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets only the first variable whose name contains the given text, ignoring case, so
        /// "user" would also match "$$UserName". When nothing matches, the call changes nothing.
        /// </summary>
        public void SetVariable(string name, string value)
        {
            if (EmailVariables != null)
            {
                var foundEmailVariable = EmailVariables.FirstOrDefault(variable => variable.Name.ToLower().Contains(name.ToLower()));
                if (foundEmailVariable != null)
                {
                    foundEmailVariable.Value = value;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Replaces every occurrence of each variable name with its value, in list order, and a
        /// variable with no value simply removes its name. Example: "Hi $$UserName" with $$UserName
        /// set to "Ann" gives "Hi Ann".
        /// </summary>
        private string FormatString(string value)
        {
            if (EmailVariables != null)
            {
                foreach (var emailVar in EmailVariables)
                {
                    value = value.Replace(emailVar.Name, (emailVar.Value ?? string.Empty));
                }
            }

            return value;
        }

        #endregion

        #region Properties

        public List<EmailVariable> EmailVariables { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        [XmlIgnore]
        public string Style { get; set; }

        public string SubjectWithVariables => FormatString(Subject);

        public string BodyWithVariables => FormatString(Body);

        /// <summary>
        /// The body the mail sender sends: its variables filled in.
        /// </summary>
        [XmlIgnore]
        public string BodyText => BodyWithVariables;

        #endregion
    }

    internal abstract class EmailTemplateManager
    {
        public static EmailTemplate GetTemplate(PANotificationType notifyType)
        {
            // This is the assembly of the method that called GetTemplate, and its embedded
            // resources are the ones searched.
            var assembly = Assembly.GetCallingAssembly();
            var resourceFilename = $"BrareTra.RALNOTEC.EmailTemplates.{notifyType}.xml";
            var stream = assembly.GetManifestResourceStream(resourceFilename);
            var resources = assembly.GetManifestResourceNames();
            // Falls back to any resource ending in ".{type}.xml", ignoring case, so a template
            // under another namespace prefix is still found.
            if (stream == null)
            {
                var foundResource = resources.FirstOrDefault(name => name.EndsWith($".{notifyType}.xml", StringComparison.OrdinalIgnoreCase));
                if (foundResource != null)
                {
                    stream = assembly.GetManifestResourceStream(foundResource);
                }
            }

            if (stream == null)
            {
                return null;
            }

            using (stream)
            {
                var serializer = new XmlSerializer(typeof(EmailTemplate));
                return serializer.Deserialize(stream) as EmailTemplate;
            }
        }
    }
}
