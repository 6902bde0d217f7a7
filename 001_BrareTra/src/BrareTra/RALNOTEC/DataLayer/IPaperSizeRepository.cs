/*
 * Declares storage for PaperSize records: list all, get and delete by id, create, update one or a
 * whole list, and count description occurrences for a description and id.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface IPaperSizeRepository
    {

        List<PaperSize> ListAll();

        void Create(PaperSize paperSize);

        void Update(PaperSize paperSize);

        void Update(List<PaperSize> paperSizeList);

        PaperSize Get(int id);

        void Delete(int id);

        int CountDescriptionOccurances(string description, int id);

    }
}
