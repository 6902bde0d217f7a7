/*
 * Carries a client's logo image bytes together with its name and an optional last-change time, and
 * exposes fixed static limits for logo height, width and file size.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
    public class ClientLogo
    {
        #region Members

        private byte[] _Logo;
        private string _Name;
        private DateTime? _LastChanged;

        #endregion // Members


        #region Properties

        public byte[] Logo
        {
            get { return _Logo; }
            set { _Logo = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public DateTime? LastChanged
        {
            get { return _LastChanged; }
            set { _LastChanged = value; }
        }

        /// <summary>
        /// The limits are constants returned on every read: height 140, width 180 and file size 2;
        /// nothing in this class enforces them.
        /// </summary>
        public static int MaxHeight
        {
            get { return 140; }
        }

        public static int MaxWidth
        {
            get { return 180; }
        }

        public static int MaxFileSize
        {
            get { return 2; }
        }

        #endregion // Properties
    }
}
