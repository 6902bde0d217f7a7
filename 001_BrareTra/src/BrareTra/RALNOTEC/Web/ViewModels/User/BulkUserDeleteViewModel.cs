using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.User
{
    public class BulkUserDeleteViewModel
    {
        #region Attributes

        /// <summary>
        /// Users to delete
        /// </summary>
        private List<int> _usersToDelete;
            
        private bool _deleteUsers;
        private bool _removeAllUsers;
        private bool _removeAllUsersAndRelatedData;
        private bool _completed;
        private int _deletedUsers;
        private int _inactiveUsers;
        private int _failedUsers;

        #endregion

        #region Properties

        /// <summary>
        /// Setting the list also refreshes SerializedUsersIdList, so the two stay in step only when
        /// the whole list is assigned; changes made through Add or Remove are not serialized.
        /// </summary>
        public List<int> UsersToDelete
        {
            get
            {
                return _usersToDelete;
            }
            set
            {
                _usersToDelete = value;

                //PROGRAMMER: This is not very pretty, but the attached viewmodel has to be serializable and cannot have a List<Identity>
                SerializedUsersIdList = Newtonsoft.Json.JsonConvert.SerializeObject(value);
            }
        }

        /// <summary>
        /// This is the serialized version of the UsersToDelete list, highly valuable for re-populating the form if there is a validation issue
        /// </summary>
        public string SerializedUsersIdList { get; set; }

        /// <summary>
        /// The three action flags are separate bools, so a post can set more than one.
        /// </summary>
        public bool DeleteUsersWithNoJobs
        {
            get { return _deleteUsers; }
            set { _deleteUsers = value; }
        }

        public bool InactivateAllUsers
        {
            get { return _removeAllUsers; }
            set { _removeAllUsers = value; }
        }

        public bool DeleteAllUsers
        {
            get { return _removeAllUsersAndRelatedData; }
            set { _removeAllUsersAndRelatedData = value; }
        }

        /// <summary>
        /// With DeletedUsers, InactiveUsers and FailedUsers, holds the result counts to show once
        /// the action is done.
        /// </summary>
        public bool CompletedAction
        {
            get { return _completed; }
            set { _completed = value; }
        }

        public int DeletedUsers
        {
            get { return _deletedUsers; }
            set { _deletedUsers = value; }
        }

        public int InactiveUsers
        {
            get { return _inactiveUsers; }
            set { _inactiveUsers = value; }
        }

        public int FailedUsers
        {
            get { return _failedUsers; }
            set { _failedUsers = value; }
        }

        #endregion
    }
}
