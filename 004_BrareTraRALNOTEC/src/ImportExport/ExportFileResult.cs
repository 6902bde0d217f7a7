namespace BrareTra.RALNOTEC.ImportExport
{
    using BrareTra.RALNOTEC.Tasks;

    using System.Collections.Generic;

    /// <summary>
    /// Results of the ExportTask
    /// </summary>
    public class ExportFileResult : PATaskResult
    {
        /// <summary>
        /// Stays null until assigned, because the constructor does not create a list; callers must
        /// check for null before reading the produced files.
        /// </summary>
        private List<string> DeliverablesField;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportFileResult"/> class
        /// </summary>
        public ExportFileResult()
        {
        }

        /// <summary>
        /// List of files to exported
        /// </summary>
        public List<string> Deliverables
        {
            get
            {
                return this.DeliverablesField;
            }

            set
            {
                this.DeliverablesField = value;
            }
        }
    }
}
