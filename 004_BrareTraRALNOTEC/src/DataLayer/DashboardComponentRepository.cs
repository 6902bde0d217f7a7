/*
 * Stores and edits per-user dashboard components. Each method opens and disposes its own context
 * and reads with AsNoTracking, so returned components are detached copies. Removing all of a
 * user's components goes through a stored procedure rather than Entity Framework.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class DashboardComponentRepository : BaseRepository<DashboardComponent>, IDashboardComponentRepository
    {
        /// <summary>
        /// Single throws when no component has the id, so callers must pass an existing one.
        /// </summary>
        public DashboardComponent Get(int id)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.DashboardComponents
                    .AsNoTracking()
                    .Single(x => x.Id == id);
            }
        }

        public List<DashboardComponent> GetForUser(int userId)
        {
            using (var dbContext = GetDBContext())
            {
                return dbContext.DashboardComponents
                    .AsNoTracking()
                    .Where(x => x.UserId == userId)
                    .ToList();
            }
        }

        public void Create(DashboardComponent toCreate)
        {
            using (var dbContext = GetDBContext())
            {
                dbContext.DashboardComponents.Add(toCreate);
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Copies Title, Type, Order and Config onto the stored row, and the id must exist because
        /// a null from Find is not checked.
        /// </summary>
        public void Update(DashboardComponent toUpdate)
        {
            using (var dbContext = GetDBContext())
            {
                var existing = dbContext.DashboardComponents.Find(toUpdate.Id);
                existing.Title = toUpdate.Title;
                existing.Type = toUpdate.Type;
                existing.Order = toUpdate.Order;
                existing.Config = toUpdate.Config;
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Also assumes the id exists: Find yields null for an unknown one, and Remove is then
        /// called with that null.
        /// </summary>
        public void Delete(int toDelete)
        {
            using (var dbContext = GetDBContext())
            {
                var toDel = dbContext.DashboardComponents.Find(toDelete);
                dbContext.DashboardComponents.Remove(toDel);
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Passes userId as the UserId parameter to dbo.psDashboard_DeleteAllForUser through the
        /// base ExecuteReader, so no entities are loaded.
        /// </summary>
        public void DeleteAllForUser(int userId)
        {
            this.ExecuteReader("dbo.psDashboard_DeleteAllForUser", new[]
            {
                GetParam("UserId", userId)
            });
        }
    }
}
