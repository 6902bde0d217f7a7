/*
 * Carries a person's id and email address as two string properties.
 */
namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GooglePersonResponse
    {
        public string id { get; set; }
        public string email { get; set; }
    }
}
