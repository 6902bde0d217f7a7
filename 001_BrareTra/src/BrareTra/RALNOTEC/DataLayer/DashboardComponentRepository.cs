/*
 * Reads and writes dashboard components through the base repository's query and database context,
 * and logs a message before and after each operation. Lookups return null or an empty list when
 * nothing matches. The delete methods reuse those lookups, so they remove only rows that were
 * actually loaded. Every write is committed at once with SaveChanges, so each call is its own unit
 * of work.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.RALNOTEC.DataLayer
{
    class DashboardComponentRepository : BaseRepository<DashboardComponent>, IDashboardComponentRepository
    {
        public DashboardComponent Get(int id)
        {

            DashboardComponent toReturn = null;

            LogAction("Retrieving dashboard component by id (" + id + ")", GetDatabase());

            // FirstOrDefault yields null when no component has this id, and Delete relies on that
            // null check.
            toReturn = GetQuery().Where(c => c.ComponentId == id).FirstOrDefault();

            LogAction("Retrieved dashboard component by id (" + id + ")", GetDatabase());

            return toReturn;
        }

        public List<DashboardComponent> GetForUser(int userId)
        {

            List<DashboardComponent> toReturn = null;

            LogAction("Retrieving all dashboard components for user id (" + userId + ")", GetDatabase());

            // Results are newest first by CreatedOn, and a user with no components gets an empty
            // list, not null.
            toReturn = GetQuery().Where(c => c.UserId == userId).OrderByDescending(c => c.CreatedOn).ToList();

            LogAction("Retrieved all dashboard components for user id (" + userId + ")", GetDatabase());

            return toReturn;
        }

        public void Create(DashboardComponent toCreate)
        {

            LogAction("Creating dashboard component", GetDatabase());

            GetQuery().Add(toCreate);

            GetDatabase().SaveChanges();

            LogAction("Created dashboard component", GetDatabase());

        }

        public void Update(DashboardComponent toUpdate)
        {

            LogAction("Updating dashboard component with id (" + toUpdate.ComponentId + ")", GetDatabase());

            // Marking the entry Modified attaches a detached object and writes every column from
            // it, so the object must carry all current values, not just the changed ones.
            GetDatabase().Entry<DashboardComponent>(toUpdate).State = System.Data.Entity.EntityState.Modified;

            GetDatabase().SaveChanges();

            LogAction("Updated dashboard component with id (" + toUpdate.ComponentId + ")", GetDatabase());
        }

        public void Delete(int toDelete)
        {

            LogAction("Deleting dashboard component with id (" + toDelete + ")", GetDatabase());

            // A missing id is not an error: nothing is saved, and the closing log line is still
            // written.
            DashboardComponent toRemove = Get(toDelete);

            if (toRemove != null)
            {

                GetDatabase().Entry<DashboardComponent>(toRemove).State = System.Data.Entity.EntityState.Deleted;

                GetDatabase().SaveChanges();

            }

            LogAction("Dashboard component with id (" + toDelete + ") was deleted", GetDatabase());
        }

        public void DeleteAllForUser(int userId)
        {

            LogAction("Deleting all dashboard components for user id (" + userId + ")", GetDatabase());

            List<DashboardComponent> components = GetForUser(userId);

            // With an empty list, RemoveRange does nothing and SaveChanges has nothing to commit.
            GetDatabase().DashboardComponents.RemoveRange(components);

            GetDatabase().SaveChanges();

            LogAction("All dashboard components were deleted", GetDatabase());

        }
    }
}
