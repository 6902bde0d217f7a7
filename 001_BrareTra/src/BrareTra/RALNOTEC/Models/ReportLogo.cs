namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Bytes and size limits and track if user has modified from default value
    /// </summary>
    public class ReportLogo
    {
        /// <summary>
        /// Used if _logoData is null or empty
        /// </summary>
        public const int MaxWidth = 356;

        /// <summary>
        /// Used if _logoData is null or empty
        /// </summary>
        public const int MaxHeight = 76;

        /// <summary>
        /// A null array stays null when the parameterless constructor is used, so such a logo is
        /// always a default.
        /// </summary>
        private readonly byte[] _logoData;

        /// <summary>
        /// Default ctor for TR
        /// </summary>
        public ReportLogo()
        {
        }

        /// <summary>
        /// Normal ctor - assign byte buffer
        /// </summary>
        /// <param name="logoData"></param>
        public ReportLogo(byte[] logoData)
        {
            // The caller's array is stored without a copy. Later changes to that array show
            // through LogoData and IsDefault.
            _logoData = logoData;
        }

        /// <summary>
        /// Is this logo a default?
        /// </summary>
        public bool IsDefault
        {
            // A null array and a zero-length array are both treated as the default logo.
            get { return (_logoData == null) || (_logoData.Length == 0); }
        }

        /// <summary>
        /// The logo byte data
        /// </summary>
        public byte[] LogoData
        {
            // Returns the stored array itself, which may be null.
            get { return _logoData; }
        }

    }
}
