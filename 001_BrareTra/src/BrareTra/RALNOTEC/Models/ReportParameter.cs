using System.Collections.Generic;
using System.Resources;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The various types of report parameter
    /// </summary>
    public partial class ReportParameter:IModelValidate
    {
        /// <summary>
        /// Generates the parameter list.
        /// </summary>
        /// <returns>The parameter list.</returns>
        public virtual List<KeyValuePair<string, object>> GenerateParameterList() { return new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(Name, Value) }; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The clone.</returns>
        public virtual ReportParameter Clone() { return (ReportParameter)MemberwiseClone(); }

        /// <summary>
        /// Used only through the protected ResourceManager property; GetLocalizedElement reads from
        /// it.
        /// </summary>
        ResourceManager resourceManager;
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameter"/> class.
        /// </summary>
        /// <param name="resourceManager">The resource manager.</param>
        public ReportParameter(ResourceManager resourceManager)
        {
            // Stored as given; a null manager is not rejected here, but any later localized lookup
            // depends on it.
            ResourceManager = resourceManager;
        }

        string key;
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key
        {
            set { key = value; }
            get { return key; }
        }
        private ReportParameterKind parameterType;
        /// <summary>
        /// Gets or sets the type of the parameter.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public ReportParameterKind ParameterType
        {
            set { parameterType = value; }
            get { return parameterType; }
        }

        string name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        private bool isLocalized;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is localized.
        /// </summary>
        /// <value><c>true</c> if this instance is localized; otherwise, <c>false</c>.</value>
        public bool IsLocalized
        {
            set { isLocalized = value; }
            get { return isLocalized; }
        }
        /// <summary>
        /// Readonly and always false in this base; only an override of HasEditor can report true.
        /// </summary>
        private readonly bool hasEditor = false;
        /// <summary>
        /// Gets a value indicating whether this instance has editor.
        /// </summary>
        /// <value><c>true</c> if this instance has editor; otherwise, <c>false</c>.</value>
        public virtual bool HasEditor
        {
            get { return hasEditor; }
        }

        /// <summary>
        /// Gets the name of the localized.
        /// </summary>
        /// <value>The name of the localized.</value>
        public string LocalizedName
        {
            // Looks the name up as a resource key; when the manager holds no entry for it,
            // ResourceManager.GetString returns null rather than the raw name.
            get { return GetLocalizedElement(Name); }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>The Validation result.</returns>
        public virtual ValidateResult Validate()
        {
            // The base accepts every parameter; subclasses override this to add their own checks.
            return new ValidateResult();
        }

        /// <summary>
        /// Merges the specified source parameter.
        /// </summary>
        /// <param name="sourceParameter">The source parameter.</param>
        public virtual void Merge(ReportParameter sourceParameter)
        {
        }

        /// <summary>
        /// Formats the error.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The end result.</returns>
        protected string FormatError(string message, params object[] parameters)
        {
            // The message is filled with the given arguments.
            return string.Format(message, parameters);
        }

        /// <summary>
        /// Gets the localized element.
        /// </summary>
        /// <param name="lookupValue">The lookup value.</param>
        /// <returns>The end result.</returns>
        protected string GetLocalizedElement(string lookupValue)
        {
            // Throws ArgumentNullException when lookupValue is null, so a parameter whose Name is
            // unset cannot be localized.
            return ResourceManager.GetString(lookupValue);
        }
        /// <summary>
        /// Gets or sets the resource manager.
        /// </summary>
        /// <value>The resource manager.</value>
        protected ResourceManager ResourceManager
        {
            set { resourceManager = value; }
            get { return resourceManager; }
        }
    }
}
