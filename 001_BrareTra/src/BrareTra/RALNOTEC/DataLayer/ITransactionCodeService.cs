/*
 * Service contract for transaction codes: like the repository's, but updates answer with a
 * ValidateResult and there is no create.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Transaction Code Service
    /// </summary>
    public interface ITransactionCodeService
    {
        ValidateResult Update(TransactionCode toUpdate);

        ValidateResult Update(IEnumerable<TransactionCode> transactionCodeList);

        TransactionCode Get(PAJobType type);

        List<TransactionCode> ListAll();
    }
}
