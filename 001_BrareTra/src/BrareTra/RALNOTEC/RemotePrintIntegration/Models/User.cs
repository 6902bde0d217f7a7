/*
 * Holds a user's email, id and disabled flag, and turns them into JSON text and back with
 * JavaScriptSerializer.
 */
using System.Web.Script.Serialization;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Models
{
    public class User
    {
        public string Email { get; set; }

        public string Id { get; set; }

        public bool Disabled { get; set; }

        public override string ToString()
        {
            // Returns null when Email is unset.
            return this.Email;
        }

        public string Serialize()
        {
            JavaScriptSerializer j = new JavaScriptSerializer();
            return j.Serialize(this);
        }

        public static User DeSerialize(string serialized)
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Properties absent from the JSON keep their defaults: null strings and Disabled
            // false.
            return js.Deserialize<User>(serialized);

        }
    }

}
