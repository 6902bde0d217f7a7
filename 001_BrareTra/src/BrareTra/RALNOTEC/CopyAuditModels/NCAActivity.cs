/*
 * Models a copy-audit activity bound to a device by MAC and IP address, with timeouts, side
 * pulses, a price profile and limits. NeedsReprogram compares two instances field by field to
 * decide whether device settings changed, and reports an IP-only change through an out flag.
 * ToBasicRulesOwner and FromBasicRulesOwner copy these fields to and from the base class's
 * rules-owner Settings, converting SidePulses between string and short. Validate checks pricing
 * first, then whichever limit list applies.
 */
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.Data;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Utility;
using BrareTra.RALNOTEC.Validation;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.Contracts.Models;
using System;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
	public class NCAActivity : Activity
	{

       
        public override ActivityTypes ActivityType
        {
            get
            {
                return ActivityTypes.CopyAudit;
            }
        }

        public override PAJobType JobType
        {
            get
            {
                return PAJobType.Copy;
            }
        }

        public string MACAddress
        {
            get; set;
        }

        public string IPAddress
        {
            get; set;
        }

        public int CommTimeout
        {
            get; set;
        }

        public int InactivityTimeout { get; set; }

        public string SidePulses
        {
            get; set;
        }

        public bool HideUserBalance { get; set; } = true;

        public PriceProfile Pricing { get; set; }

        public bool UseLimitsFromProfile { get; set; } = true;

        public List<Limit> Limits { get; set; }

        /// <summary>
        /// Returns true at the first differing setting. An IP difference alone does not count: it
        /// only sets updateIPAddress, and that check is reached only when nothing else differs, so
        /// the flag is false whenever true is returned.
        /// </summary>
        public bool NeedsReprogram(NCAActivity compareTo, out bool updateIPAddress)
        {
            updateIPAddress = false;

            if (this.MACAddress != compareTo.MACAddress)
                return true;

            if (this.CommTimeout != compareTo.CommTimeout)
                return true;

            if (this.InactivityTimeout!=compareTo.InactivityTimeout)
                return true;

            if (this.SidePulses != compareTo.SidePulses)
                return true;


            if (HideUserBalance != compareTo.HideUserBalance)
                return true;


            // Only these four fields are compared for each of B&W and color.
            if (Pricing.BWRate != compareTo.Pricing.BWRate ||
               Pricing.BWOveragePrint != compareTo.Pricing.BWOveragePrint ||
               Pricing.BWPin != compareTo.Pricing.BWPin ||
               Pricing.BWSheetLimit != compareTo.Pricing.BWSheetLimit )
                return true;

            if (Pricing.ColorRate != compareTo.Pricing.ColorRate ||
               Pricing.ColorOveragePrint != compareTo.Pricing.ColorOveragePrint ||
               Pricing.ColorPin != compareTo.Pricing.ColorPin ||
               Pricing.ColorSheetLimit != compareTo.Pricing.ColorSheetLimit )
                return true;



            // One list null and the other not counts as a change; both null counts as equal.
            if ((Limits == null && compareTo.Limits != null) || (compareTo.Limits == null && Limits != null) )            
                return true;

            if (Limits != null && Limits.Count != compareTo.Limits.Count)
                return true;

            // Matching ignores order: each limit here needs some entry in compareTo with the same
            // limit and period, so with equal counts (10, P1),(50, P2) matches (50, P2),(10, P1).
            if (Limits != null)
                foreach (var one in Limits)
                {
                    bool bFound = false;

                    foreach (var two in compareTo.Limits)
                        if (one.limit == two.limit && one.period == two.period)
                        {
                            bFound = true;
                            break;
                        }

                    if (!bFound)
                        return true;
                }

            if (IPAddress != compareTo.IPAddress)
                updateIPAddress = true;

            return false;
        }


        public override BasicRulesOwner ToBasicRulesOwner()
        {
            // Builds on the owner returned by the base class, then adds the copy-audit fields to
            // its Settings.
            var brOwner = base.ToBasicRulesOwner();
            brOwner.Settings.Limits = this.Limits;
            brOwner.Settings.UseLimitsFromProfile = this.UseLimitsFromProfile;
            brOwner.Settings.SelectedPriceProfile = this.Pricing;

            //set everything over to the brOwner member from here
            brOwner.Settings.InactivityTimeout = this.InactivityTimeout;
            brOwner.Settings.HideUserBalances = this.HideUserBalance;
            brOwner.Settings.TimeoutSeconds = this.CommTimeout;
            brOwner.Settings.MAC = this.MACAddress;
            // Convert.ToInt16 gives 0 for null and throws for text that is not a whole number in
            // short range.
            brOwner.Settings.SidePulses = Convert.ToInt16(this.SidePulses);
            return brOwner;
        }

        public override void FromBasicRulesOwner(BasicRulesOwner updateFrom)
        {
            base.FromBasicRulesOwner(updateFrom);
            var settings = updateFrom.Settings;
            this.Limits = settings.Limits;
            this.UseLimitsFromProfile = settings.UseLimitsFromProfile;
            this.Pricing = settings.SelectedPriceProfile;

            //set everything back into this.member from settings
            this.InactivityTimeout = settings.InactivityTimeout;
            this.HideUserBalance = settings.HideUserBalances;
            this.CommTimeout = settings.TimeoutSeconds;
            this.MACAddress = settings.MAC;
            // Reverses the conversion in ToBasicRulesOwner, so a null SidePulses comes back as
            // "0".
            this.SidePulses = settings.SidePulses.ToString();
        }
        public override ValidateResult Validate()
        {
            // A failing price-profile result is returned as it is, before any limits are checked.
            ValidateResult result = this.Pricing.Valid();

            if (!result.Success)
                return result;

            // With profile limits, the Limits list is ignored; otherwise it must hold at least one
            // entry.
            if(this.UseLimitsFromProfile)
            {
                return ActivityLimitsHelpers.Validate(this,this.Pricing.Limits);
            }

            else
            {
                if (this.Limits == null || this.Limits.Count == 0)
                    return new ValidateSimpleResult(ReturnCode.NoLimitsSetInManual);
                else
                {

                    return ActivityLimitsHelpers.Validate(this,this.Limits);
                }
            }
        }


    }
}
