/*
 * Stores and reads PaperSize records through the BaseRepository helpers, adding a batch upsert and
 * a duplicate-description count.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer;

internal class PaperSizeRepository : BaseRepository<PaperSize>, IPaperSizeRepository
{
    public List<PaperSize> ListAll() => PaperSizesGet();

    public void Create(PaperSize paperSize) => AddEntity(paperSize);

    public void Update(PaperSize paperSize) => ModifyEntity(paperSize);

    /// <summary>
    /// Upsert: each item is looked up by PaperSizeId, and an existing record is modified while a
    /// missing one is added.
    /// </summary>
    public void Update(List<PaperSize> paperSizeList)
    {
        foreach (PaperSize localItem in paperSizeList)
        {
            PaperSize existingItem = GetEntity(localItem.PaperSizeId);

            if (existingItem != null)
            {
                Update(localItem);
            }
            else
            {
                Create(localItem);
            }
        }
    }

    public PaperSize Get(int id) => GetEntity(id);

    /// <summary>
    /// Deletion passes a stub carrying only the id instead of loading the record first.
    /// </summary>
    public void Delete(int id) => RemoveEntity(new PaperSize() { PaperSizeId = id });

    /// <summary>
    /// An id of 0 counts every match; any other id excludes that record, so editing id 5 ignores
    /// record 5's own description.
    /// </summary>
    public int CountDescriptionOccurances(string description, int id) => GetEntityInvariantQueryable().Where(paperSize => paperSize.Description == description &&
        (id == 0 || paperSize.PaperSizeId != id)).Count();
}
