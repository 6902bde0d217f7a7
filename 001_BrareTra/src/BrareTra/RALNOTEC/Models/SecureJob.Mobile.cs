/*
 * Adds to SecureJob the members a mobile submission carries. The first four are aliases that read
 * and write stored members (SubmittedFrom, TotalPageCount, SubmittedToQueueId, JobIdentifier), so
 * setting either name changes the same value. The remaining members are NotMapped and exist only
 * on the object.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A mobile app's submission (MobileJobsController): the stored members under the names it
    /// sets, and what it carries besides (not stored).
    /// </summary>
    public partial class SecureJob
    {
        [NotMapped] public string ClientComputer { get { return SubmittedFrom; } set { SubmittedFrom = value; } }
        [NotMapped] public int PagesPrinted { get { return TotalPageCount; } set { TotalPageCount = value; } }
        [NotMapped] public int ServerQueueID { get { return SubmittedToQueueId; } set { SubmittedToQueueId = value; } }
        [NotMapped] public Guid Guid { get { return JobIdentifier; } set { JobIdentifier = value; } }
        [NotMapped] public string EmailAddress { get; set; }
        [NotMapped] public int JobSaveError { get; set; }
        /// <summary>
        /// Document holds the submitted file's bytes and is left out of JSON output by JsonIgnore.
        /// The other unstored members still serialize.
        /// </summary>
        [NotMapped, Newtonsoft.Json.JsonIgnore] public byte[] Document { get; set; }
        [NotMapped] public string FileExtension { get; set; }
        [NotMapped] public string ClientApplication { get; set; }
        [NotMapped] public Guid MobileGUID { get; set; }
        [NotMapped] public Guid UserGuid { get; set; }
        [NotMapped] public bool PushJobToQueue { get; set; }
        [NotMapped] public bool ReleaseImmediately { get; set; }
        [NotMapped] public string PlatformVersion { get; set; }
        [NotMapped] public string ClientVersion { get; set; }
        [NotMapped] public string ClientOS { get; set; }
        [NotMapped] public string MobileDeviceName { get; set; }
        [NotMapped] public string MobileDeviceType { get; set; }
        [NotMapped] public string ReleaseInitiator { get; set; }
        [NotMapped] public FenvoVoJobResult ReleaseImmediatelyResult { get; set; }
    }
}
