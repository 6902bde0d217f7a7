/*
 * Adds, reads, updates, deletes and counts paper sizes in the PaperSizes set of the context that
 * the unit of work supplies. Writes here only change tracked entities and never save, so
 * persisting them is left to code outside these methods.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class PaperSizeRepository:BaseRepository<PaperSize>, IPaperSizeRepository
    {
        public PaperSizeRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        private BrareTraEntities context
        {
            get { return DbContext; }
        }

        public List<PaperSize> ListAll()
        {
            return context.PaperSizes.ToList();
        }

        public void Create(PaperSize paperSize)
        {
            context.PaperSizes.Add(paperSize);
        }

        /// <summary>
        /// Only the description is copied onto the tracked row. An unknown id throws
        /// from First.
        /// </summary>
        public void Update(PaperSize paperSize)
        {
            PaperSize u = context.PaperSizes.First(x => x.PaperSizeId == paperSize.PaperSizeId);
            // SetValues copies every incoming property whose name matches onto the tracked row,
            // and marks only the values that differ as modified.
            context.Entry(u).CurrentValues.SetValues(paperSize);
        }

        /// <summary>
        /// Bulk update copies only the description. An id with no matching row throws from First.
        /// </summary>
        public void Update(List<PaperSize> paperSizeList)
        {
            foreach(var paperSize in paperSizeList)
                context.PaperSizes.First(x=>x.PaperSizeId==paperSize.PaperSizeId).Description = paperSize.Description;
            
        }

        public PaperSize Get(int id)
        {
            return context.PaperSizes.FirstOrDefault(x=>x.PaperSizeId==id);
        }

        public void Delete(int id)
        {
            // For an unknown id, Get returns null, and that null goes straight to Remove.
            context.PaperSizes.Remove(Get(id));
        }

        /// <summary>
        /// Counts other rows with this description, leaving out the given id, so a row being edited
        /// is not counted against itself. For example, rows 1 and 2 both "A4", queried with "A4"
        /// and id 1, gives 1.
        /// </summary>
        public int CountDescriptionOccurances(string description, int id)
        {
            return context.PaperSizes.Where(x=>x.Description==description)
                .Where(x=>x.PaperSizeId!=id)
                .Count();
        }
    }
}
