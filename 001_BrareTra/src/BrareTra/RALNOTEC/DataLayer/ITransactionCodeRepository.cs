/*
 * Declares storage for transaction codes: create, update one or a batch, fetch by PAJobType, and
 * list all.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the Transaction Code Repository.
    /// </summary>
    public interface ITransactionCodeRepository
    {
        void Create(TransactionCode toCreate);

        void Update(TransactionCode toUpdate);

        void Update(IEnumerable<TransactionCode> transactionCodeList);

        TransactionCode Get(PAJobType type);

        List<TransactionCode> ListAll();
    }
}
