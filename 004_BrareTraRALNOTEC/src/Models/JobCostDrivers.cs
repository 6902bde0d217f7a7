/*
 * Holds the pricing inputs captured for a job and turns them into unit costs and imposed page
 * counts. Calculate first takes unit costs and an added cost from GetBaseCosts according to the
 * price option, then sums the page sets' imposition counts. When a modifier list is given,
 * Calculate then adjusts the costs through CalculateBaseCostModifications. The enum fields reach
 * XML only through integer shadow properties, so stored jobs hold enum numbers rather than names.
 * Clone builds an independent copy with a new list of cloned page sets, so a copy can be
 * recalculated without touching the original.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// A serializable model of information about ccpp that was captured 
    /// from a specific job. This model can then be re-passed through the
    /// ccpp calculator to ensure proper pricing for the job.
    /// </summary>
    [Serializable()]
    public class JobCostDrivers
    {
        /// <summary>
        /// Chooses how GetBaseCosts derives the black-and-white and color unit costs; see the
        /// branches there.
        /// </summary>
        private PAPriceOption priceOption;
        private decimal baseBWUnitCost;
        private decimal baseColorUnitCost;
        /// <summary>
        /// While false, the override unit costs below are kept but ignored by GetBaseCosts, even
        /// under the Overridden option.
        /// </summary>
        private bool overrodeCostPerUnit;
        private decimal overrodeBWUnitCost;
        private decimal overrodeColorUnitCost;
        /// <summary>
        /// Only when true does GetBaseCosts return overrodeAddedCostsDollarValue as the added cost;
        /// otherwise the added cost is zero.
        /// </summary>
        private bool overrodeAddedCosts;
        private decimal overrodeAddedCostsDollarValue;
        private PAPercentageModifierOption percentageModifierOption;
        private int copies;
        private bool isDuplex;
        private int nUpCount;
        private bool countAsPhysical;
        /// <summary>
        /// Every count and cost calculation iterates this list, so it must stay non-null; an empty
        /// list yields zero pages and zero sheets.
        /// </summary>
        private List<PageSet> pageSets;

        /// <summary>
        /// The defaults pair the Overridden option with overrodeCostPerUnit left false, so a fresh
        /// instance is priced at the base unit costs until an override is switched on.
        /// </summary>
        public JobCostDrivers()
        {
            // default values
            priceOption = PAPriceOption.Overridden;
            percentageModifierOption = PAPercentageModifierOption.Add;
            copies = 0;
            isDuplex = true;
            nUpCount = 0;
            countAsPhysical = true;
            pageSets = new List<PageSet>();
        }

        #region Properties
        /// <summary>
        /// Kept out of XML so the enum is written only through PriceOptionSerialize, as its numeric
        /// value.
        /// </summary>
        [XmlIgnore]
        public PAPriceOption PriceOption
        {
            get { return priceOption; }
            set { priceOption = value; }
        }

        /// <summary>
        /// Serialized as an int under the element name PriceOption. The cast on read does no range
        /// check, so a number with no matching enum member loads without error, and renumbering the
        /// enum would change the meaning of stored jobs.
        /// </summary>
        [XmlElement("PriceOption")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int PriceOptionSerialize
        {
            get
            {
                return (int)priceOption;
            }
            set
            {
                priceOption = (PAPriceOption)value;
            }
        }

        public decimal BaseBWUnitCost
        {
            get { return baseBWUnitCost; }
            set { baseBWUnitCost = value; }
        }
        public decimal BaseColorUnitCost
        {
            get { return baseColorUnitCost; }
            set { baseColorUnitCost = value; }
        }

        public bool OverrodeCostPerUnit
        {
            get { return overrodeCostPerUnit; }
            set { overrodeCostPerUnit = value; }
        }
        public decimal OverriddenBWUnitCost
        {
            get { return overrodeBWUnitCost; }
            set { overrodeBWUnitCost = value; }
        }
        public decimal OverriddenColorUnitCost
        {
            get { return overrodeColorUnitCost; }
            set { overrodeColorUnitCost = value; }
        }

        public bool OverrodeAddedCosts
        {
            get { return overrodeAddedCosts; }
            set { overrodeAddedCosts = value; }
        }
        public decimal OverriddenAddedCosts
        {
            get { return overrodeAddedCostsDollarValue; }
            set { overrodeAddedCostsDollarValue = value; }
        }

        /// <summary>
        /// Like PriceOption, kept out of XML in favour of the integer property below.
        /// </summary>
        [XmlIgnore]
        public PAPercentageModifierOption PercentageModifierOption
        {
            get { return percentageModifierOption; }
            set { percentageModifierOption = value; }
        }

        [XmlElement("PercentageModifierOption")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        public int PercentageModifierOptionSerialize
        {
            get
            {
                return (int)percentageModifierOption;
            }
            set
            {
                percentageModifierOption = (PAPercentageModifierOption)value;
            }
        }

        public int Copies
        {
            get { return copies; }
            set { copies = value; }
        }

        /// <summary>
        /// Passed to every page set's imposition call, so changing it changes the page and sheet
        /// counts used for pricing.
        /// </summary>
        public bool IsDuplex
        {
            get { return isDuplex; }
            set { isDuplex = value; }
        }

        public int NUpCount
        {
            get { return nUpCount; }
            set { nUpCount = value; }
        }

        public bool CountAsPhysical
        {
            get { return countAsPhysical; }
            set { countAsPhysical = value; }
        }

        public List<PageSet> PageSets
        {
            get { return this.pageSets; }
            set { pageSets = value; }
        }
        #endregion Properties

        /// <summary>
        /// Returns false for an empty list; throws if PageSets was set to null, since Any needs a
        /// source sequence.
        /// </summary>
        public bool HasColorPages()
        {
            // determine if there is at least one color page in the pagesets
            return pageSets.Any(ps => ps.HasColorPages());
        }

        /// <summary>
        /// Copies every field one for one, then gives the copy a new list filled with each page
        /// set's own Clone(), so adding or removing sets on the copy leaves this instance's list
        /// untouched.
        /// </summary>
        public JobCostDrivers Clone()
        {
            JobCostDrivers cpp = new JobCostDrivers();

            cpp.priceOption = priceOption;
            cpp.baseBWUnitCost = baseBWUnitCost;
            cpp.baseColorUnitCost = baseColorUnitCost;
            cpp.overrodeCostPerUnit = overrodeCostPerUnit;
            cpp.overrodeBWUnitCost = overrodeBWUnitCost;
            cpp.overrodeColorUnitCost = overrodeColorUnitCost;
            cpp.overrodeAddedCosts = overrodeAddedCosts;
            cpp.overrodeAddedCostsDollarValue = overrodeAddedCostsDollarValue;
            cpp.percentageModifierOption = percentageModifierOption;
            cpp.copies = copies;
            cpp.isDuplex = isDuplex;
            cpp.nUpCount = nUpCount;
            cpp.countAsPhysical = countAsPhysical;

            cpp.pageSets = new List<PageSet>();
            foreach (PageSet ps in pageSets)
            {
                PageSet clone = ps.Clone();
                cpp.pageSets.Add(clone);
            }

            return cpp;
        }


        /// <summary>
        /// Without modifiers the result holds the price option's unit costs and the raw imposition
        /// counts. Example: Overridden with OverrodeCostPerUnit set, overrides of 0.05 and 0.20,
        /// and one active Add modifier of 0.01 on BWCost give BWUnitCost 0.06 and ColorUnitCost
        /// 0.20.
        /// </summary>
        public JobCalculations Calculate(List<CostModifier> modifiers = null)
        {
            decimal bwUnitCost, clrUnitCost, addonDollarVal;
            int bwCount, clrCount, totalPages;

            // The added cost travels in addonDollarVal and is handed to the modifier step in the
            // base-cost position, so BaseCost modifiers adjust it.
            addonDollarVal = GetBaseCosts(out bwUnitCost, out clrUnitCost);
            // The return value is the sheet total, which ends up in ImposedCount; bwCount and
            // clrCount hold page counts.
            totalPages = CalculateImposition(out bwCount, out clrCount);

            if (modifiers != null)
            {
                CalculateBaseCostModifications(
                    modifiers,
                    ref bwUnitCost,
                    ref clrUnitCost,
                    ref addonDollarVal
                    );

                CalculateBaseCountModifications(
                    modifiers,
                    ref bwCount,
                    ref clrCount,
                    ref totalPages
                    );
            }

            JobCalculations calc = new JobCalculations();

            calc.BWUnitCost = bwUnitCost;
            calc.ColorUnitCost = clrUnitCost;
            calc.ImposedCount = totalPages;
            calc.BWImposedCount = bwCount;
            calc.ColorImposedCount = clrCount;
            calc.AddedCost = addonDollarVal;

            return calc;
        }

        /// <summary>
        /// Runs the sheet-cost path without the added cost only to obtain the page counts. The cost
        /// and the sheet total are discarded, and the result is black-and-white plus color pages,
        /// e.g. 10 + 4 = 14.
        /// </summary>
        public int CalculateImpressions(out int bwPages, out int colorPages)
        {
            decimal sheetCost;
            CalculateSheetCost(false, out bwPages, out colorPages, out sheetCost);
            return bwPages + colorPages;
        }

        /// <summary>
        /// Sums each page set's black-and-white count, color count and net worksheet count, all
        /// computed with the job's duplex flag; an empty PageSets gives zero for all three.
        /// </summary>
        private int CalculateImposition(out int bwPages, out int colorPages)
        {
            bwPages = 0;
            colorPages = 0;
            int sheets = 0;
            // Reassigned by every page set call, so it carries only one set's sheet count at a
            // time before being added to sheets.
            int worksheetNet = 0;

            foreach (PageSet ps in PageSets)
            {
                int localBW = 0;
                int localColor = 0;
                ps.CalculateImposition(this.IsDuplex, out localBW, out localColor, out worksheetNet);

                bwPages += localBW;
                colorPages += localColor;
                sheets += worksheetNet;
            }

            return sheets;
        }

        /// <summary>
        /// Prices the imposed pages at the unit costs from GetBaseCosts: 10 black-and-white pages
        /// at 0.05 and 4 color pages at 0.20 give 1.30, plus the added cost when addAddonCost is
        /// true. Returns the sheet total, not the cost.
        /// </summary>
        private int CalculateSheetCost(bool addAddonCost, out int bwPages, out int colorPages, out decimal sheetCost)
        {
            decimal bwUnitCost;
            decimal clrUnitCost;
            decimal addedCost = GetBaseCosts(out bwUnitCost, out clrUnitCost);

            int sheetTotal = CalculateImposition(out bwPages, out colorPages);

            sheetCost = bwPages * bwUnitCost + colorPages * clrUnitCost;
            if (addAddonCost)
                sheetCost += addedCost;

            return sheetTotal;
        }

        private decimal CalculateAddCost(List<CostModifier> modifiers)
        {
            decimal a, b, c;
            return CalculateAddCost(modifiers, out a, out b, out c, false);
        }

        /// <summary>
        /// Only active modifiers of type Additional count. Those based on AddedCost are summed into
        /// the out totals by the cost they impact, and FinalCost ones are dropped. Every other base
        /// is summed into the return value instead.
        /// </summary>
        private decimal CalculateAddCost(List<CostModifier> modifiers, out decimal bwM, out decimal colorM, out decimal baseM, bool mod)
        {
            decimal printOn = 0;

            // The outs start at zero, so each call reports sums from this list alone.
            bwM = 0;
            colorM = 0;
            baseM = 0;

            foreach (CostModifier cm in modifiers)
            {
                if (cm.Active && cm.CostType == CostModifierType.Additional)
                {
                    if (cm.CalculateBase == CostModifierBase.AddedCost)
                    {
                        switch (cm.ImpactCost)
                        {
                            case CostModifierImpact.BaseCost:
                                baseM += cm.PriceModifier;
                                break;
                            case CostModifierImpact.BWCost:
                                bwM += cm.PriceModifier;
                                break;
                            case CostModifierImpact.ColorCost:
                                colorM += cm.PriceModifier;
                                break;
                            case CostModifierImpact.FinalCost:
                                // no final cost
                                break;
                        }
                    }
                    else
                    {
                        printOn += cm.PriceModifier;
                    }
                }
            }

            return printOn;
        }

        private void CalculateImprints(out decimal bwImprint, out decimal colorImprint)
        {
            int bw = 0;
            int color = 0;
            bwImprint = 0;
            colorImprint = 0;

            foreach (PageSet ps in pageSets)
            {
                ps.CalculateImposition(this.IsDuplex, out bw, out color);
                bwImprint += bw;
                colorImprint += color;
            }
        }

        /// <summary>
        /// Adds each active modifier's PriceModifier to the base, black-and-white or color cost
        /// named by ImpactCost, and FinalCost changes nothing. For the Additional type only the
        /// ManualOrCalculatedUnitCost base is applied here; AddedCost-based ones are left to
        /// CalculateAddCost.
        /// </summary>
        private void CalculateBaseCostingModifications(List<CostModifier> modifiers, ref decimal baseUnitCost, ref decimal bwUnitCost, ref decimal clrUnitCost)
        {
            foreach (CostModifier cm in modifiers)
            {
                if (cm.Active)
                {
                    switch (cm.CostType)
                    {
                        case CostModifierType.Add:
                            if (cm.Active)
                            {
                                switch (cm.ImpactCost)
                                {
                                    case CostModifierImpact.BaseCost:
                                        baseUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.BWCost:
                                        bwUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.ColorCost:
                                        clrUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.FinalCost:
                                        // not applicable, so not implemented
                                        break;
                                }
                            }
                            break;
                        case CostModifierType.Percentage:
                            if (cm.Active)
                            {
                                switch (cm.ImpactCost)
                                {
                                    case CostModifierImpact.BaseCost:
                                        baseUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.BWCost:
                                        bwUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.ColorCost:
                                        clrUnitCost += cm.PriceModifier;
                                        break;
                                    case CostModifierImpact.FinalCost:
                                        // not applicable, so not implemented
                                        break;
                                }
                            }
                            break;
                        case CostModifierType.Additional:
                            switch (cm.CalculateBase)
                            {
                                case CostModifierBase.ManualOrCalculatedUnitCost:
                                    switch (cm.ImpactCost)
                                    {
                                        case CostModifierImpact.BaseCost:
                                            baseUnitCost += cm.PriceModifier;
                                            break;
                                        case CostModifierImpact.BWCost:
                                            bwUnitCost += cm.PriceModifier;
                                            break;
                                        case CostModifierImpact.ColorCost:
                                            clrUnitCost += cm.PriceModifier;
                                            break;
                                        case CostModifierImpact.FinalCost:
                                            // not applicable, so not implemented
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The parameter order differs from CalculateBaseCostingModifications, so the call below
        /// reorders the arguments. Unit-cost modifiers are applied first, then Additional modifiers
        /// based on AddedCost are added on top. Example: a BW cost of 0.05 with an Add of 0.01 and
        /// an AddedCost-based Additional of 0.02 ends at 0.08.
        /// </summary>
        private void CalculateBaseCostModifications(List<CostModifier> modifiers, ref decimal bwUnitCost, ref decimal clrUnitCost, ref decimal baseUnitCost)
        {
            // Apply the modifiers to the unit costs
            CalculateBaseCostingModifications(modifiers, ref baseUnitCost, ref bwUnitCost, ref clrUnitCost);

            // Calculate additional values for total
            decimal baseAdditionalCost, bwAdditionalCost, clrAdditionalCost;
            // Only the out sums are used; the returned total of other Additional modifiers is not
            // added to any cost here.
            CalculateAddCost(modifiers, out bwAdditionalCost, out clrAdditionalCost, out baseAdditionalCost, true);

            baseUnitCost += baseAdditionalCost;
            bwUnitCost += bwAdditionalCost;
            clrUnitCost += clrAdditionalCost;
        }

        private void CalculateBaseCountModifications(List<CostModifier> modifiers, ref int bwCount, ref int clrCount, ref int imposePageCount)
        {
        }

        #region Base Costs

        /// <summary>
        /// Returns the added cost and sets the per-page unit costs from the price option.
        /// PerPageByPageSet weighs each page set's per-page costs by its share of the job's pages,
        /// so 2 bw pages at 0.05 and 2 at 0.07 give a bw cost of 0.06 (a colour without pages sums
        /// the sets' costs, as no page is priced at it). JBFixedAmount gives zero unit costs, and
        /// Overridden uses the override values only when OverrodeCostPerUnit is set. Every other
        /// option falls back to the base costs.
        /// </summary>
        private decimal GetBaseCosts(out decimal bwCost, out decimal colorCost)
        {
            bwCost = 0;
            colorCost = 0;
            decimal addedCost = 0;

            if (priceOption == PAPriceOption.PerPageByPageSet)
            {
                int bwPages, colorPages;
                // Called only for the job-wide page totals that each set's share is divided by;
                // the sheet total it returns is not needed.
                CalculateImposition(out bwPages, out colorPages);
                foreach (PageSet ps in this.PageSets)
                {
                    // The zero check avoids a DivideByZeroException when the job has no pages of
                    // that kind.
                    bwCost += bwPages == 0 ? ps.CostPerBWPage : ps.CostPerBWPage * ps.BWPages / bwPages;
                    colorCost += colorPages == 0 ? ps.CostPerColorPage : ps.CostPerColorPage * ps.ColorPages / colorPages;
                }
            }
            else
            {
                switch (priceOption)
                {
                    case PAPriceOption.JBFixedAmount:
                        bwCost = 0;
                        colorCost = 0;
                        break;
                    // Only this branch consults the override flag; the other options never read
                    // the override unit costs.
                    case PAPriceOption.Overridden:
                        if (overrodeCostPerUnit)
                        {
                            bwCost = overrodeBWUnitCost;
                            colorCost = overrodeColorUnitCost;

                        }
                        else
                        {
                            bwCost = baseBWUnitCost;
                            colorCost = baseColorUnitCost;
                        }
                        break;
                    default:
                        bwCost = baseBWUnitCost;
                        colorCost = baseColorUnitCost;
                        break;

                }
            }

            // The added cost does not depend on priceOption: it is the override value when the
            // flag is set and zero otherwise.
            if (overrodeAddedCosts)
            {
                addedCost = overrodeAddedCostsDollarValue;
            }

            return addedCost;
        }
        #endregion Base Costs
    }
}
