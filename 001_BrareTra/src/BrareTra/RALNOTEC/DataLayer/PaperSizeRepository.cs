using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class PaperSizeRepository:BaseRepository<PaperSize>, IPaperSizeRepository
    {
        public List<PaperSize> ListAll()
        {
            return context.PaperSizes.ToList();
        }

        /// <summary>
        /// Nothing is written until the context is saved.
        /// </summary>
        public void Create(PaperSize paperSize)
        {
            context.PaperSizes.Add(paperSize);
        }

        /// <summary>
        /// Only the two description fields are copied onto the tracked row. An unknown id throws
        /// from First.
        /// </summary>
        public void Update(PaperSize paperSize)
        {
            PaperSize u = context.PaperSizes.First(x => x.ID == paperSize.ID);
            u.PaperDescription = paperSize.PaperDescription;
            u.UsedDescription = paperSize.UsedDescription;
        }

        /// <summary>
        /// Bulk update copies only UsedDescription; PaperDescription is left as stored. An id with
        /// no matching row throws from First.
        /// </summary>
        public void Update(List<PaperSize> paperSizeList)
        {
            foreach(var paperSize in paperSizeList)
                context.PaperSizes.First(x=>x.ID==paperSize.ID).UsedDescription = paperSize.UsedDescription;
            
        }

        public PaperSize Get(int id)
        {
            return context.PaperSizes.FirstOrDefault(x=>x.ID==id);
        }

        public void Delete(int id)
        {
            context.PaperSizes.Remove(Get(id));
        }

        /// <summary>
        /// Excludes the row with the given id, so a size keeping its own description counts 0.
        /// Comparison is exact equality in the query.
        /// </summary>
        public int CountDescriptionOccurances(string description, int id)
        {
            return context.PaperSizes.Where(x=>x.PaperDescription==description)
                .Where(x=>x.ID!=id)
                .Count();
        }
    }
}
