/*
 * Turns a job's pricing inputs into page counts and money totals. Calculate chooses unit costs
 * from PriceOption and the override flags, then counts the pages of each qualifying page set using
 * duplex, tabloid and N-up rules. It scales those counts by Copies, prices black-and-white and
 * colour pages, and adds per-job charges and cost modifiers. Last it applies surcharges and
 * discounts and floors the result at zero. CalculateImpressions gives a simpler unfiltered page
 * count, HasColorPages a quick colour check, and Clone a copy with its own page set list; all four
 * walk PageSets, so it must be non-null before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Contains general information used to calculate cost for a job.
    /// </summary>
    [Serializable]
    public class JobCostDrivers
    {
        #region Properties

        /// <summary>
        /// References the cost profile used.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PAPriceOption PriceOption
        {
            // The XML serializer skips this enum and writes PriceOptionSerialize instead, which
            // casts to and from int; casting an int back to an enum does no range check, so a
            // stored number matching no PAPriceOption member loads as that raw value.
            get; set;
        }

        /// <summary>
        /// For serialization use only. Do not use.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PriceOption")]
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int PriceOptionSerialize { get { return (int)PriceOption; } set { PriceOption = (PAPriceOption)value; } }

        /// <summary>
        /// The base cost for a single black and white page.
        /// </summary>
        public decimal BaseBWUnitCost { get; set; }

        /// <summary>
        /// The base cost for a single color page.
        /// </summary>
        public decimal BaseColorUnitCost { get; set; }

        /// <summary>
        /// Whether this calculation was based on overridden unit costs.
        /// </summary>
        public bool OverrodeCostPerUnit { get; set; }

        /// <summary>
        /// The overridden cost for a single black and white page.
        /// </summary>
        public decimal OverriddenBWUnitCost { get; set; }

        /// <summary>
        /// The overridden cost for a single color page.
        /// </summary>
        public decimal OverriddenColorUnitCost { get; set; }

        /// <summary>
        /// Whether this calculation had overridden charges per job.
        /// </summary>
        public bool OverrodeAddedCosts { get; set; }

        /// <summary>
        /// The overridden charges per job.
        /// </summary>
        public decimal OverriddenAddedCosts { get; set; }

        /// <summary>
        /// References the type of percentage modifiers used.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public PAPercentageModifierOption PercentageModifierOption { get; set; }

        /// <summary>
        /// For serialization use only. Do not use.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PercentageModifierOption")]
        [System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int PercentageModifierOptionSerialize { get { return (int)PercentageModifierOption; } set { PercentageModifierOption = (PAPercentageModifierOption)value; } }

        /// <summary>
        /// Gets or sets the number of job copies.
        /// </summary>
        public int Copies { get; set; }

        /// <summary>
        /// Whether the job is duplexed.
        /// </summary>
        public bool IsDuplex { get; set; }

        /// <summary>
        /// The number of N-Up pages.
        /// </summary>
        public int NUpCount { get; set; }

        /// <summary>
        /// Whether N-Up pages are counted as physical pages.
        /// </summary>
        public bool CountAsPhysical { get; set; }

        /// <summary>
        /// Represents each set of a job.
        /// </summary>
        public List<PageSet> PageSets { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Returns an indication if any of the PageSets have color pages.
        /// </summary>
        /// <returns></returns>
        public bool HasColorPages()
        {
            // Only EffectiveColor sets count as colour; highlighted colour sets are not colour
            // here, and the Ignored flags are not considered, unlike in Calculate.
            return this.PageSets.Any(p => p.PageColor == PAPageColorDetails.EffectiveColor);
        }

        /// <summary>
        /// Duplicates the cost driver instance.
        /// </summary>
        /// <returns></returns>
        public JobCostDrivers Clone()
        {
            // Scalar settings are copied directly, while PageSets becomes a new list filled with
            // each set's Clone() result, so adding or removing sets on the copy leaves the
            // original list unchanged.
            JobCostDrivers newCostDrivers = new JobCostDrivers();

            newCostDrivers.BaseBWUnitCost = this.BaseBWUnitCost;
            newCostDrivers.BaseColorUnitCost = this.BaseColorUnitCost;
            newCostDrivers.NUpCount = this.NUpCount;
            newCostDrivers.CountAsPhysical = this.CountAsPhysical;
            newCostDrivers.Copies = this.Copies;
            newCostDrivers.IsDuplex = this.IsDuplex;
            newCostDrivers.OverrodeAddedCosts = this.OverrodeAddedCosts;
            newCostDrivers.OverriddenAddedCosts = this.OverriddenAddedCosts;
            newCostDrivers.OverriddenBWUnitCost = this.OverriddenBWUnitCost;
            newCostDrivers.OverriddenColorUnitCost = this.OverriddenColorUnitCost;
            newCostDrivers.OverrodeCostPerUnit = this.OverrodeCostPerUnit;
            newCostDrivers.PageSets = new List<PageSet>();
            newCostDrivers.PercentageModifierOption = this.PercentageModifierOption;
            newCostDrivers.PriceOption = this.PriceOption;
            foreach (PageSet iPageSet in this.PageSets)
            {
                newCostDrivers.PageSets.Add(iPageSet.Clone());
            }

            return newCostDrivers;
        }
        /// <summary>
        /// Calculates the costs of a print job based on available cost modifiers.
        /// </summary>
        /// <param name="modifiers">The list of cost modifiers.</param>
        /// <returns>The cost of the print job.</returns>
        public JobCalculations Calculate(List<CostModifier> modifiers = null)
        {
            // Any remaining calculations we want to do are taken from what is set and the counters below.
            int totalBWPages = 0;
            int totalColorPages = 0;
            int totalPages = 0;
            int actualBWPages = 0;
            int actualColorPages = 0;
            decimal actualBWCost = 0;
            decimal actualColorCost = 0;
            decimal totalChargesPerJob = 0;
            decimal applicableBWTotal = 0;
            decimal applicableColorTotal = 0;
            decimal applicableChargesTotal = 0;
            decimal subtotal = 0;
            decimal surchargesTotal = 0;
            decimal discountsTotal = 0;
            decimal modifiedTotal = 0;
            // Based on the cost profile the end user has selected, we will expose some variables that we will use below.
            decimal bwUnitCost = 0;
            decimal colorUnitCost = 0;

            // When PriceOption is neither OverrideCostMode nor SetupCostMode, both unit costs stay
            // at zero, so page cost can then come only from BWPage and ColorPage modifiers.
            if (this.PriceOption == PAPriceOption.OverrideCostMode)
            {
                if (this.OverrodeCostPerUnit == true)
                {
                    bwUnitCost = this.OverriddenBWUnitCost;
                    colorUnitCost = this.OverriddenColorUnitCost;
                }
                else
                {
                    bwUnitCost = this.BaseBWUnitCost;
                    colorUnitCost = this.BaseColorUnitCost;
                }
                // In override mode per-job charges come either from the single overridden amount,
                // ignoring all modifiers, or from the Fee and Shipping modifiers summed here; the
                // later modifier switch skips Fee and Shipping in this mode, so each is counted
                // once, and these charges are multiplied by Copies after the page loop.
                if (this.OverrodeAddedCosts == true)
                {
                    totalChargesPerJob = this.OverriddenAddedCosts;
                }
                else if (modifiers != null)
                {
                    foreach (CostModifier iModifier in modifiers)
                    {
                        if (iModifier.Type == PACostModifierType.Fee || iModifier.Type == PACostModifierType.Shipping)
                        {
                            // A modifier contributes only when both its value and its chargeable
                            // units have data; for example a value of 2.50 with 3 units adds 7.50.
                            if (iModifier.ModifierValue != null && iModifier.ModifierValue.HasData && iModifier.ChargeableUnits != null && iModifier.ChargeableUnits.HasData)
                            {
                                totalChargesPerJob += (iModifier.ModifierValue.Value * iModifier.ChargeableUnits.Value);
                            }
                        }
                    }
                }
            }
            else if (this.PriceOption == PAPriceOption.SetupCostMode)
            {
                // Setup mode uses the base unit costs; its Fee and Shipping charges are added only
                // in the modifier switch after the subtotal, so they reach ModifiedTotal but not
                // SubTotal or ApplicableChargesPerJob, and they are not multiplied by Copies.
                bwUnitCost = this.BaseBWUnitCost;
                colorUnitCost = this.BaseColorUnitCost;
            }

            // Perform pages calculations.
            foreach (PageSet iPageSet in this.PageSets)
            {
                // A set is counted unless it is Ignored without ShouldBeIgnored also being true,
                // is a highlighted duplicate, or has either Highlighted colour value; a null
                // Ignored or HighlightedDuplicate flag is treated as false.
                if (((iPageSet.Ignored == null || iPageSet.Ignored == false || iPageSet.ShouldBeIgnored == true) && (iPageSet.HighlightedDuplicate == null || iPageSet.HighlightedDuplicate == false)) &&
                    iPageSet.PageColor != PAPageColorDetails.HighlightedInBW && iPageSet.PageColor != PAPageColorDetails.HighlightedInColor)
                {
                    // Pages double only when both the job and this set are duplex; otherwise the
                    // set falls to the single-sided rules below.
                    if (this.IsDuplex == true && iPageSet.IsDuplex == true)
                    {
                        // Inside this branch the job is duplex, so any tabloid set qualifies
                        // whatever its N-up; for example 10 tabloid pages count as 40, with 20
                        // added to applicableBWTotal.
                        if (iPageSet.PageSize == PAPaperSize.Tabloid &&
                            (this.IsDuplex == true || iPageSet.NUp > 1))
                        {
                            // totalPages holds this set's pages here; after the loop it is
                            // set to the sum of all sets.
                            totalPages = iPageSet.PageCount * 4;
                            totalBWPages += totalPages;
                            applicableBWTotal += (iPageSet.PageCount * 2);
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += totalPages;
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                        else if (iPageSet.NUp > 1 && this.CountAsPhysical == false)
                        {
                            totalPages = iPageSet.PageCount * iPageSet.NUp * 2;
                            totalBWPages += totalPages;
                            applicableBWTotal += (iPageSet.PageCount * 2);
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += totalPages;
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                        else
                        {
                            // Unlike the other branches this one adds nothing to
                            // applicableBWTotal, but the loop's applicable values are replaced
                            // after the loop whenever the actual counts are non-negative.
                            totalBWPages += (iPageSet.PageCount * 2);
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += (iPageSet.PageCount * 2);
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                    }
                    else
                    {
                        // Reached when the job or the set is not duplex; the job may still be
                        // duplex here, so a tabloid set qualifies if the job is duplex or the set
                        // is N-up, and 10 tabloid pages then count as 20. A tabloid set in a
                        // simplex job with N-up of 1 falls to the plain rule.
                        if (iPageSet.PageSize == PAPaperSize.Tabloid &&
                            (this.IsDuplex == true || iPageSet.NUp > 1))
                        {
                            totalPages = iPageSet.PageCount * 2;
                            totalBWPages += totalPages;
                            applicableBWTotal += (iPageSet.PageCount * 2);
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += totalPages;
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                        else if (iPageSet.NUp > 1 && this.CountAsPhysical == false)
                        {
                            // For example 5 pages at 4-up count as 20 when printed single-sided.
                            totalPages = iPageSet.PageCount * iPageSet.NUp;
                            totalBWPages += totalPages;
                            applicableBWTotal += (iPageSet.PageCount * 2);
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += totalPages;
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                        else
                        {
                            // Colour sets are added to the black-and-white total as well as the
                            // colour total; the subtraction after the loop separates them again.
                            totalBWPages += iPageSet.PageCount;
                            if (iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                            {
                                totalColorPages += iPageSet.PageCount;
                                applicableColorTotal += (iPageSet.PageCount * 2);
                            }
                        }
                    }
                }
            }

            // Every counted set adds its pages to totalBWPages, colour sets included, so that sum
            // is the job's page count.
            totalPages = totalBWPages;
            // Complete the copy calculations.
            totalPages *= this.Copies;
            // For example, with Copies at 3 a totalBWPages of 40 becomes 120; a Copies of 0 zeroes
            // every count and the override-mode charges.
            totalBWPages *= this.Copies;
            totalColorPages *= this.Copies;
            totalChargesPerJob *= this.Copies;
            // Determine what actual charges are.
            actualBWPages = totalBWPages - totalColorPages;
            // actualBWPages now holds non-colour pages only: 30 black-and-white and 10 colour
            // pages give totalBWPages 40 and totalColorPages 10, so 40 − 10 = 30.
            actualColorPages = totalColorPages;
            // Calculate actual charges
            actualBWCost = actualBWPages * bwUnitCost;
            // Unit costs apply to post-copies page counts; for example 10 colour pages at 0.20
            // cost 2.00.
            actualColorCost = actualColorPages * colorUnitCost;
            applicableBWTotal *= this.Copies;
            applicableColorTotal *= this.Copies;
            applicableChargesTotal += totalChargesPerJob;
            // SubTotal is fixed here, before any BWPage, ColorPage, Fee or Shipping modifier
            // amounts are added below.
            subtotal = actualBWCost + actualColorCost + totalChargesPerJob;

            if (modifiers != null)
            {
                foreach (CostModifier iModifier in modifiers)
                {
                    // BWPage and ColorPage modifiers add value × units straight to the page costs,
                    // except in override mode with overridden unit costs; Fee and Shipping add
                    // here only outside override mode. Surcharge and Discount are applied in the
                    // loops further down, and AccessCode or any type without a case adds nothing.
                    switch (iModifier.Type)
                    {
                        case PACostModifierType.BWPage:
                            if (iModifier.ModifierValue != null && iModifier.ModifierValue.HasData &&
                                iModifier.ChargeableUnits != null && iModifier.ChargeableUnits.HasData &&
                                (this.PriceOption != PAPriceOption.OverrideCostMode || this.OverrodeCostPerUnit == false))
                            {
                                actualBWCost += (iModifier.ModifierValue.Value * iModifier.ChargeableUnits.Value);
                            }
                            break;
                        case PACostModifierType.ColorPage:
                            if (iModifier.ModifierValue != null && iModifier.ModifierValue.HasData &&
                                iModifier.ChargeableUnits != null && iModifier.ChargeableUnits.HasData &&
                                (this.PriceOption != PAPriceOption.OverrideCostMode || this.OverrodeCostPerUnit == false))
                            {
                                actualColorCost += (iModifier.ModifierValue.Value * iModifier.ChargeableUnits.Value);
                            }
                            break;
                        case PACostModifierType.Fee:
                        case PACostModifierType.Shipping:
                            if (iModifier.ModifierValue != null && iModifier.ModifierValue.HasData &&
                                iModifier.ChargeableUnits != null && iModifier.ChargeableUnits.HasData &&
                                this.PriceOption != PAPriceOption.OverrideCostMode)
                            {
                                totalChargesPerJob += (iModifier.ModifierValue.Value * iModifier.ChargeableUnits.Value);
                            }
                            break;
                        case PACostModifierType.Surcharge:
                        case PACostModifierType.Discount:
                            // This code is not in use.
                            break;
                        case PACostModifierType.AccessCode:
                            break;
                    }
                }
            }

            // Just for clarity in the UI.
            if (actualBWPages >= 0)
            {
                // These use the post-copies actual counts, so applicableBWTotal ends as non-colour
                // pages; the loop-built values survive only if a count is negative, which needs
                // negative page counts or Copies.
                applicableBWTotal = actualBWPages;
            }
            if (actualColorPages >= 0)
            {
                applicableColorTotal = actualColorPages;
            }

            // This base includes the modifier adjustments, and every surcharge and discount below
            // is measured against it before either is applied, so percentages do not compound.
            modifiedTotal = actualBWCost + actualColorCost + totalChargesPerJob;

            if (modifiers != null)
            {
                foreach (CostModifier iModifier in modifiers)
                {
                    // A surcharge with IgnoreOnZeroPrice true is skipped when the base total is
                    // zero or less, and ChargeableUnits is not consulted. With
                    // PercentageModifierOption Single the value divided by 100 is added as an
                    // amount, otherwise it is a percentage: a value of 10 on a 50.00 total adds
                    // 0.10 in Single mode and 5.00 otherwise.
                    if (iModifier.Type == PACostModifierType.Surcharge && iModifier.ModifierValue != null && iModifier.ModifierValue.HasData &&
                        (iModifier.IgnoreOnZeroPrice == null || iModifier.IgnoreOnZeroPrice == false || modifiedTotal > 0))
                    {
                        if (this.PercentageModifierOption == PAPercentageModifierOption.Single)
                        {
                            surchargesTotal += iModifier.ModifierValue.Value / 100;
                        }
                        else
                        {
                            surchargesTotal += (iModifier.ModifierValue.Value / 100.00M) * modifiedTotal;
                        }
                    }
                }
                foreach (CostModifier iModifier in modifiers)
                {
                    // Discounts follow the same skip and percentage rules as surcharges and use
                    // the same unadjusted base total.
                    if (iModifier.Type == PACostModifierType.Discount && iModifier.ModifierValue != null && iModifier.ModifierValue.HasData &&
                        (iModifier.IgnoreOnZeroPrice == null || iModifier.IgnoreOnZeroPrice == false || modifiedTotal > 0))
                    {
                        if (this.PercentageModifierOption == PAPercentageModifierOption.Single)
                        {
                            discountsTotal += iModifier.ModifierValue.Value / 100;
                        }
                        else
                        {
                            discountsTotal += (iModifier.ModifierValue.Value / 100.00M) * modifiedTotal;
                        }
                    }
                }
            }
            modifiedTotal += surchargesTotal;
            modifiedTotal -= discountsTotal;
            // Only the final total is floored at zero; DiscountsTotal and SurchargesTotal are
            // returned as computed, so discounts can exceed the amount charged.
            if (modifiedTotal < 0)
            {
                modifiedTotal = 0;
            }


            // NUp reports the job-level NUpCount, not any set's N-up, and PageCount equals
            // BWPageCount because colour pages are already inside the black-and-white total.
            return new JobCalculations
            {
                IsDuplex = this.IsDuplex,
                CountAsPhysical = this.CountAsPhysical,
                BWPageCount = totalBWPages,
                ColorPageCount = totalColorPages,
                PageCount = totalPages,
                NUp = this.NUpCount,
                Copies = this.Copies,
                ApplicableBWPageCount = applicableBWTotal,
                ApplicableColorPageCount = applicableColorTotal,
                ApplicableChargesPerJob = applicableChargesTotal,
                SubTotal = subtotal,
                ModifiedTotal = modifiedTotal,
                DiscountsTotal = discountsTotal,
                SurchargesTotal = surchargesTotal
            };
        }

        /// <summary>
        /// Determines the total number of pages in the job.
        /// </summary>
        /// <returns></returns>
        public int CalculateImpressions(out int bwPages, out int colorPages)
        {
            // Counts every set, with no Ignored or highlight filtering, no tabloid rule and no
            // CountAsPhysical check, so any N-up above 1 multiplies; Copies is not applied.
            bwPages = 0;
            colorPages = 0;

            foreach(PageSet iPageSet in PageSets)
            {
                if(iPageSet.NUp > 1)
                {
                    if(IsDuplex == true && iPageSet.IsDuplex == true)
                    {
                        bwPages += (iPageSet.PageCount * iPageSet.NUp * 2);
                        if(iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                        {
                            colorPages += (iPageSet.PageCount * iPageSet.NUp * 2);
                        }
                    }
                    else
                    {
                        bwPages += (iPageSet.PageCount * iPageSet.NUp);
                        if(iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                        {
                            colorPages += (iPageSet.PageCount * iPageSet.NUp);
                        }
                    }
                }
                else
                {
                    if(IsDuplex == true && iPageSet.IsDuplex == true)
                    {
                        bwPages += (iPageSet.PageCount * 2);
                        if(iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                        {
                            colorPages += (iPageSet.PageCount * 2);
                        }
                    }
                    else
                    {
                        bwPages += iPageSet.PageCount;
                        if(iPageSet.PageColor == PAPageColorDetails.EffectiveColor)
                        {
                            colorPages += iPageSet.PageCount;
                        }
                    }
                }
            }

            // For example, a 10-page black-and-white set and a 4-page colour set, both simplex,
            // give bwPages 14 and colorPages 4; subtracting leaves bwPages 10, and the return
            // value 14 is the job's total pages.
            bwPages -= colorPages;

            return bwPages + colorPages;
        }

        #endregion
    }
}
