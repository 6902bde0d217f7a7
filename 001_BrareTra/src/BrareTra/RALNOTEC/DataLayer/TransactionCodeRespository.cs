/*
 * Stores accounting details per job type: each TransactionCode row is matched by its integer Type,
 * and writes go through the shared Db context and save at once. The single and list updates insert
 * codes whose Type has no row, and otherwise copy Description and AccountingCode onto the stored
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class TransactionCodeRespository : BaseRepository<TransactionCode>, ITransactionCodeRepository
    {
        public TransactionCodeRespository( BrareTraUnitOfWork unitOfWork ) : base( unitOfWork )
        {
        }

        public void Create( TransactionCode toCreate )
        {
            Db.TransactionCode.Add( toCreate );
            Db.SaveChanges();
        }

        /// <summary>
        /// Upsert: a missing id is created, otherwise Description and AccountingCode are copied onto
        /// the tracked row.
        /// </summary>
        public void Update( TransactionCode toUpdate )
        {
            // Matches on Type, not on an id, so the Type of toUpdate decides which row changes.
            TransactionCode dbEntry =
                Db.TransactionCode.FirstOrDefault( t => t.Type == toUpdate.Type );

            if ( dbEntry == null ) {
                Ctx.Entry( toUpdate ).State = System.Data.Entity.EntityState.Added;
                Create( toUpdate );
                return;
            }

            dbEntry.Description = toUpdate.Description;
            dbEntry.AccountingCode = toUpdate.AccountingCode;
            Db.SaveChanges();
        }

        public void Update( IEnumerable<TransactionCode> transactionCodeList )
        {
            // Loads every code once and matches in memory by Type, so the whole list costs one
            // query; new codes are marked Added, and all inserts and edits commit in the single
            // SaveChanges below. If the list holds the same existing Type twice, the later entry's
            // values win.
            var dbEntries = Db.TransactionCode.ToList();
            foreach ( var toUpdate in transactionCodeList ) {
                var dbEntry = dbEntries.FirstOrDefault( t => t.Type == toUpdate.Type );
                if ( dbEntry == null ) {
                    Ctx.Entry( toUpdate ).State = System.Data.Entity.EntityState.Added;
                    continue;
                }
                dbEntry.Description = toUpdate.Description;
                dbEntry.AccountingCode = toUpdate.AccountingCode;
            }
            Db.SaveChanges();
        }

        public TransactionCode Get( PAJobType type )
        {
            // Looks up by the integer value of the job type, so each row's Type is
            // its PAJobType value; returns null if none exists.
            TransactionCode dbEntry = Db.TransactionCode.FirstOrDefault( t => t.Type == (int) type );

            return dbEntry;
        }

        public List<TransactionCode> ListAll()
        {
            return Db.TransactionCode.ToList();
        }
    }
}
