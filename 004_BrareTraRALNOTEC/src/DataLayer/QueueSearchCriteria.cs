/*
 * Holds queue search filters as plain get/set properties over private fields, with no checks or
 * derived values. QueueType is nullable, while the other value fields fall back to their type
 * defaults when unset.
 */
using BrareTra.RALNOTEC.Models;

using System;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class QueueSearchCriteria
    {
        private int mQueueServerId;
        public int QueueServerId
        {
            get { return mQueueServerId; }
            set { mQueueServerId = value; }
        }

        /// <summary>
        /// Null until assigned, unlike the server id, which reads as zero when never set.
        /// </summary>
        private Nullable<PAQueueType> mQueueType;
        public Nullable<PAQueueType> QueueType
        {
            get { return mQueueType; }
            set { mQueueType = value; }
        }

        private string mSearchFor;
        public string SearchFor
        {
            get { return mSearchFor; }
            set { mSearchFor = value; }
        }

        /// <summary>
        /// Defaults to false when not assigned.
        /// </summary>
        private bool mOffLineOnly;
        public bool OffLineOnly
        {
            get { return mOffLineOnly; }
            set { mOffLineOnly = value; }
        }

        private QueueSearchGoogleOption mGoogleRegistered;
        public QueueSearchGoogleOption GoogleRegistered
        {
            get { return mGoogleRegistered; }
            set { mGoogleRegistered = value; }
        }

        /// <summary>
        /// Unset dates read as DateTime.MinValue, and nothing here checks that the start precedes
        /// the end.
        /// </summary>
        private DateTime mDateModifiedStart;
        public DateTime DateModifiedStart
        {
            get { return mDateModifiedStart; }
            set { mDateModifiedStart = value; }
        }

        private DateTime mDateModifiedEnd;
        public DateTime DateModifiedEnd
        {
            get { return mDateModifiedEnd; }
            set { mDateModifiedEnd = value; }
        }
    }
}
