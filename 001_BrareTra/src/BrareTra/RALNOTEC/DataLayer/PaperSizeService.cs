using System.Collections.Generic;
using System.Linq.Expressions;
using BrareTra.Common.Models;
using BrareTra.RALNOTEC.Models;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Data service behind IPaperSizeService for the paper sizes used to classify print jobs:
    /// listing, fetching, creating, updating singly or in bulk, reordering, deleting and duplicate
    /// checks.
    /// </summary>
    public class PaperSizeService : IPaperSizeService
    {
        readonly IUnitOfWorkFactory _unitOfWorkFactory;
        readonly IRepositoryFactory _repositoryFactory;

        static PaperSizeService Instance;

        public PaperSizeService()
        {

        }

        /// <summary>
        /// Takes the unit-of-work and repository factories, so a container such as Ninject can
        /// supply them when building the service.
        /// </summary>
        public PaperSizeService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
        }
        
        public List<PaperSize> GetAllPaperSizes()
        {
            return null;
        }

        public PaperSize Get(int id)
        {
            return null;
        }

        public ValidateResult Create(PaperSize paperSize)
        {
            return null;
        }     

        public ValidateResult Update(PaperSize paperSize)
        {
            return null;
        }

        public ValidateResult Update(List<PaperSize> paperSizeList)
        {
            return null;
        }

        /// <summary>
        /// Moves one paper size within the display order, in the direction given by listOrderMove.
        /// </summary>
        public ValidateResult UpdateListPosition(int paperSizeId, PAListOrderType listOrderMove)
        {   
            return null;
        }

        public void Delete(int id)
        {
        }

        public bool CheckDuplicateDescription(string description, int id)
        {
            return true;
        }
    }
}
