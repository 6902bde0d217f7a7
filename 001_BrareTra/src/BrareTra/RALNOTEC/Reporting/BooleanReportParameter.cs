/*
 * A report parameter holding a boolean Value and a Default; its parameter-list generation, cloning
 * and validation each return null.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Reporting
{
    public class BooleanReportParameter : ReportParameter
    {
        #region Fields and Properties

        public bool Value { get; set; }
        public bool Default { get; set; }

        #endregion


        public override List<KeyValuePair<string, object>> GenerateParameterList()
        { return null; }




     

        public override ReportParameter Clone()
        {
            return null;
        }

        public override ValidateResult Validate()
        {
            return null;
        }


    }
}
