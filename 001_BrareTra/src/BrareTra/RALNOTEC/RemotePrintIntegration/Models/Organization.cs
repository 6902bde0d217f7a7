using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    /// <summary>
    /// Uses the same default JSON mapping as Device, so property names are the JSON keys. Region
    /// and SubRegion match the values VaultRequest sends.
    /// </summary>
    public class Organization
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string SubRegion { get; set; }
        public string License { get; set; }
        public bool Disabled { get; set; }

        /// <summary>
        /// Override the Model object ToString to simply return the name of the organization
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
        public static Organization DeSerialize(string serialized)
        {
            // The JSON text "null" yields null, while a null argument throws
            // ArgumentNullException.
            return JsonConvert.DeserializeObject<Organization>(serialized);
        }
    }
}
