using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// Collects what rule evaluation decided for one print job and prices the job, or its cost
    /// drivers, from the chosen track option and price profile.
    /// </summary>
    public class RuleResults
    {
        PAJobProcessingStage has_stage;
        public PAJobProcessingStage ProcessedToStage
        {
            get { return this.has_stage; }
            set
            {
                // The stage only moves forward: a value at or below the current stage is ignored,
                // so a later rule cannot roll processing back.
                if (this.has_stage < value)
                    this.has_stage = value;
            }
        }
        bool set_stage_stop;
        public bool StopProcessing
        {
            get { return this.set_stage_stop; }
            set { this.set_stage_stop = value; }
        }
        PAJobCancellationReason cancel_reason;
        public PAJobCancellationReason CancelReason { 
            get { return this.cancel_reason; } 
            set {
                // First cancellation wins. Later reasons are dropped, and setting one also stops
                // further processing.
                if (this.cancel_reason == PAJobCancellationReason.None)
                {
                    this.cancel_reason = value;
                    this.StopProcessing = true;
                }
            }
        }
        string custom_cancel_event_message;
        public string CustomCancelEventMessage
        {
            get { return this.custom_cancel_event_message; }
            set { this.custom_cancel_event_message = value; }
        }
        User user;
        public User User { get { return user; } set { user = value; } }
        Device device;
        public Device Device { get { return device; } set { device = value; } }
        bool force_late_rule_audit;
        public bool ForceLateRuleAudit
        {
            get { return force_late_rule_audit; }
            set { force_late_rule_audit = value; }
        }
        /// <summary>
        /// This constant is false, so UserModifier never accepts a value.
        /// </summary>
        const bool user_modifer_override = false;
        bool user_mod_is_set = false;
        public bool TrackOptionSet
        {
            get { return this.user_mod_is_set; }
            set { this.user_mod_is_set = value; }
        }
        PATrackOption track_option;
        public PATrackOption TrackOption { 
            get { return track_option; } 
            set {
                // The first track option assigned sets the flag and locks out later ones unless
                // TrackOptionSet is cleared in between.
                if (this.user_mod_is_set == false)
                {
                    track_option = value;
                    this.user_mod_is_set = true;
                }
            } 
        }
        PriceProfile price_profile;
        public PriceProfile PriceProfile {
            get { return price_profile; } 
            set {
                if (this.price_profile == null)
                {
                    price_profile = value;
                }
            } 
        }
        List<PaperSize> price_profile_sizes;
        public List<PaperSize> PriceProfileSizes
        {
            get { return price_profile_sizes; }
            set { price_profile_sizes = value; }
        }
        bool pages_considered_physical;
        public bool CountPagesAsPhysical
        {
            get { return pages_considered_physical; }
            set { pages_considered_physical = value; }
        }
        CostModifier process_modifier;
        public CostModifier ProcessModifier
        {
            get { return this.process_modifier; }
            set
            {
                this.process_modifier = value;
            }
        }
        CostModifier user_modifier;
        public CostModifier UserModifier
        {
            get { return this.user_modifier; }
            set
            {
                if (user_modifer_override == false)
                    return;

                this.user_modifier = value;
            }
        }
        bool custom_fields_set = false;
        public bool CustomFieldsAreSet
        {
            get { return this.custom_fields_set; }
            set { this.custom_fields_set = value; }
        }
        List<CustomField> custom_field_list;
        public List<CustomField> CustomFieldList
        {
            get { return this.custom_field_list; }
            set { this.custom_field_list = value; }
        }
        List<JobMessage> messages;
        public List<JobMessage> Messages
        {
            get { return messages; }
            set { messages = value; }
        }
        bool ignore_all_limits;
        public bool IgnoreAllLimits
        {
            get { return ignore_all_limits; }
            set { ignore_all_limits = value; }
        }
        bool ignore_balances_performed = false;
        public bool IgnoreBalancesSet
        {
            get { return this.ignore_balances_performed; }
            set { this.ignore_balances_performed = value; }
        }
        bool ignore_balances;
        public bool IgnoreBalances
        {
            get { return ignore_balances; }
            set { ignore_balances = value; }
        }
        bool secret_holds_ignored;
        public bool IgnoreSecureHold
        {
            get { return secret_holds_ignored; }
            set { secret_holds_ignored = value; }
        }
        PAJobSpecialFlags special_flags;
        public PAJobSpecialFlags SpecialFlags
        {
            get { return this.special_flags; }
            set { this.special_flags = value; }
        }
        bool authentication_option_set;
        public bool AuthenticationOptionSet
        {
            get { return this.authentication_option_set; }
            set { this.authentication_option_set = value; }
        }
        PAAuthenticationOption authentication_option;
        public PAAuthenticationOption AuthenticationOption
        {
            get { return authentication_option; }
            set { authentication_option = value; }
        }

        // Pricing by cost model (impressions, microjet, paper, size, full scan) on the job's
        // render metadata and page sets: nothing calls it, and this version has none of what it
        // reads (PATrackOption.CostModel, PriceProfile.ImpressionPrice, JobSubmission page sets,
        // JobCostDrivers.TotalValue/CostDriverPages, PAConverter); it prices through
        // JobCostDrivers.Calculate instead.
#if RULE_COST_MODELS
        #region Things that the calling module needs to know
        /// <summary>
        /// Prices the whole job into its first render metadata record. Prices are per hundred
        /// units, so 250 impressions at a price of 4 give 2.5 × 4 = 10.
        /// </summary>
        public void UpdateCosts(JobSubmission job)
        {
            // A job without render metadata yields null here, and the assignments below then
            // throw.
            JobSubmissionRenderMetaData rmd = job.JobSubmissionRenderMetaData.FirstOrDefault();

            switch (this.TrackOption.CostModel)
            {
                case PATrackOption.COST_MODEL_IMPRESSIONS:
                    rmd.TotalValue = ((decimal)job.impressions / 100) * this.PriceProfile.ImpressionPrice;
                    break;

                case PATrackOption.COST_MODEL_MICROJET:
                    rmd.TotalValue = ((decimal)job.sheets / 100) * this.PriceProfile.ImpressionPrice; ;
                    break;

                case PATrackOption.COST_MODEL_PAPER_COLOR:
                    {
                        // This model prices a colour and a mono page set. A missing set is
                        // priced as zero.
                        PageSet ps = job.page_sets.Where(s => s.color == true).FirstOrDefault();
                        PageSet pss =  job.page_sets.Where(s => s.color == false).FirstOrDefault();

                        rmd.ColorValue = ps == null ? 0 : ((decimal)ps.impressions / 100) * this.PriceProfile.ImpressionPriceColor;
                        decimal bw_value = pss == null ? 0 : ((decimal)pss.impressions / 100) * this.PriceProfile.ImpressionPrice;

                        // The per-sheet mono and colour values are stored alongside the impression
                        // totals but do not feed TotalValue.
                        rmd.mono_value = pss == null ? 0 : ((decimal)pss.sheets / 100) * this.PriceProfile.ImpressionPrice;
                        rmd.color_value = ps == null ? 0 : ((decimal)ps.sheets / 100) * this.PriceProfile.ImpressionPriceColor;

                        rmd.TotalValue = rmd.ColorValue + bw_value;


                    }
                    break;

                case PATrackOption.COST_MODEL_PAPER:
                    {
                        // Sheets are summed across page sets, so sets of 3 and 4 sheets give 7.
                        // An empty page_sets list gives 0.
                        int sheets = (int)job.page_sets.Sum(s => s.sheets);

                        rmd.TotalValue = ((decimal)sheets / 100) * this.PriceProfile.ImpressionPrice;
                        rmd.sheet_value = rmd.TotalValue;
                    }
                    break;

                case PATrackOption.COST_MODEL_SIZE:
                    {
                        foreach (PageSet ps in job.page_sets)
                        {
                            decimal size_price;

                            // Sizes match by trimmed, lower-cased description. More than one
                            // matching entry throws, and an unmatched size falls back to the base
                            // impression price.
                            PaperSize size = this.PriceProfileSizes.SingleOrDefault(s => s.description.ToLower().Trim() == ps.size.ToLower().Trim());

                            if (size == null)
                                size_price = this.PriceProfile.ImpressionPrice;
                            else
                                size_price = size.price;

                            ps.sheet_value = ((decimal)ps.sheets / 100) * size_price;
                            ps.imp_value = ((decimal)ps.impressions / 100) * size_price;
                            // SizeValue and TotalValue are added to, not reset, so they carry over
                            // from any value already held.
                            rmd.SizeValue += ps.imp_value;
                            rmd.TotalValue += ps.imp_value;
                        }
                    }
                    break;

                case PATrackOption.COST_MODEL_FULL_SCAN:
                    {
                        PageSet ps = job.page_sets.FirstOrDefault();
                        // Unlike the other models, the scan price is not divided by 100: it is
                        // charged per impression of the first page set.
                        rmd.TotalValue = ps.impressions * PriceProfile.ImpressionPrice;
                    }
                    break;

                default:
                    rmd.TotalValue = ((decimal)job.impressions / 100) * this.PriceProfile.ImpressionPrice;
                    break;
            }
        }

        /// <summary>
        /// Prices a single cost-driver record by the same models. The colour model leaves
        /// TotalValue unchanged.
        /// </summary>
        public void UpdateCosts(JobCostDrivers toUpdate)
        {
            PAConverter convert = new PAConverter();

            switch (this.TrackOption.CostModel)
            {
                case PATrackOption.COST_MODEL_IMPRESSIONS:
                    // The page count is converted as a multiply-by-100 operation and then divided
                    // by 100 before pricing.
                    toUpdate.TotalValue = ((decimal)convert.Convert(toUpdate.CostDriverPages, PAConverter.OP_MULTIPLY, 100) / 100) * this.PriceProfile.ImpressionPrice;
                    break;

                case PATrackOption.COST_MODEL_MICROJET:
                    toUpdate.TotalValue = ((decimal)toUpdate.CostDriverSheets / 100) * this.PriceProfile.ImpressionPrice;
                    break;

                case PATrackOption.COST_MODEL_PAPER_COLOR:
                    {
                    }
                    break;

                case PATrackOption.COST_MODEL_PAPER:
                    {
                        toUpdate.TotalValue = ((decimal)convert.Convert(toUpdate.CostDriverPages, PAConverter.OP_MULTIPLY, 100) / 100) * this.PriceProfile.ImpressionPrice;
                    }
                    break;

                case PATrackOption.COST_MODEL_SIZE:
                    {
                        // Size lookup follows the same trimmed, case-insensitive match as the job
                        // overload: a duplicate throws, and a missing size uses the base price.
                        PaperSize size = this.PriceProfileSizes.SingleOrDefault(s => s.description.ToLower().Trim() == toUpdate.CostDriverSize.ToLower().Trim());
                        decimal size_price;

                        if (size == null)
                            size_price = this.PriceProfile.ImpressionPrice;
                        else
                            size_price = size.price;

                        toUpdate.TotalValue = ((decimal)toUpdate.CostDriverPages / 100) * size_price;
                    }
                    break;

                case PATrackOption.COST_MODEL_FULL_SCAN:
                    {
                        // Adds to the existing TotalValue rather than replacing it, at a price per
                        // page with no division by 100.
                        toUpdate.TotalValue += toUpdate.CostDriverPages * PriceProfile.ImpressionPrice;
                    }
                    break;

                default:
                    {
                        toUpdate.TotalValue = ((decimal)toUpdate.CostDriverPages / 100) * this.PriceProfile.ImpressionPrice;
                    }
                    break;
            }
        }

        #endregion
#endif
    }
}
