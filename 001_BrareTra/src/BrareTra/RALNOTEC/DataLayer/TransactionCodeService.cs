namespace BrareTra.RALNOTEC.DataLayer
{
    using System.Collections.Generic;
    using Common.DataLayer;
    using Models;

    /// <summary>
    /// Unlike SetupService this does not derive from BaseService, so it keeps its own factory
    /// references.
    /// </summary>
    public class TransactionCodeService : ITransactionCodeService
    {
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IRepositoryFactory _repositoryFactory;

        /// <summary>
        /// Static, so one value is shared by every instance of the service.
        /// </summary>
        private static TransactionCodeService _publicInterface;

        //********************************************************************************
        // Constructors
        //********************************************************************************
        #region Constructors
        public TransactionCodeService() { }
        #endregion

        //********************************************************************************
        // Service Api Methods
        //********************************************************************************
        #region Service Api Methods
        public ValidateResult Update(TransactionCode toUpdate) { return null; }

        /// <summary>
        /// Updates a batch of codes and returns a single ValidateResult for the whole list.
        /// </summary>
        public ValidateResult Update(IEnumerable<TransactionCode> transactionCodeList) { return null; }

        /// <summary>
        /// Looks up the transaction code by job type, so each job type has one code.
        /// </summary>
        public TransactionCode Get(PAJobType type) { return null; }

        public List<TransactionCode> ListAll() { return null; }
        #endregion
    }
}
