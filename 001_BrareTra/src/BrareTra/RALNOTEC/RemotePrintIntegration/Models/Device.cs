using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Default Json.NET settings are used, so property names are the JSON keys, and renaming a
    /// property changes the wire format.
    /// </summary>
    public class Device
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Location { get; set; }
        public string Capability { get; set; }
        public bool Disabled { get; set; }
        public bool Secure { get; set; }
        
        /// <summary>
        /// Override the Model object ToString to simply return the name of the device
        /// </summary>
        public override string ToString()
        {
            // May return null when Name is unset.
            return this.Name;
        }

        /// <summary>
        /// Serializes the Model object into a Json string
        /// </summary>
        /// <returns>Json string representation of this object</returns>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// DeSerializes a Json string into a Model object
        /// </summary>
        /// <param name="serialized">Json string</param>
        /// <returns>(Model) message</returns>
        public static Device DeSerialize(string serialized)
        {
            // The JSON text "null" yields a null Device, while a null argument throws
            // ArgumentNullException.
            return JsonConvert.DeserializeObject<Device>(serialized);
        }
    }

    /// <summary>
    /// Only has a Serialize method, so it is only ever turned into JSON here.
    /// </summary>
    public class DeviceAccess
    {
        public string UserEmail { get; set; }
        public string DeviceName { get; set; }
        
        /// <summary>
        /// Serializes the Model object into a Json string
        /// </summary>
        /// <returns>Json string representation of this object</returns>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
