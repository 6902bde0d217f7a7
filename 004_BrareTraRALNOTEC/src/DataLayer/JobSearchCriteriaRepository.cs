/*
 * Keeps job search criteria in the inherited dataset and offers create, update, delete, lookup by
 * id, a per-owner listing and a per-owner name count. Update and Delete both find the stored
 * record through Get by JobSearchCriteriaID, so they act on the instance held in dataset rather
 * than on the argument passed in.
 */
using System;

using System.Linq;

using System.Collections.Generic;



using BrareTra.RALNOTEC.Models;



namespace BrareTra.RALNOTEC.DataLayer

{
    internal class JobSearchCriteriaRepository : BaseRepository<JobSearchCriteria>, IJobSearchCriteriaRepository

    {

        public void Create(JobSearchCriteria toCreate)

        {

            // Create stamps the current local time here, whereas Update takes whatever UpdateTime
            // the caller supplies.
            toCreate.UpdateTime = DateTime.Now;

            dataset.Add(toCreate);

        }



        public void Update(JobSearchCriteria toUpdate)

        {

            // Needs a stored record with this id, since Get returns null when there is none.
            // OwnerID and the id itself are not copied, so ownership never changes through Update.
            JobSearchCriteria target = Get(toUpdate.JobSearchCriteriaID);



            target.SearchCriteriaName = toUpdate.SearchCriteriaName;

            target.DistributionGroupID = toUpdate.DistributionGroupID;

            target.MaxSchedule = toUpdate.MaxSchedule;

            target.ReportTypeID = toUpdate.ReportTypeID;

            target.ScheduleIsValid = toUpdate.ScheduleIsValid;

            target.SearchCriteriaJson = toUpdate.SearchCriteriaJson;

            target.SecurityToken = toUpdate.SecurityToken;

            target.UpdateTime = toUpdate.UpdateTime;

            target.UserRegion = toUpdate.UserRegion;

            target.VariableCount = toUpdate.VariableCount;

            target.VariableCount1 = toUpdate.VariableCount1;

            target.VariableCount2 = toUpdate.VariableCount2;

            target.VariableCount3 = toUpdate.VariableCount3;

            target.VariableCount4 = toUpdate.VariableCount4;

            target.VariableCount5 = toUpdate.VariableCount5;

        }



        public void Delete(int jobSearchCriteriaId)

        {

            dataset.Remove(Get(jobSearchCriteriaId));

        }



        public JobSearchCriteria Get(int id)

        {

            // Returns the first record with this id, or null when there is no match.
            JobSearchCriteria jobSearchCriteria = dataset.FirstOrDefault(jsc => jsc.JobSearchCriteriaID == id);

            return jobSearchCriteria;

        }



        public List<JobSearchCriteria> ListAllForUser(int ownerId)

        {

            return dataset.Where(jsc => jsc.OwnerID == ownerId).ToList();

        }



        public int CountNameOccurancesForUser(int ownerId, String nameToCheck, int currentSearchcriteriaId)

        {

            // The record with currentSearchcriteriaId is left out so that a record keeping its own
            // name is not counted. For example, if owner 7 has two criteria named Daily with ids 3
            // and 5, checking Daily for id 3 returns 1.
            List<JobSearchCriteria> userCriteria = dataset.Where(jsc => jsc.OwnerID == ownerId && jsc.SearchCriteriaName == nameToCheck && jsc.JobSearchCriteriaID != currentSearchcriteriaId).ToList();

            return userCriteria.Count;

        }

    }

}
