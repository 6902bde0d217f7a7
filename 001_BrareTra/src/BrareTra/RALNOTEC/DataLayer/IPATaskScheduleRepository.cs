/*
 * Declares storage for PATaskSchedule records: create and update, delete one or every schedule of
 * a task, and lookups by id, by name or by task class with an associated object.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;


namespace BrareTra.RALNOTEC.DataLayer
{
   public interface IPATaskScheduleRepository
    {
        void Create(PATaskSchedule toCreate);

        void Delete(int taskScheduleId);

        void DeleteForTask(int taskId);

        PATaskSchedule Get(int taskScheduleId);

        PATaskSchedule Get(string name);

        PATaskSchedule GetFirst(PATaskClass taskClass, int associatedObjectId);

        List<PATaskSchedule> List();

        List<PATaskSchedule> ListForTask(int taskId);

        /// <summary>
        /// Takes the DateTime against which schedules count as pending.
        /// </summary>
        List<PATaskSchedule> ListPending(DateTime time);

        /// <summary>
        /// Returns TaskScheduleListItem rows rather than full schedules, with the full count as an
        /// out value.
        /// </summary>
        List<TaskScheduleListItem> ListForSearch(TaskScheduledSearchCriteria criteria, PagingInfo pageInfo, out int totalCount);

        void Update(PATaskSchedule toUpdate);
    }
}
