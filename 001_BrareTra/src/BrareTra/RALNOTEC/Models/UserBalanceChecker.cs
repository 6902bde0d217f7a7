/*
 * Applies a user's allowance in one of two units chosen at construction: money for
 * PAAllowanceType.Monetary, and pages for any other allowance type. Each public method switches on
 * that type and passes the same black-and-white and color balances to a matching private helper.
 * That helper reads either the job's costs or its tracking page counts for the black and color
 * modes. Callers can thus check a job against the balances, work out what to deduct and format
 * what remains without knowing the unit.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class UserBalanceChecker
    {
        private PAAllowanceType _allowanceType;

        /// <param name="allowanceType">The allowance type to use</param>
        public UserBalanceChecker(PAAllowanceType allowanceType)
        {
            _allowanceType = allowanceType;
        }

        public string FormattedBalance(int decimalPlaces, decimal bwBalance, decimal colorBalance)
        {
            switch (_allowanceType)
            {
                case PAAllowanceType.Monetary:
                    return FormattedBalance_Monetary(decimalPlaces, bwBalance, colorBalance);

                default:
                    return FormattedBalance_PageCount(decimalPlaces, bwBalance, colorBalance);
            
            }
        }

        public bool BalanceExceeded(JobCalculations jobCalcs, decimal bwBalance, decimal colorBalance)
        {
            switch (_allowanceType)
            {
                case PAAllowanceType.Monetary:
                    return BalanceExceeded_Monetary(jobCalcs, bwBalance, colorBalance);

                default:
                    return BalanceExceeded_PageCount(jobCalcs, bwBalance, colorBalance);

            }
        }

        public void CalculateBalanceChanges(JobCalculations jobCalcs, out decimal bwToDeduct, out decimal colorToDeduct)
        {
            switch (_allowanceType)
            {
                case PAAllowanceType.Monetary:
                    CalculateBalanceChanges_Monetary(jobCalcs, out bwToDeduct, out colorToDeduct);
                    break;

                default:
                    CalculateBalanceChanges_PageCount(jobCalcs, out bwToDeduct, out colorToDeduct);
                    break;

            }
        }

        private string FormattedBalance_Monetary(int decimalPlaces, decimal bwBalance, decimal colorBalance)
        {
            // The format string is 0. followed by decimalPlaces zeros, so 2 gives 0.00 and shows
            // 12.5 as 12.50; with 0 the pattern is 0. and no decimals show.
            return string.Format("bw {0}, color {1}", Convert.ToDecimal(bwBalance).ToString("0." + (new String('0', decimalPlaces))), Convert.ToDecimal(colorBalance).ToString("0." + (new String('0', decimalPlaces))));
        }

        private string FormattedBalance_PageCount(int decimalPlaces, decimal bwBalance, decimal colorBalance)
        {
            // Convert.ToInt32 rounds to even, so balances of 0.4 and 0.3 both become 0 and give
            // the under-one-page text; otherwise 3.6 and 2 become 4 and 2, for a total of 6.
            int total = Convert.ToInt32(bwBalance) + Convert.ToInt32(colorBalance);

            if ((total == 0) && (bwBalance > 0 || colorBalance > 0))
                return "< 1 page remaining";

            return total.ToString() + " page remaining";
        }

        private bool BalanceExceeded_Monetary(JobCalculations jobCalcs, decimal bwBalance, decimal colorBalance)
        {
            // A job counts as over budget when either mode's cost alone exceeds that mode's
            // balance; the two balances are never pooled.
            return jobCalcs.Costs[(int)PAColorModeCalcs.Black].Total > bwBalance || jobCalcs.Costs[(int)PAColorModeCalcs.Color].Total > colorBalance;
        }

        private bool BalanceExceeded_PageCount(JobCalculations jobCalcs, decimal bwBalance, decimal colorBalance)
        {
            // Balances are rounded to whole pages before the comparison, so a balance of 4.5
            // becomes 4 and a 5-page job exceeds it.
            return jobCalcs.Quantities[(int)PAColorModeCalcs.Black].TotalTrackingPages > Convert.ToInt32(bwBalance) || jobCalcs.Quantities[(int)PAColorModeCalcs.Color].TotalTrackingPages > Convert.ToInt32(colorBalance);

        }

        private void CalculateBalanceChanges_Monetary(JobCalculations jobCalcs, out decimal bwToDeduct, out decimal colorToDeduct)
        {
            bwToDeduct = jobCalcs.Costs[(int)PAColorModeCalcs.Black].Total;
            colorToDeduct = jobCalcs.Costs[(int)PAColorModeCalcs.Color].Total;
        }

        private void CalculateBalanceChanges_PageCount(JobCalculations jobCalcs, out decimal bwToDeduct, out decimal colorToDeduct)
        {
            bwToDeduct = jobCalcs.Quantities[(int)PAColorModeCalcs.Black].TotalTrackingPages;
            colorToDeduct = jobCalcs.Quantities[(int)PAColorModeCalcs.Color].TotalTrackingPages;
        }
    }
}
