/*
 * Declares the paper size operations callers use: reads, creation and updates that return a
 * ValidateResult, moving one size in the list order by a PAListOrderType, delete, and a duplicate
 * description check that also takes an id.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IPaperSizeService
    {
        List<PaperSize> GetAllPaperSizes();

        PaperSize Get(int id);

        ValidateResult Create(PaperSize paperSize);

        ValidateResult Update(PaperSize paperSize);

        ValidateResult Update(List<PaperSize> paperSizeList);

        ValidateResult UpdateListPosition(int paperSizeId, PAListOrderType listOrderMove);

        void Delete(int id);

        bool CheckDuplicateDescription(string description, int id);

    }
}
