
/*
 * Holds logo image bytes for email, set only through the constructor, so the parameterless
 * constructor leaves LogoData null.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class EmailLogo
    {
        /// <summary>
        /// These size limits are constants only, and this class never checks LogoData against them.
        /// </summary>
        public const int MaxWidth = 190;
        public const int MaxHeight = 50;

        private readonly byte[] _logoData;

        public EmailLogo()
        {
            
        }

        public EmailLogo(byte[] logoData)
        {
            _logoData = logoData;
        }

        public byte[] LogoData
        {
            get { return _logoData; }
        }

        /// <summary>
        /// The id a mail's HTML links the logo by (cid:logo).
        /// </summary>
        public string ContentId => "logo";

        public bool IsDefault
        {
            get 
            { 
                return true;
            }
        }
    }
}
