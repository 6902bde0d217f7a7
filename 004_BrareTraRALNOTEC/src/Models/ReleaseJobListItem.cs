/*
 * Describes one released print job as a flat model: its identifiers, document name, who released
 * it, and the queue, spool and server it went to, plus its release status, date and page count.
 * Each value has a private field next to a public read-write property. Every accessor and the
 * constructor are marked NoInlining, so each one stays a separate call.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using BrareTra.RALNOTEC.Services;
using BrareTra.RALNOTEC.WCF;

using LogicArts.Utilities;

#endregion

namespace BrareTra.RALNOTEC.Models
{
    public class ReleaseJobListItem
    {
        /// <summary>
        /// A job has two identifiers of different types: JobIdentifier is a Guid, while
        /// ReleaseJobId is an int.
        /// </summary>
        Guid _JobIdentifier;
        public Guid JobIdentifier { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(Guid); } [MethodImpl(MethodImplOptions.NoInlining)] set{} }

        int _ReleaseJobId;
        public int ReleaseJobId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }


        string _DocumentName = null;
        public string DocumentName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The releasing user and the target queue each appear twice, once as a numeric id and once
        /// as a display string in ReleasedBy or ReleasedTo. The string fields start as null.
        /// </summary>
        int _ReleasedByUserId;
        public int ReleasedByUserId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        string _ReleasedBy = null;
        public string ReleasedBy { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        int _ReleasedToQueueId;
        public int ReleasedToQueueId { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        string _ReleasedTo = null;
        public string ReleasedTo { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        FenvoVoJobStatus _ReleaseStatus;
        public FenvoVoJobStatus ReleaseStatus { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(FenvoVoJobStatus); } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        /// <summary>
        /// The spool name and the print server are kept as separate strings, so a job's destination
        /// takes both of them.
        /// </summary>
        string _ReleasedToPrintSpoolName = null;
        public string ReleasedToPrintSpoolName { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        string _ReleasedToPrintServer = null;
        public string ReleasedToPrintServer { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } [MethodImpl(MethodImplOptions.NoInlining)] set { } }

        /// <summary>
        /// The default for ReleaseDate, default(DateTime), is DateTime.MinValue.
        /// </summary>
        DateTime _ReleaseDate;
        public DateTime ReleaseDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(DateTime); } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        int _TotalPages;
        public int TotalPages { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } [MethodImpl(MethodImplOptions.NoInlining)] set {} }

        /// <summary>
        /// This public parameterless constructor lets a serializer create an instance first and
        /// then set its properties one at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReleaseJobListItem()
        {
        }
    }
}
