/*
 * Declares storage for PATaskDefinition records. Tasks are found by settings id, by name with a
 * PATaskClass, or by class with an associated object id. Running and instance checks sit beside
 * them, and some lists carry each task's newest status.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPATaskRepository
    {
        void Create(PATaskDefinition toCreate);

        void Delete(int taskSettingsId);

        void DeleteByClass(PATaskClass taskClass, int? associatedObjectId = null);

        bool IsRunning(int taskId);

        /// <summary>
        /// The class overload narrows by associatedObjectId only when one is passed; left null, it
        /// takes the default.
        /// </summary>
        bool IsRunning(PATaskClass taskClass, int? associatedObjectId = null);

        bool HasInstance(PATaskClass taskClass);

        bool SchedulableTasksExist();

        PATaskDefinition Get(int taskSettingsId);

        PATaskDefinition Get(string name, PATaskClass taskClass);

        PATaskDefinition Get(PATaskClass taskClass, int associatedObjectId);

        PATaskDefinitionWithStatus GetWithNewestStatus(int taskId);

        /// <summary>
        /// Paged overload: the PagingInfo selects the page, and totalCount comes back as an out
        /// value next to it, as in the paged ListWithStatus and Search.
        /// </summary>
        List<PATaskDefinition> List(PATaskClass taskClass, PagingInfo pagingInfo, out int totalCount);

        List<PATaskDefinition> List(PATaskClass taskClass, int? associatedObjectId = null);

        /// <summary>
        /// ListSchedulableTasks pairs with SchedulableTasksExist, the cheaper yes-or-no form of the
        /// same question.
        /// </summary>
        List<PATaskDefinition> ListSchedulableTasks();

        List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass);

        List<PATaskDefinitionWithStatus> ListWithStatus(PATaskClass taskClass, PagingInfo pagingInfo, out int totalItems);

        List<PATaskDefinition> Search(TaskSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        void Update(PATaskDefinition toUpdate);
    }
}
