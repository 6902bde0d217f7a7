namespace BrareTra.RALNOTEC.Models
{
    public class UserBalanceChecker
    {
        private PAAllowanceType _allowanceType;

        /// <summary>
        /// Creates a new balance checker that checks the balance using the specified rules.
        /// </summary>
        public UserBalanceChecker(PAAllowanceType allowanceType)
        {
            _allowanceType = allowanceType;
        }

        /// <summary>
        /// Calculates current balances for the given user and returns a formatted string.
        /// </summary>
        public string FormattedBalance(int decimalPlaces, decimal bwBalance, decimal colorBalance)
        {

            if (_allowanceType == PAAllowanceType.Counts)
            {
                // In Counts mode the two balances are shown as one whole-number total, for example
                // 3 and 4.6 show as "8".
                return (bwBalance + colorBalance).ToString("0");
            }



            // With decimalPlaces 2 the format is "0.00", so 3.456 shows as "3.46".
            return string.Format("¬¬Black/White¬: {0} / ##Colour#: {1}", bwBalance.ToString("0." + new string('0', decimalPlaces)), colorBalance.ToString("0." + new string('0', decimalPlaces)));


        }

        /// <summary>
        /// Determines if the current job triggers a balance exceeded notification.
        /// </summary>
        public bool BalanceExceeded(JobCalculations jobCalcs, decimal bwBalance, decimal colorBalance)
        {
            // In Mixed mode, a job with colour pages is checked against the colour balance only,
            // and a black-and-white-only job against the black-and-white balance only. In Counts
            // mode, the two balances are summed and the job is exceeded once that sum is zero or
            // below.
            return
                (_allowanceType != PAAllowanceType.Mixed || jobCalcs.ColourPages == 0 || colorBalance <= 0) &&
                        (_allowanceType != PAAllowanceType.Counts || jobCalcs.BlackWhitePages + jobCalcs.ColourPages <= 0 || bwBalance + colorBalance <= 0) &&
                        (_allowanceType == PAAllowanceType.Counts || _allowanceType == PAAllowanceType.Dollars || jobCalcs.ColourPages + jobCalcs.BlackWhitePages <= 0 || jobCalcs.ColourPages != 0 || bwBalance <= 0) &&
                        (_allowanceType != PAAllowanceType.Dollars || jobCalcs.ColourPages + jobCalcs.BlackWhitePages <= 0 || colorBalance <= 0);
        }

        /// <summary>
        /// Calculates changes to be made to the user's balance.
        /// </summary>
        public void CalculateBalanceChanges(JobCalculations jobCalcs, out decimal bwToDeduct, out decimal colorToDeduct)
        {
            bwToDeduct = colorToDeduct = 0;

            // Counts charges every page to the black-and-white balance. Dollars charges every page
            // to the colour balance. Any other type leaves both deductions at 0.
            if (_allowanceType == PAAllowanceType.Counts)
            {
                bwToDeduct = jobCalcs.BlackWhitePages + jobCalcs.ColourPages;
                colorToDeduct = 0;
            }
            else
                if (_allowanceType == PAAllowanceType.Dollars)
            {
                bwToDeduct = 0;
                colorToDeduct = jobCalcs.ColourPages + jobCalcs.BlackWhitePages;
            }
            else
                    if (_allowanceType == PAAllowanceType.Mixed)
                {
                    bwToDeduct = jobCalcs.BlackWhitePages;
                    colorToDeduct = jobCalcs.ColourPages;
                }

        }

    }
}
