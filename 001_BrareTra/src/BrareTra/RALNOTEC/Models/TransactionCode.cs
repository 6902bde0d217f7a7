using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Accounting transaction code: a numeric Type with a Description and an AccountingCode. The
    /// 33-letter limit on Description is stated only in its comment; no setter or Validate here
    /// enforces it.
    /// </summary>
    public class TransactionCode : IModelValidate
    {
        /// <summary>
        /// Leaves Type at 0 and both strings null until they are set.
        /// </summary>
        public TransactionCode()
        {
        }

        #region properties

        /// <summary>
        /// Type of the transaction.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Type { get; set; }
        #endregion

        #region

        /// <summary>
        /// Description (33 letters maximum) for the transaction code.
        /// </summary>
        public string Description { get; set; }
        #endregion

        #region

        /// <summary>
        /// The accounting code assigned to this transaction code.
        /// </summary>
        public string AccountingCode { get; set; }
        #endregion

        #region

        /// <summary>
        /// Validate the transaction code.
        /// </summary>
        /// <returns>The validate result obj.</returns>
        public ValidateResult Validate()
        {
            // Always returns null. The Description length limit is therefore not checked here.
            return null;
        }
        #endregion
    }
}
