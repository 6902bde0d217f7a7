using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.ImportExport.Resources;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Settings for sending exported report files by e-mail. Validation runs through data
    /// annotations, so an empty Subject, From or To fails binding with the matching resource
    /// message.
    /// </summary>
    public class FileExportDestinationEmailViewModel : BaseExportDestinationViewModel
    {
        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(ExportDestination), ErrorMessageResourceName = "EmailSubjectInvalid")]
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the sender email.
        /// </summary>
        /// <value>
        /// From.
        /// </value>
        [EmailAddressPA(ErrorMessageResourceType = typeof(ExportDestination), ErrorMessageResourceName = "EmailFromInvalid")]
        [Required(ErrorMessageResourceType = typeof(ExportDestination), ErrorMessageResourceName = "EmailFromInvalid")]
        public string From { get; set; }

        /// <summary>
        /// Gets or sets to.
        /// </summary>
        /// <value>
        /// To.
        /// </value>
        [Required(ErrorMessageResourceType = typeof(ExportDestination), ErrorMessageResourceName = "EmailToInvalid")]
        [EmailAddressList(ErrorMessageResourceType = typeof(ExportDestination), ErrorMessageResourceName = "EmailToInvalid")]
        public string To { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }

        #region IExportDestinationViewModel Members

        /// <summary>
        /// Gets the type of the destination.
        /// </summary>
        /// <value>
        /// The type of the destination.
        /// </value>
        public override PAExportDestinationType DestinationType
        {
            // The type is fixed by the class, so the factory and mappers can choose the view and
            // model from this value alone.
            get
            {
                // This must stay in step with the type the mapper factory uses to build this
                // model.
                return PAExportDestinationType.Email;
            }
        }

        #endregion

        public override IExportDestination CreateExportDestination()
        {
            return new FileExportDestinationEmail { Subject = Subject, From = From, To = To, Message = Message };
        }
    }

    /// <summary>
    /// The e-mail a report build is delivered by: its subject line (Subject) and body (Message).
    /// </summary>
    public class EmailDestinationViewModel : FileExportDestinationEmailViewModel
    {
        public string SubjectLine
        {
            get { return Subject; }
            set { Subject = value; }
        }

        public string Body
        {
            get { return Message; }
            set { Message = value; }
        }
    }
}
