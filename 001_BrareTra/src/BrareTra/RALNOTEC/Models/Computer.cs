using System;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Model of a computer.
    /// </summary>
    public class Computer
    {
        #region Private Data Members

        /// <summary>
        /// Plain data holder with no validation; every property reads and writes its backing field
        /// directly.
        /// </summary>
        private int _Computer_id;
        private string _Name;
        private string _ClientVersion;
        /// <summary>
        /// LastActivity and DateModified are non-nullable, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime _LastActivity;
        /// <summary>
        /// The authentication and disconnect options hold the last choices made from the lists the
        /// server provides.
        /// </summary>
        private PAAuthenticationOption _AuthOption;
        private PADisconnectedOption _DisconnectedOption;
        private bool _DisableAutoUpdate;
        private DateTime _DateModified;
        private string _UserModified;
        /// <summary>
        /// Static default computer shared by all instances; this class never reads or assigns it
        /// itself.
        /// </summary>
        private static Computer _DefaultComputer;

        #endregion Private Data Members

        #region Public Attributes

        /// <summary>
        /// Stores an assigned value identifying a computer.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ComputerId
        {
            // Zero is the default id of a new instance until one is assigned.
            get { return this._Computer_id; }
            set { this._Computer_id = value; }
        }

        /// <summary>
        /// Stores a user defined value identifying a computer.
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        /// <summary>
        /// Stores the client version of BrareTra server last used by a computer.
        /// </summary>
        public string ClientVersion
        {
            get { return this._ClientVersion; }
            set { this._ClientVersion = value; }
        }

        /// <summary>
        /// Stores the date of the last time BrareTra server was used.
        /// </summary>
        public DateTime LastActivity
        {
            get { return this._LastActivity; }
            set { this._LastActivity = value; }
        }

        /// <summary>
        /// Stores the last authenication option selected by the user from the list provided by the BrareTra Server.
        /// </summary>
        public PAAuthenticationOption AuthOption
        {
            get { return this._AuthOption; }
            set { this._AuthOption = value; }
        }

        /// <summary>
        /// Stores the last disconnect option selected by the user from the list provided by the BrareTra Server.
        /// </summary>
        public PADisconnectedOption DisconnectedOption
        {
            get { return this._DisconnectedOption; }
            set { this._DisconnectedOption = value; }
        }

        /// <summary>
        /// Indicates whether automatic client updates are disabled for this computer.
        /// </summary>
        public bool DisableAutoUpdate
        {
            get { return this._DisableAutoUpdate; }
            set { this._DisableAutoUpdate = value; }
        }

        /// <summary>
        /// Date when the computer was last modified.
        /// </summary>
        public DateTime DateModified
        {
            get { return this._DateModified; }
            set { this._DateModified = value; }
        }

        /// <summary>
        /// Identifies the user ID of the last user to modify the computer.
        /// </summary>
        public string UserModified
        {
            get { return this._UserModified; }
            set { this._UserModified = value; }
        }

        /// <summary>
        /// The key as the repository's queries read it (the ComputerId column), and the client version
        /// under the name the repository writes it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("ComputerId")]
        public int Id { get { return ComputerId; } set { ComputerId = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string StitchLastClient { get { return ClientVersion; } set { ClientVersion = value; } }

        /// <summary>
        /// A legacy (PA6) workstation as its migration reads it (ComputerMigrator): its ID there, its
        /// options and last transaction under their old names, and what a computer here keeps no
        /// column for (card, employee id, location, logging, PIN, sequence number).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public PAAuthenticationOption AuthenticationID { get { return AuthOption; } set { AuthOption = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public PADisconnectedOption DisconnectedID { get { return DisconnectedOption; } set { DisconnectedOption = value; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public DateTime? LastTransaction { get { return LastActivity; } set { LastActivity = value ?? DateTime.Now; } }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string CardNumber { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string EmployeeID { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Location { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int LoggingID { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string PIN { get; set; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string SequenceNumber { get; set; }

        #endregion Public Attributes
    }
}
