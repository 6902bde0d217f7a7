using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Repository for TransactionCode rows; a row's id doubles as a PAJobType value, see Get.
    /// </summary>
    class TransactionCodeRespository : BaseRepository<TransactionCode>, ITransactionCodeRepository
    {
        public void Create( TransactionCode toCreate )
        {
            Db.TransactionCode.Add( toCreate );
            Db.SaveChanges();
        }

        /// <summary>
        /// Upsert: a missing id is created, otherwise Code, Month, Notes, Title, Username and Year
        /// are copied onto the tracked row.
        /// </summary>
        public void Update( TransactionCode toUpdate )
        {
            TransactionCode dbEntry =
                Db.TransactionCode.FirstOrDefault( t => t.TransactionCodeId == toUpdate.TransactionCodeId );

            if ( dbEntry == null ) {
                Ctx.Entry( toUpdate ).State = System.Data.Entity.EntityState.Added;
                Create( toUpdate );
                return;
            }

            dbEntry.Code = toUpdate.Code;
            dbEntry.Month = toUpdate.Month;
            dbEntry.Notes = toUpdate.Notes;
            dbEntry.Title = toUpdate.Title;
            dbEntry.Username = toUpdate.Username;
            dbEntry.Year = toUpdate.Year;
            Db.SaveChanges();
        }

        /// <summary>
        /// All rows are loaded once and matched in memory. Unknown ids are marked Added and
        /// inserted by the single SaveChanges at the end, so the whole list is saved in one call.
        /// </summary>
        public void Update( IEnumerable<TransactionCode> transactionCodeList )
        {
            var dbEntries = Db.TransactionCode.ToList();
            foreach ( var toUpdate in transactionCodeList ) {
                var dbEntry = dbEntries.FirstOrDefault( t => t.TransactionCodeId == toUpdate.TransactionCodeId );
                if ( dbEntry == null ) {
                    Ctx.Entry( toUpdate ).State = System.Data.Entity.EntityState.Added;
                    continue;
                }
                dbEntry.Code = toUpdate.Code;
                dbEntry.Month = toUpdate.Month;
                dbEntry.Notes = toUpdate.Notes;
                dbEntry.Title = toUpdate.Title;
                dbEntry.Username = toUpdate.Username;
                dbEntry.Year = toUpdate.Year;
            }
            Db.SaveChanges();
        }

        public TransactionCode Get( PAJobType type )
        {
            // Looks up by the integer value of the job type, so each TransactionCodeId must equal
            // its PAJobType value; returns null if none exists.
            TransactionCode dbEntry = Db.TransactionCode.FirstOrDefault( t => t.TransactionCodeId == (int) type );

            return dbEntry;
        }

        public List<TransactionCode> ListAll()
        {
            return Db.TransactionCode.ToList();
        }
    }
}
