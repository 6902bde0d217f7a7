using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Represents the Device model from the RALNOTEC Remote Gateway.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public string Location { get; set; }
        /// <summary>
        /// Gets or sets the capability.
        /// </summary>
        /// <value>The capability.</value>
        public string Capability { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Device"/> is disabled.
        /// </summary>
        /// <value><c>true</c> if disabled; otherwise, <c>false</c>.</value>
        public bool Disabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Device"/> is secure.
        /// </summary>
        /// <value><c>true</c> if secure; otherwise, <c>false</c>.</value>
        public bool Secure { get; set; }

        /// <summary>
        /// Converts an instance of the Device object to a string.
        /// </summary>
        /// <returns>The name of the device.</returns>
        public override string ToString()
        {
            // Lists and bindings that call ToString show the device name. If Name was never set,
            // this returns null rather than an empty string.
            return Name;
        }

        /// <summary>
        /// Serializes the current object to a string.
        /// </summary>
        /// <returns>The serialized device.</returns>
        public string Serialize()
        {
            // Json.NET writes every public property under its own name with default settings.
            // Renaming or removing a property changes the stored text, and DeSerialize can no
            // longer read older strings for that field.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Creates a Device from its serialized form.
        /// </summary>
        /// <param name="serialized">The serialized device.</param>
        /// <returns>The device.</returns>
        public static Device DeSerialize(string serialized)
        {
            // JSON keys with no matching property are ignored. Missing keys leave the property at
            // its default: null for strings, false for Disabled and Secure. The text "null" yields
            // null, and a null argument throws.
            return JsonConvert.DeserializeObject<Device>(serialized);
        }
    }
}
