using System;
using AutoMapper;
using BrareTra.RALNOTEC.DataLayer.Entities.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Provides the criteria to be used in the sharepoint queue entity search
    /// </summary>
    public class QueueSearchCriteria
    {
        #region Properties


        /// <summary>
        /// Unlike QueueType, the server id is not nullable, so an unset server reads as zero.
        /// </summary>
        private int _queueServerId;
        private PAQueueType? _queueType;

        private string _searchFor;
        /// <summary>
        /// The field and property are named OffLineOnly while the summary speaks of including
        /// offline queues; the name and summary do not say the same thing.
        /// </summary>
        private bool _offLineOnly;
        private QueueSearchGoogleOption _googleRegistered;
        /// <summary>
        /// Both dates are non-nullable, so an unset bound is DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _dateModifiedStart;
        private DateTime _dateModifiedEnd;

        /// <summary>
        /// The id of the server to target in the search
        /// </summary>
        public int QueueServerId
        {
            get => _queueServerId;
            // Plain int with no null state, so zero is what an unset server id reads as.
            set => _queueServerId = value;
        }

        /// <summary>
        /// The queue type to search for
        /// </summary>
        public PAQueueType? QueueType
        {
            get => _queueType;
            set => _queueType = value;
        }

        /// <summary>
        /// Used to search excess fields for a supplied text
        /// </summary>
        public string SearchFor
        {
            get => _searchFor;
            set => _searchFor = value;
        }

        /// <summary>
        /// Determines if the search should include off line queues
        /// </summary>
        public bool OffLineOnly
        {
            get => _offLineOnly;
            // Defaults to false when not set.
            set => _offLineOnly = value;
        }

        /// <summary>
        /// Determines the google cloud print status to use in search criteria
        /// </summary>
        public QueueSearchGoogleOption GoogleRegistered
        {
            get => _googleRegistered;
            // A non-nullable enum, so when unset it takes its zero member, not null.
            set => _googleRegistered = value;
        }


        /// <summary>
        /// A host date start range of date modified for the queue
        /// </summary>
        public DateTime DateModifiedStart
        {
            get => _dateModifiedStart;
            set => _dateModifiedStart = value;
        }

        /// <summary>
        /// A host date end rnage of date modified for the queue
        /// </summary>
        public DateTime DateModifiedEnd
        {
            get => _dateModifiedEnd;
            set => _dateModifiedEnd = value;
        }
        #endregion
    }



}
