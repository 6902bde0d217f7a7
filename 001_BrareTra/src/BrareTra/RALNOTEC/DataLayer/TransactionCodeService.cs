/*
 * Validates and persists transaction codes, and looks them up by job type or as a full list. Each
 * public method asks the stored factory for a fresh unit of work, casts it to BrareTraUnitOfWork
 * and wraps it in a TransactionCodeRespository. The unit of work is disposed when the call ends,
 * so none is shared between calls. Updates write only after validation reports success.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    using System.Collections.Generic;
    using BrareTra.Common.DataLayer;
    using Models;

    public class TransactionCodeService : ITransactionCodeService
    {
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        private static TransactionCodeService _publicInterface;

        //********************************************************************************
        // Constructors
        //********************************************************************************
        #region Constructors
        public TransactionCodeService() : this(new UnitOfWorkFactory()) { }

        /// <summary>
        /// The factory must create BrareTraUnitOfWork instances, because the explicit cast in each
        /// method throws InvalidCastException otherwise.
        /// </summary>
        public TransactionCodeService(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }
        #endregion

        //********************************************************************************
        // Service Api Methods
        //********************************************************************************
        #region Service Api Methods
        public ValidateResult Update(TransactionCode toUpdate)
        {
            // A null from Validate is replaced by a fresh result, so the write then depends on
            // what a new ValidateResult reports as Success.
            ValidateResult result = toUpdate.Validate() ?? new ValidateResult();
            if (result.Success)
            {
                using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
                    new TransactionCodeRespository(unitOfWork).Update(toUpdate);
            }
            return result;
        }

        public ValidateResult Update(IEnumerable<TransactionCode> transactionCodeList)
        {
            // Every code is validated and merged before any write, so one invalid code blocks the
            // whole batch. An empty list leaves the fresh result unchanged.
            ValidateResult result = new ValidateResult();
            foreach (TransactionCode toUpdate in transactionCodeList)
                result.Merge(toUpdate.Validate());
            if (result.Success)
            {
                // All codes in the batch go through one repository on a single unit of work.
                using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
                    new TransactionCodeRespository(unitOfWork).Update(transactionCodeList);
            }
            return result;
        }

        public TransactionCode Get(PAJobType type)
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
                return new TransactionCodeRespository(unitOfWork).Get(type);
        }

        public List<TransactionCode> ListAll()
        {
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
                return new TransactionCodeRespository(unitOfWork).ListAll();
        }
        #endregion
    }
}
