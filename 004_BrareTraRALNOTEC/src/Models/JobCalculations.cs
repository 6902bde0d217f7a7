/*
 * Holds a job's page counts, unit totals and costs as settable properties, with no logic of its
 * own to fill or check them.
 */
namespace BrareTra.RALNOTEC.Models
{
    public class JobCalculations
    {
        /// <summary>
        /// Nothing here keeps each total equal to the sum of its BW and Color parts; whoever fills
        /// the object sets all three.
        /// </summary>
        public int LogicalPages { get; set; }
        public int LogicalBWPages { get; set; }
        public int LogicalColorPages { get; set; }

        public int PhysicalPages { get; set; }
        public int PhysicalBWPages { get; set; }
        public int PhysicalColorPages { get; set; }

		public decimal TotalUnits { get; set; }
        public decimal TotalBWUnits { get; set; }
        public decimal TotalColorUnits { get; set; }

        public decimal AdjustedBWUnitCost { get; set; }
        public decimal AdjustedColorUnitCost { get; set; }
        public decimal AdjustedAddedCosts { get; set; }

        public decimal ActualBWUnitCost { get; set; }
        public decimal ActualColorUnitCost { get; set; }
        public decimal ActualAddedCosts { get; set; }

        public decimal TotalCost { get; set; }
        public decimal MinimumCost { get; set; }
    }
}
