namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A card a signed-in user registers to himself, with the PIN password that goes with it
    /// (client web API: POST printapi/users/registercard).
    /// </summary>
    public class CardCredentials
    {
        public string UserCard { get; set; }

        public string Password { get; set; }
    }
}
