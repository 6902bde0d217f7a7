using System;
using System.Linq;
using BrareTra.Enums;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DBMigrationWizard.Services
{
    /// <summary>
    /// Carries a readable message, and optionally the id of the object whose migration failed, for
    /// display to the user.
    /// </summary>
    internal class MigrationException : Exception
    {
        private int _objectId;
        private readonly string _message;

        /// <summary>
        /// Used when there is no validation result; ObjectId stays 0 here.
        /// </summary>
        public MigrationException(string message)
        {
            _message = message;
        }

        /// <summary>
        /// Custom migration exception
        /// </summary>
        public MigrationException(string errorFormat, ValidateResult result, int objectId = 0)
        {
            var errorMessage = LocHelpers.FormatError(result.Errors);
            // The format string receives three arguments: {0} is the object id, {1} the field in
            // error from the result and {2} the error text, e.g. "Object {0} ({1}): {2}" with id 7
            // gives "Object 7 (Name): " followed by the error text.
            _message = string.Format(errorFormat, objectId, result.Errors.FirstOrDefault()?.Field, errorMessage);
            ObjectId = objectId;
        }

        public int ObjectId
        {
            get
            {
                return _objectId;
            }
            private set { _objectId = value; }
        }

        /// <summary>
        /// Returns the stored text because the base constructor is never given the message.
        /// </summary>
        public override string Message
        {
            get { return _message; }
        }
    }
}
