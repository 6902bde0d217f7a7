/*
 * Works out a job's cost from its cost drivers and holds the results under several names. The job
 * constructor passes the job's user and process modifiers to the drivers' Calculate, copies back
 * the unit costs, imposed counts and added cost, and derives the total from them. It then copies
 * the same counts and costs into the page, unit and actual-cost properties. Properties it does not
 * fill stay at zero unless a caller sets them.
 */
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    public class JobCalculations
    {
        /// <summary>
        /// Leaves every figure at zero.
        /// </summary>
        public JobCalculations()
        {
        }

        /// <summary>
        /// The job's figures worked out from its cost drivers with its user and process modifiers
        /// (Job.ExceedsUserBalance); a job without drivers has none.
        /// </summary>
        public JobCalculations(Job job)
        {
            // A job without drivers returns here, so every figure, TotalCost included, stays zero.
            if (job.CostDrivers == null)
                return;
            // Null modifiers are dropped, so Calculate gets a list of zero, one or two modifiers,
            // with the user modifier before the process modifier.
            var calcs = job.CostDrivers.Calculate(new[] { job.UserModifier, job.ProcessModifier }.Where(m => m != null).ToList());
            BWUnitCost = calcs.BWUnitCost;
            ColorUnitCost = calcs.ColorUnitCost;
            ImposedCount = calcs.ImposedCount;
            BWImposedCount = calcs.BWImposedCount;
            ColorImposedCount = calcs.ColorImposedCount;
            AddedCost = calcs.AddedCost;
            // Example: 10 black-and-white sheets at 0.05, 4 colour sheets at 0.20 and 1.00 added
            // give 0.50 + 0.80 + 1.00 = 2.30.
            TotalCost = BWImposedCount * BWUnitCost + ColorImposedCount * ColorUnitCost + AddedCost;
            // the same figures under the names the rules' page, unit and base cost conditions read
            LogicalBWPages = BWImposedCount;
            LogicalColorPages = ColorImposedCount;
            // The sum of the two counts; ImposedCount is copied but not used here.
            LogicalPages = BWImposedCount + ColorImposedCount;
            TotalBWUnits = BWImposedCount;
            TotalColorUnits = ColorImposedCount;
            TotalUnits = LogicalPages;
            ActualBWUnitCost = BWUnitCost;
            ActualColorUnitCost = ColorUnitCost;
        }

        /// <summary>What the job costs.</summary>
        public decimal Total => TotalCost;

        public int LogicalPages
        {
            get;
            set;
        }

        public int LogicalBWPages
        {
            get;
            set;
        }

        public int LogicalColorPages
        {
            get;
            set;
        }

        /// <summary>
        /// The physical page counts are not filled by the job constructor.
        /// </summary>
        public int PhysicalPages
        {
            get;
            set;
        }

        public int PhysicalBWPages
        {
            get;
            set;
        }

        public int PhysicalColorPages
        {
            get;
            set;
        }

        public decimal TotalUnits
        {
            get;
            set;
        }

        public decimal TotalBWUnits
        {
            get;
            set;
        }

        public decimal TotalColorUnits
        {
            get;
            set;
        }

        public decimal AdjustedBWUnitCost
        {
            get;
            set;
        }

        public decimal AdjustedColorUnitCost
        {
            get;
            set;
        }

        public decimal AdjustedAddedCosts
        {
            get;
            set;
        }

        public decimal ActualBWUnitCost
        {
            get;
            set;
        }

        public decimal ActualColorUnitCost
        {
            get;
            set;
        }

        public decimal ActualAddedCosts
        {
            get;
            set;
        }

        public decimal TotalCost
        {
            get;
            set;
        }

        /// <summary>
        /// Also not filled by the job constructor, and the total is not checked against it here.
        /// </summary>
        public decimal MinimumCost
        {
            get;
            set;
        }

        /// <summary>
        /// What JobCostDrivers.Calculate works out: unit costs, imposed (sheet) counts and the
        /// added cost.
        /// </summary>
        public decimal BWUnitCost { get; set; }
        public decimal ColorUnitCost { get; set; }
        public int ImposedCount { get; set; }
        public int BWImposedCount { get; set; }
        public int ColorImposedCount { get; set; }
        public decimal AddedCost { get; set; }
    }
}
