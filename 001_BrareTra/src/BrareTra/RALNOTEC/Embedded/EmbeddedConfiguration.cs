/*
 * Holds the embedded copier settings that each device subclass specializes, with virtual
 * capability switches that allow everything by default. Restrictions and limits go in and out
 * through a BasicRulesOwner, and missing collections are created on demand so callers get non-null
 * lists. Validate rejects duplicate activities and duplicate restriction pairs. Serialize and
 * Deserialize round-trip the settings as XML using the runtime subclass type, so Deserialize must
 * be called on an instance of the same subclass that produced the bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using BrareTra.RALNOTEC.Models;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Embedded
{
    [Serializable]
    public abstract class EmbeddedConfiguration : IModelValidate
    {
        public abstract PACopierType Type { get; }

        public CopierAuthOption AuthOption { get; set; }
        public PromptSettings PromptSettings { get; set; }
        public bool ReleaseAuto { get; set; }
        public ReleaseSortOption ReleaseListOrder { get; set; }
        public List<Activity> Activities { get; set; }
        public List<Restriction> Restrictions { get; set; }
        public LimitSettings LimitSettings { get; set; }

        /// <summary>
        /// Returns null when there is no activity list or no entry matches; if an activity type
        /// appears twice, the first in list order wins.
        /// </summary>
        public Activity FindActivity(ActivityTypes activityType)
        {
            if (Activities == null)
                return null;

            return Activities.FirstOrDefault(a => a.ActivityType == activityType);
        }

        public virtual bool CanRestrictFunctions
        {
            get { return true; }
        }

        public virtual bool SupportsLimits
        {
            get { return true; }
        }

        public virtual List<RestrictionFunctionType> SupportedRestrictions
        {
            get
            {
                // The default allows every RestrictionFunctionType, and each call builds a fresh
                // list, so subclasses can filter it without affecting the base.
                return Enum.GetValues(typeof(RestrictionFunctionType)).Cast<RestrictionFunctionType>().ToList();
            }
        }

        public virtual bool CanRestrictBW(ActivityTypes activityType)
        {
            return true;
        }

        public virtual bool CanRestrictColor(ActivityTypes activityType)
        {
            return true;
        }

        public virtual List<CopierAuthOption> SupportedAuthOptions
        {
            get
            {
                return Enum.GetValues(typeof(CopierAuthOption)).Cast<CopierAuthOption>().ToList();
            }
        }

        public bool RequirePassword { get; set; }
        public bool AllowNetworkLoginFallback { get; set; }
        public bool AllowCardRegistration { get; set; }
        public string Domains { get; set; }

        /// <summary>
        /// Missing collections are created first so LimitSettings.Limits can be read without a null
        /// check; the returned object holds the same list references, so changing them changes this
        /// configuration.
        /// </summary>
        public virtual BasicRulesOwner ToBasicRulesOwner()
        {
            EnsureCollections();

            return new BasicRulesOwner
            {
                Restrictions = Restrictions,
                Limits = LimitSettings.Limits
            };
        }

        public virtual void FromBasicRulesOwner(BasicRulesOwner updateFrom)
        {
            if (updateFrom == null)
                return;

            EnsureCollections();
            // A null incoming list becomes empty rather than keeping the old restrictions.
            Restrictions = updateFrom.Restrictions ?? new List<Restriction>();
            ApplyLimits(updateFrom.Limits);
        }

        /// <summary>
        /// Clears all restrictions and limits but leaves activities and the other settings as they
        /// are.
        /// </summary>
        public virtual void SetToUnlockOnly()
        {
            Restrictions = new List<Restriction>();
            ApplyLimits(new List<Limit>());
        }

        public virtual ValidateResult Validate()
        {
            var result = new ValidateResult();

            // Duplicates are checked by activity type, and for restrictions by the group and
            // function pair; a null list passes.
            if (Activities != null && Activities.GroupBy(a => a.ActivityType).Any(g => g.Count() > 1))
                result.AddError("Each activity may only be configured once.");

            // The anonymous key compares by value, so the same GroupId and Function twice forms a
            // group of two and adds one error.
            if (Restrictions != null && Restrictions.GroupBy(r => new { r.GroupId, r.Function }).Any(g => g.Count() > 1))
                result.AddError("Each restriction may only be configured once.");

            return result;
        }

        /// <summary>
        /// Replaces any existing list with one default Activity per ActivityTypes value, so
        /// configured activities are reset.
        /// </summary>
        public virtual void InitializeActivities()
        {
            Activities = Enum.GetValues(typeof(ActivityTypes))
                .Cast<ActivityTypes>()
                .Select(t => new Activity { ActivityType = t })
                .ToList();
        }

        /// <summary>
        /// Copies every setting except Type; lists and settings objects are assigned by reference,
        /// so both configurations then share them.
        /// </summary>
        public virtual void UpdateSettings(EmbeddedConfiguration copyFrom)
        {
            if (copyFrom == null)
                return;

            AuthOption = copyFrom.AuthOption;
            PromptSettings = copyFrom.PromptSettings;
            ReleaseAuto = copyFrom.ReleaseAuto;
            ReleaseListOrder = copyFrom.ReleaseListOrder;
            Activities = copyFrom.Activities;
            Restrictions = copyFrom.Restrictions;
            LimitSettings = copyFrom.LimitSettings;
            RequirePassword = copyFrom.RequirePassword;
            AllowNetworkLoginFallback = copyFrom.AllowNetworkLoginFallback;
            AllowCardRegistration = copyFrom.AllowCardRegistration;
            Domains = copyFrom.Domains;
        }

        public virtual byte[] Serialize()
        {
            // GetType selects the concrete subclass, so its own properties are written to the XML
            // as well.
            var serializer = new XmlSerializer(GetType());
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged; null or empty input yields null
        /// instead of an exception.
        /// </summary>
        public virtual EmbeddedConfiguration Deserialize(byte[] configBytes)
        {
            if (configBytes == null || configBytes.Length == 0)
                return null;

            var serializer = new XmlSerializer(GetType());
            // DTDs are refused and no resolver is set, so the reader parses only the given bytes.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var stream = new MemoryStream(configBytes))
            using (var reader = XmlReader.Create(stream, settings))
            {
                return (EmbeddedConfiguration)serializer.Deserialize(reader);
            }
        }

        private void EnsureCollections()
        {
            if (Activities == null)
                InitializeActivities();
            if (Restrictions == null)
                Restrictions = new List<Restriction>();
            if (LimitSettings == null)
                LimitSettings = new LimitSettings();
        }

        /// <summary>
        /// Null becomes an empty list, so this path never leaves LimitSettings.Limits null.
        /// </summary>
        private void ApplyLimits(List<Limit> limits)
        {
            if (LimitSettings == null)
                LimitSettings = new LimitSettings();

            LimitSettings.Limits = limits ?? new List<Limit>();
        }
    }
}
