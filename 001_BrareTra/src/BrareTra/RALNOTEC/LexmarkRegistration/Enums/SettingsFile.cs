/*
 * Fixed set of settings-file kinds: the private constructor limits instances to the two static
 * fields, and ToString returns the keyword each one holds.
 */
namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    public class SettingsFile 
    {
    
        public static SettingsFile ESF = new SettingsFile("ESF");
        public static SettingsFile AUTH = new SettingsFile("AUTH");
    
        string keyword;

        SettingsFile(string typeKeyWord)
        {
            keyword = typeKeyWord;
        }

        public override string ToString()
        {
            return keyword;
        }
    }
}
