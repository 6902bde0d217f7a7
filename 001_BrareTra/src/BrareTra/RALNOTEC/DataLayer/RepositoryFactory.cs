using System;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer.Repositories;

namespace BrareTra.RALNOTEC.DataLayer
{
    class RepositoryFactory : IRepositoryFactory
    {
        //Retrieve repositories using their interface to better decouple the consuming code from the actual implementation 
        public T Create<T>(IUnitOfWork unitOfWork) where T: class
        {
             IEntityRepository repository = null;
            switch(typeof(T).Name)
            {
                case "IActiveUserRepository":
                    repository = new ActiveUserRepository(unitOfWork);
                    break;
                case "IActiveGroupRepository":
                    repository = new ActiveGroupRepository(unitOfWork);
                    break;
                case "IDictionaryRepository":
                    repository = new DictionaryRepository(unitOfWork);
                    break;
                case "IQueueRepository": 
                    repository = new QueueRepository(unitOfWork);
                    break;
                case "IInventoryRepository":
                    repository = new InventoryRepository(unitOfWork);
                    break;
                case "IAgentRepository":
                    repository = new AgentRepository(unitOfWork);
                    break;
                case "INoteRepository":
                    repository = new NoteRepository(unitOfWork);
                    break;                
                case "IGroupRepository":
                    repository = new GroupRepository(unitOfWork);
                    break;
                // Any interface name not listed here throws, so each new repository needs its own
                // case.
                default:
                    throw new ApplicationException($"Invalid repository type: {typeof(T).Name}");

            }
            // If the created repository does not implement T, the 'as' cast yields null instead of
            // throwing.
            return repository as T;
            
        }
    }
}
