/*
 * Carries the list of copied files alongside the validation errors from a file copy, and combines
 * both when results are merged.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ImportExport
{
    public class FileCopyResult : ValidateResult
    {
        public FileCopyResult() : base()
        {

        }

        private List<string>  _copiedFiles;

        public List<string> CopiedFiles { get { return _copiedFiles; } set { _copiedFiles = value; } }

        /// <summary>
        /// What was copied and why the rest failed, for a task's message.
        /// </summary>
        public string ToFailureSummary()
        {
            // A null list counts as zero copied files.
            return (CopiedFiles ?? new List<string>()).Count + " file(s) copied; " + ToString();
        }

        public override ValidateResult Merge(ValidateResult toMerge)
        {
            var fileCopyResult = toMerge as FileCopyResult;
            // The base merge runs first so its combined errors can be folded into the new result
            // below.
            var mergeResult = base.Merge(toMerge);
            if (fileCopyResult != null)
            {
                // Both copied lists are concatenated, with null treated as empty, so 2 and 3 files
                // give 5. When toMerge is not a FileCopyResult, the base result is returned
                // unchanged.
                mergeResult = new FileCopyResult()
                {
                    CopiedFiles = (CopiedFiles ?? new List<string>()).Concat(fileCopyResult.CopiedFiles ?? new List<string>()).ToList()
                }.Merge(mergeResult.Errors);
            }
            return mergeResult;
        }
    }
}
