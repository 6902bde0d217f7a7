using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Model;
using BrareTra.Common.DataLayer;
using BrareTra.Common;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.DataLayer
{
    public partial class PaperSizeService : IPaperSizeService
    {
        IUnitOfWorkFactory _unitOfWorkFactory;
        IRepositoryFactory _repositoryFactory;

        IRepositoryFactory RepositoryFactory
        {
            get
            {
                // Without injected factories, a new default factory is built on each access. The
                // parameterless constructor always takes this path.
                return _repositoryFactory ?? new RepositoryFactory();
            }
        }

        IUnitOfWorkFactory UnitOfWorkFactory
        {
            get
            {
                return _unitOfWorkFactory ?? new UnitOfWorkFactory();
            }
        }

        public PaperSizeService()
        {
        }

        public PaperSizeService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Get all paper sizes
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_View)]
        public List<PaperSize> GetAllPaperSizes()
        {
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);
                // The unit of work is disposed when the using block exits, so the results are
                // materialised with ToList before that happens.
                return paperSizeRepository.GetAll().Select(p => p.ToPaperSizeModel()).ToList();
            }
        }

        /// <summary>
        /// Get paper size
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_View)]
        public PaperSize Get(int id)
        {
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);
                // The returned model is mapped while the unit of work is still open.
                return paperSizeRepository.Get(id).ToPaperSizeModel();
            }
        }

        /// <summary>
        /// Create new entity
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_Add)]
        public ValidateResult Create(PaperSize paperSize)
        {
            //Validate before we hit the database
            var validateResult = Validate(paperSize, ValidationActionType.Insert);
            if(validateResult.Result != PAResult.Success)
            {
                return validateResult;
            }

            using(var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);
                
                //Create the entity
                var paperSizeEntity = PaperSizeMappers.ToPaperSizeEntity(paperSize);
                // Id is forced to 0 so the entity is inserted as a new row, whatever Id the
                // incoming model carried.
                paperSizeEntity.Id = 0;
                paperSizeEntity.TenantId = 0;
                paperSizeEntity.Modified = DateTime.Now;

                //Get the max order for paper size
                //In the case where we have no existing paper size records, default order is 1.  
                //This table also allows the order to contain null values, so we also handle that condition.
                var maxOrder = 1;
                var paperSizes = paperSizeRepository.GetAll();
                // Count() runs before Max() because Max over an empty sequence of non-nullable
                // ints throws, while the nullable cast makes Max return null when every ListOrder
                // is null. If the highest order is 0 or all orders are null, maxOrder stays 1;
                // with orders 1, 3 and 7 the new entry gets 8.
                if (paperSizes.Count() != 0 && paperSizes.Max(p => (int?)p.ListOrder).GetValueOrDefault() != 0)
                {
                    maxOrder = paperSizes.Max(p => (int?)p.ListOrder).GetValueOrDefault() + 1;
                }
                paperSizeEntity.ListOrder = maxOrder;
                // The caller gets the model back through SaveData, so it has to carry the same
                // ListOrder that was written to the entity.
                paperSize.ListOrder = maxOrder; //update the model - it needs the new list order

                paperSizeRepository.Add(paperSizeEntity);
                unitOfWork.Save();
                // The entity Id is only filled in by the Save call above, so it is copied to the
                // model after the save and not before.
                paperSize.Id = paperSizeEntity.Id; //update the model - it needs the new id
                validateResult.SaveData = paperSize;


                return validateResult;
            }
        }

        /// <summary>
        /// Update an existing entity
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_Edit)]
        public ValidateResult Update(PaperSize paperSize)
        {
            //Validate before we hit the database
            var validateResult = Validate(paperSize, ValidationActionType.Update);
            if (validateResult.Result != PAResult.Success)
            {
                return validateResult;
            }
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);

                //Retrieve the existing entity we will update
                var paperSizeEntity = paperSizeRepository.Get(paperSize.Id);

                //Apply new data
                paperSizeEntity.Description = paperSize.Description;
                paperSizeEntity.Height = paperSize.Height;
                paperSizeEntity.Width = paperSize.Width;
                paperSizeEntity.Modified = DateTime.Now;
                validateResult.SaveData = paperSize;
   
                unitOfWork.Save();

                return validateResult;
            }
        }

        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_Edit)]
        public ValidateResult Update(List<PaperSize> paperSizeList)
        {
            // Each item is validated and saved in its own unit of work, so a failure stops the
            // loop but keeps the items already saved before it.
            foreach (var thePaperSize in paperSizeList)
            {
                var theValidateResult = Update(thePaperSize);
                if (theValidateResult.Result != PAResult.Success)
                {
                    return theValidateResult;
                }
            }

            // An empty list returns success without touching the database.
            return new ValidateResult(true);
        }

        /// <summary>
        /// Update an existing entity position in list
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_Edit)]
        public ValidateResult UpdateListPosition(int paperSizeId, PAListOrderType listOrderMove)
        {
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);
                var paperSizeToUpdate = paperSizeRepository.Get(paperSizeId);

                var paperSizesList = paperSizeRepository.GetAll().OrderBy(p => p.ListOrder).ToList();
                // IndexOf finds the entity by reference, so this relies on Get and GetAll
                // returning the same tracked instance within one unit of work; otherwise the
                // result is -1. Positions come from sorting the rows by ListOrder.
                var currentIndex = paperSizesList.IndexOf(paperSizeToUpdate);
                var maxIndex = paperSizesList.Count - 1;
                // Moves that cannot change the position return success without saving anything.
                // With a single row, currentIndex and maxIndex are both 0, so every move ends
                // here.
                if (listOrderMove == PAListOrderType.Bottom && currentIndex >= maxIndex) { return new ValidateResult(true); } //return success - nothing to do
                if (listOrderMove == PAListOrderType.Up && currentIndex <= 0) { return new ValidateResult(true); } //return success - nothing to do
                if (listOrderMove == PAListOrderType.Down && currentIndex >= maxIndex) { return new ValidateResult(true); } //return success - nothing to do
                if (listOrderMove == PAListOrderType.Top && currentIndex <= 0) { return new ValidateResult(true); } //return success - nothing to do

                //Determine which location we want to put the item at in the list based on the listOrderMove
                var updateAtIndex = currentIndex;
                switch (listOrderMove)
                {
                    case PAListOrderType.Top:
                        updateAtIndex = 0;
                        break;
                    case PAListOrderType.Bottom:
                        updateAtIndex = maxIndex;
                        break;
                    case PAListOrderType.Up:
                        if (updateAtIndex > 0)
                        {
                            updateAtIndex -= 1;
                        }
                        break;
                    case PAListOrderType.Down:
                        if (updateAtIndex < maxIndex)
                        {
                            updateAtIndex += 1;
                        }
                        break;
                }

                //Everything between currentIndex and (updateAtIndex-1) needs to be flipped
                if (updateAtIndex > currentIndex)
                {
                    //Moving down, update rows currentIndex thru to updateAtIndex-1
                    for (var index = updateAtIndex - 1; index >= currentIndex; index--)
                    {
                        var theListOrderTemp = paperSizesList[index].ListOrder;
                        paperSizesList[index].ListOrder = paperSizesList[index+1].ListOrder;
                        paperSizeRepository.Update(paperSizesList[index]);
                        paperSizesList[index+1].ListOrder = theListOrderTemp;
                        paperSizeRepository.Update(paperSizesList[index + 1]);
                    }
                }
                else
                {
                    //Moving up, update rows currentIndex back thru to updateAtIndex+1
                    for (var index = updateAtIndex + 1; index <= currentIndex; index++)
                    {
                        var theListOrderTemp = paperSizesList[index].ListOrder;
                        paperSizesList[index].ListOrder = paperSizesList[index - 1].ListOrder;
                        paperSizeRepository.Update(paperSizesList[index]);
                        paperSizesList[index - 1].ListOrder = theListOrderTemp;
                        paperSizeRepository.Update(paperSizesList[index - 1]);
                    }
                }

                // All ListOrder changes are written in this one Save, so the reorder is either
                // fully applied or not applied at all.
                unitOfWork.Save();

                //Return
                var validResult = new ValidateResult(true);
                return validResult;
            }
        }

        /// <summary>
        /// Delete the paper size
        /// </summary>
        [AuditMethod(AuditEventEx.SETTINGS_PaperSize_Delete)]
        public void Delete(int id)
        {
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);

                //Get the existing entity
                var paperSizeEntity = paperSizeRepository.Get(id);

                paperSizeRepository.Remove(paperSizeEntity);
                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Checks if duplicate Description field
        /// </summary>
        public bool CheckDuplicateDescription(string description, int id)
        {
            using (var unitOfWork = UnitOfWorkFactory.CreateUnitOfWork())
            {
                var paperSizeRepository = RepositoryFactory.CreatePaperSizeRepository(unitOfWork);
                // Excluding the given id lets an edited row keep its own description. For a new
                // entry, pass an id that no row has, such as 0. Whether the comparison is case
                // sensitive depends on the database collation.
                return paperSizeRepository.Any(p => p.Description == description && p.Id != id);
            }
        }

    }
}
