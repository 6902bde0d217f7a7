
/*
 * A validation result that also counts items written, summing the counts when merged with another
 * export result.
 */
namespace BrareTra.RALNOTEC.Models.Models
{
    public class ExportResult : ValidateResult
    {
        public int WriteCount
        {
            get;
            set;
        }
        #region CONSTRUCTORS
        #endregion
        /// <summary>
        /// Merging a result that is not an ExportResult adds nothing to WriteCount, but the base
        /// merge still runs and its return value is passed back.
        /// </summary>
        public override ValidateResult Merge(ValidateResult toMerge)
        {
            ExportResult merge_result = toMerge as ExportResult;

            if (merge_result != null)
                this.WriteCount += merge_result.WriteCount;

            return base.Merge(toMerge);
        }
    }
}
