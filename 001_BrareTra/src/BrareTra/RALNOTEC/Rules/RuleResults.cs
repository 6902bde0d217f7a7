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
                // TrackOption and PriceProfile share one flag. Whichever is assigned first sets
                // it, and that locks out the other unless TrackOptionSet is cleared in between.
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
                if (this.user_mod_is_set == false)
                {
                    price_profile = value;
                    this.user_mod_is_set = true;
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

    }
}
