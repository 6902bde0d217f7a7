/*
 * Maps a copy-audit copier between its device record and this richer model. MapFromDevice
 * deserializes the record's Config bytes as XML into a Copier, or starts a blank one when Config
 * is null or empty, then overwrites DeviceId, Name and ReportAsPrinterId from the record's own
 * fields. MapToDevice serializes this object back into Config and copies the terminal into both
 * Host and CopierKey. Validate and FindActivity only read the activity list, and both treat a null
 * list as empty. One static XmlSerializer serves both mapping directions.
 */
using BrareTra.RALNOTEC.ActivityServices.Services.CopyAuditLists;
using BrareTra.RALNOTEC.Admin.Services.Admin.AdminLists;
using BrareTra.RALNOTEC.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    public class Copier : IModelValidate
    {
        #region Constructors

        /// <summary>
        /// Leaves every field at its default; XmlSerializer needs this public parameterless
        /// constructor, and MapFromDevice also uses it when Config is empty.
        /// </summary>
        public Copier()
        {

        }

        #endregion

        #region Properties

        private int deviceId = default(int); public int DeviceId { get { return deviceId; } set { deviceId = value; } }
        private string terminal = default(string); public string Terminal { get { return terminal; } set { terminal = value; } }
        private string name = default(string); public string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// 0 stands for no report-as printer: MapFromDevice turns a null record value into 0, and
        /// MapToDevice turns 0 back into null.
        /// </summary>
        private int reportAsPrinterId = default(int); public int ReportAsPrinterId { get { return reportAsPrinterId; } set { reportAsPrinterId = value; } }
        private int globalInactivity = default(int); public int GlobalInactivity { get { return globalInactivity; } set { globalInactivity = value; } }
        private List<Activity> activities = default(List<Activity>); public List<Activity> Activities { get { return activities; } set { activities = value; } }
        private List<int> restrictions = default(List<int>); public List<int> Restrictions { get { return restrictions; } set { restrictions = value; } }
        private bool restrictionsAllow = default(bool); public bool RestrictionsAllow { get { return restrictionsAllow; } set { restrictionsAllow = value; } }

        #endregion

        #region Methods

        public BrareTra.RALNOTEC.Models.ValidateResult Validate()
        {
            var result = new BrareTra.RALNOTEC.Models.ValidateResult();
            // A null activity list yields an empty result instead of throwing.
            foreach (var activity in activities ?? new List<Activity>())
                result.Merge(activity.Validate());
            return result;
        }

        public Activity FindActivity(ActivityTypes activityType)
        {
            // Returns the first activity of that type, or null when none matches or the list is
            // null.
            return activities == null ? null : activities.Find(a => a.ActivityType == activityType);
        }

        public static Copier MapFromDevice(BrareTra.RALNOTEC.Models.Copier device)
        {
            // the terminal, activities and restrictions are kept as XML in the record's Config
            var copier = device.Config == null || device.Config.Length == 0 ? new Copier()
                : (Copier)Serializer.Deserialize(new MemoryStream(device.Config));
            // These overwrite whatever the XML held, so the record's own fields win over the
            // copies stored in Config.
            copier.DeviceId = device.DeviceId;
            copier.Name = device.Name;
            copier.ReportAsPrinterId = device.ReportAsPrinterId ?? 0;
            return copier;
        }

        public BrareTra.RALNOTEC.Models.Copier MapToDevice()
        {
            var config = new MemoryStream();
            Serializer.Serialize(config, this);
            // For example, a ReportAsPrinterId of 7 is written as 7, while 0 is written as null.
            return new BrareTra.RALNOTEC.Models.Copier
            {
                DeviceId = deviceId,
                Name = name,
                Host = terminal,
                ReportAsPrinterId = reportAsPrinterId == 0 ? (int?)null : reportAsPrinterId,
                CopierType = PACopierType.CopyAudit,
                CopierKey = terminal,
                Config = config.ToArray()
            };
        }

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Copier));

        #endregion 

    }
}
