using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Represents the Organization model from the RALNOTEC Remote Gateway.
    /// </summary>
    public class Organization
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City { get; set; }
        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        /// <value>The region.</value>
        public string Region { get; set; }
        /// <summary>
        /// Gets or sets the sub region.
        /// </summary>
        /// <value>The sub region.</value>
        public string SubRegion { get; set; }
        /// <summary>
        /// Gets or sets the license.
        /// </summary>
        /// <value>The license.</value>
        public string License { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Organization"/> is disabled.
        /// </summary>
        /// <value><c>true</c> if disabled; otherwise, <c>false</c>.</value>
        public bool Disabled { get; set; }
        /// <summary>
        /// Converts an instance of the Organization object to a string.
        /// </summary>
        /// <returns>The name of the organization.</returns>
        public override string ToString()
        {
            // Lists and bindings show the organization name. If Name was never set, this returns
            // null.
            return Name;
        }

        /// <summary>
        /// Serializes the current object to a string.
        /// </summary>
        /// <returns>The serialized organization.</returns>
        public string Serialize()
        {
            // All seven public properties go into the JSON under their own names. Renaming one
            // changes the format that DeSerialize must read back.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Creates an Organization from its serialized form.
        /// </summary>
        /// <param name="serialized">The serialized organization.</param>
        /// <returns>The organization.</returns>
        public static Organization DeSerialize(string serialized)
        {
            // Missing keys leave defaults: null strings and Disabled false. Unknown keys are
            // ignored, and the text "null" returns null.
            return JsonConvert.DeserializeObject<Organization>(serialized);
        }
    }
}
