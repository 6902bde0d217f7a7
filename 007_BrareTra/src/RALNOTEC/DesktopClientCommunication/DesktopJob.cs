/*
 * Wraps a JobSubmission with an optional DesktopJobOptions block so it can be XML-serialized under
 * a Job root element, and turns it back into a plain JobSubmission. A DesktopJob is created either
 * empty by the serializer or from an existing submission, which leaves Options null. ToSubmission
 * copies the shared fields into a new object and, when Options is set, may OR one extra job flag
 * into the copy.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DesktopClientCommunication
{
    [XmlRoot(ElementName="Job")]
    public partial class DesktopJob : JobSubmission
    {
        /// <summary>
        /// Backs Options; it stays null unless set through the property, and while it is null
        /// ToSubmission adds no flags.
        /// </summary>
        DesktopJobOptions _options;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before
        /// filling it from XML.
        /// </summary>
        public DesktopJob() { }

        /// <summary>
        /// Copies fields one by one.
        /// </summary>
        public DesktopJob(BrareTra.RALNOTEC.Models.JobSubmission fromJob)
        {
            // A null fromJob throws NullReferenceException here; Options is not taken from the
            // source, so it stays null.
            DocInfo = fromJob.DocInfo;
            DocStyle = fromJob.DocStyle;
            JobFlags = fromJob.JobFlags;
            JobID = fromJob.JobID;
            CustomData1 = fromJob.CustomData1;
            Order = fromJob.Order;
            OrderCount = fromJob.OrderCount;
            PageFlags = fromJob.PageFlags;
            UserName = fromJob.UserName;
        }

        public DesktopJobOptions Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        /// <summary>
        /// Builds a fresh submission rather than returning this object, so the Options element
        /// never reaches the result. DocStyle-independent fields not assigned here keep their
        /// defaults.
        /// </summary>
        public JobSubmission ToSubmission()
        {
            JobSubmission j = new JobSubmission();
            j.DocInfo = DocInfo;
            j.DocStyle = DocStyle;
            j.JobFlags = JobFlags;
            if (Options != null)
            {
                // The flag is ORed into the copied JobFlags, so bits already set are kept. Only
                // the exact values 524 and 132 add a flag; a combination of them or any other
                // value adds nothing. For example, JobFlags 0 with SpecialProcessingFlags 132
                // gives JobFlags_DisconnectedPrint alone.
                switch(Options.SpecialProcessingFlags)
                {
                    case 524:
                        j.JobFlags |= JobFlags_DelayedPrint;
                        break;
                    case 132:
                        j.JobFlags |= JobFlags_DisconnectedPrint;
                        break;
                    default:
                        break;
                }
            }
            j.JobID = JobID;
            j.CustomData1 = CustomData1;
            j.Order = Order;
            j.OrderCount = OrderCount;
            j.PageFlags = PageFlags;
            j.UserName = UserName;

            return j;
        }

    }

    /// <summary>
    /// Holds desktop-only settings; ToSubmission reads only SpecialProcessingFlags from it.
    /// </summary>
    public class DesktopJobOptions
    {
        int _SpecialProcessingFlags;
        bool _DisconnectedJob;
        bool _DelayedJob;
        List<BrareTra.RALNOTEC.ClientServices.CustomField> _RequiredCustomFields;

        public DesktopJobOptions() { }

        public int SpecialProcessingFlags
        {
            get
            {
                return _SpecialProcessingFlags;
            }
            set
            {
                _SpecialProcessingFlags = value;
            }
        }

        public bool DelayedJob
        {
            get
            {
                return _DelayedJob;
            }
            set
            {
                _DelayedJob = value;
            }
        }

        public bool DisconnectedJob
        {
            get
            {
                return _DisconnectedJob;
            }
            set
            {
                _DisconnectedJob = value;
            }
        }

		/// <summary>
		/// Null until assigned, since no constructor creates the list.
		/// </summary>
		public List<BrareTra.RALNOTEC.ClientServices.CustomField> RequiredCustomFields
		{
			get
			{
				return _RequiredCustomFields;
			}
			set
			{
				_RequiredCustomFields = value;
			}
		}
    }
}
