/*
 * Builds repositories for a unit of work by matching the requested type's simple name against a
 * fixed set of interface names, and builds generic repositories for any class type. Every named
 * repository receives the same unit of work cast to BrareTraUnitOfWork, so callers must pass that
 * concrete type. DefaultRepositoryFactory adds nothing and behaves exactly like its base.
 */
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
             object repository = null;
            // Matching uses Type.Name, the simple name without namespace or generic arguments, so
            // an interface of the same name in another namespace selects the same repository. For
            // example, Create<IUserRepository>(uow) hits the "IUserRepository" case and yields a
            // UserRepository.
            switch(typeof(T).Name)
            {
                case "ICustomFieldRepository":
                    // Each case casts the unit of work to BrareTraUnitOfWork; passing another
                    // IUnitOfWork implementation throws InvalidCastException here rather than
                    // returning null.
                    repository = new CustomFieldRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IComputerRepository":
                    repository = new ComputerRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IUserRepository":
                    repository = new UserRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IReleaseJobRepository":
                    repository = new ReleaseJobRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IQueueRepository": 
                    repository = new QueueRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IRuleRepository":
                    repository = new RuleRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ISettingsRepository":
                    repository = new SettingsRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IReportBuildRepository":
                    repository = new ReportBuildRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPATaskRepository":
                    repository = new PATaskRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPATaskScheduleRepository":
                    repository = new PATaskScheduleRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPATaskStatusRepository":
                    repository = new PATaskStatusRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPaperSizeRepository":
                    repository = new PaperSizeRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IGroupRepository":
                    repository = new GroupRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ISystemConfigRepository":
                    repository = new SystemConfigRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IJobSearchCriteriaRepository":
                    repository = new JobSearchCriteriaRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ILicenseRepository":
                    repository = new LicenseRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IApiServerRepository":
                    repository = new ApiServerRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ISecureJobRepository":
                    repository = new SecureJobRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ICopierRepository":
                    repository = new CopierRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IJobRepository":
                    repository = new JobRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPendingJobRepository":
                    repository = new PendingJobRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IJobEventRepository":
                    repository = new JobEventRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IQueueGroupRepository":
                    repository = new QueueGroupRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IPrinterRepository":
                    repository = new PrinterRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "ICopierProfileRepository":
                    repository = new CopierProfileRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IJobAccountingRunRepository":
                    repository = new JobAccountingRunRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                case "IJobActivityRepository":
                    repository = new JobActivityRepository((BrareTraUnitOfWork)unitOfWork);
                    break;
                default:
                    // An unlisted type name fails fast with ApplicationException naming the type,
                    // so adding a repository means adding both a case here and the class it
                    // creates.
                    throw new ApplicationException($"Invalid repository type: {typeof(T).Name}");

            }
            // The as cast yields null, not an exception, when the built repository does not
            // implement T, for instance if a case string is paired with a class that lacks that
            // interface.
            return repository as T;
            
        }

        /// <summary>
        /// This overload skips the name table entirely: any reference type T gets a new
        /// Repository&lt;T&gt;, and no unit of work is passed in.
        /// </summary>
        public IRepository<T> Create<T>() where T : class
        {
            return new Repository<T>();
        }
    }

    /// <summary>
    /// The program's repositories under the name the services' parameterless constructors give them.
    /// </summary>
    class DefaultRepositoryFactory : RepositoryFactory
    {
    }
}
