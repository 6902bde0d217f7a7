/*
 * Reads and writes paper sizes through a repository that the repository factory builds for each
 * unit of work. Every public method opens its own unit of work and disposes it before returning,
 * and writes call Commit after the repository calls. Create and both Update overloads validate
 * first and return a failing result without touching storage. Validation's duplicate-description
 * check opens a separate unit of work of its own. ListPosition sets the display order: Create
 * appends after the largest position, and UpdateListPosition renumbers every entry from 1 upward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BrareTra.RALNOTEC.Models;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class PaperSizeService : IPaperSizeService
    {
        readonly IUnitOfWorkFactory _unitOfWorkFactory;
        readonly IRepositoryFactory _repositoryFactory;

        static PaperSizeService Instance;

        /// <summary>
        /// Builds the concrete factories; the other constructor accepts any implementations of the
        /// two interfaces.
        /// </summary>
        public PaperSizeService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {

        }

        public PaperSizeService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }
        
        /// <summary>
        /// Sorting by ListPosition happens in memory, after ListAll returns.
        /// </summary>
        public List<PaperSize> GetAllPaperSizes()
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return Repository(unitOfWork).ListAll().OrderBy(p => p.ListPosition).ToList();
        }

        public PaperSize Get(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return Repository(unitOfWork).Get(id);
        }

        public ValidateResult Create(PaperSize paperSize)
        {
            var result = Validate(paperSize);
            if (!result.Success)
                return result;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                // The position is the largest existing one plus 1, or 1 when none exist: with
                // positions 1, 2 and 5 the new size gets 6.
                var repository = Repository(unitOfWork);
                // A new size goes to the end of the list.
                paperSize.ListPosition = repository.ListAll().Select(p => p.ListPosition).DefaultIfEmpty(0).Max() + 1;
                repository.Create(paperSize);
                unitOfWork.Commit();
            }
            return result;
        }     

        public ValidateResult Update(PaperSize paperSize)
        {
            var result = Validate(paperSize);
            if (!result.Success)
                return result;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Repository(unitOfWork).Update(paperSize);
                unitOfWork.Commit();
            }
            return result;
        }

        /// <summary>
        /// Every item is validated and the errors are merged before any write, so one invalid item
        /// means no item is updated.
        /// </summary>
        public ValidateResult Update(List<PaperSize> paperSizeList)
        {
            var result = new ValidateResult();
            foreach (var paperSize in paperSizeList)
                result.Merge(Validate(paperSize));
            if (!result.Success)
                return result;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Repository(unitOfWork).Update(paperSizeList);
                unitOfWork.Commit();
            }
            return result;
        }

        /// <summary>
        /// Moves one size to First, Up, Down or Last, clamped at the ends, then rewrites the
        /// positions of all sizes in the new order. An unknown id returns an error on PaperSizeId
        /// and commits nothing.
        /// </summary>
        public ValidateResult UpdateListPosition(int paperSizeId, PAListOrderType listOrderMove)
        {   
            var result = new ValidateResult();
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var list = Repository(unitOfWork).ListAll().OrderBy(p => p.ListPosition).ToList();
                var toMove = list.FirstOrDefault(p => p.PaperSizeId == paperSizeId);
                if (toMove == null)
                {
                    result.AddError("The paper size does not exist.", "PaperSizeId");
                    return result;
                }
                var index = list.IndexOf(toMove);
                // Any other enum value leaves the index unchanged, so the item stays put but
                // positions are still renumbered.
                switch (listOrderMove)
                {
                    case PAListOrderType.First: index = 0; break;
                    case PAListOrderType.Up: index = Math.Max(0, index - 1); break;
                    case PAListOrderType.Down: index = Math.Min(list.Count - 1, index + 1); break;
                    case PAListOrderType.Last: index = list.Count - 1; break;
                }
                // After Remove the list holds Count-1 items, so the Last index of Count-1 is
                // exactly its end and Insert accepts it.
                list.Remove(toMove);
                list.Insert(index, toMove);
                // Gaps close here: positions 1, 3 and 7 with the last item moved Up become 1, 2
                // and 3 with the last two swapped.
                for (var i = 0; i < list.Count; i++)
                    list[i].ListPosition = i + 1;
                unitOfWork.Commit();
            }
            return result;
        }

        public void Delete(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                Repository(unitOfWork).Delete(id);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// True when another paper size (not id) already has the description.
        /// </summary>
        public bool CheckDuplicateDescription(string description, int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                return Repository(unitOfWork).CountDescriptionOccurances(description, id) > 0;
        }

        /// <summary>
        /// A new repository is created on each call, bound to the given unit of work.
        /// </summary>
        private IPaperSizeRepository Repository(IUnitOfWork unitOfWork)
        {
            return _repositoryFactory.Create<IPaperSizeRepository>(unitOfWork);
        }

        /// <summary>
        /// The model's own checks, and a description no other paper size has.
        /// </summary>
        private ValidateResult Validate(PaperSize paperSize)
        {
            // A null result from the model's own checks is replaced by an empty one so the
            // duplicate check can add to it.
            var result = paperSize.Validate() ?? new ValidateResult();
            // This runs in its own unit of work, before the caller opens the one that writes.
            if (CheckDuplicateDescription(paperSize.Description, paperSize.PaperSizeId))
                result.AddError("A paper size with this description already exists.", "Description");
            return result;
        }
    }
}
