using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Queue groups (table QueueGroup): a queue belongs to one group through its QueueGroupId.
    /// </summary>
    internal partial class QueueRepository
    {
        public void CreateGroup(QueueGroup toCreate)
        {
            DbContext.Set<QueueGroup>().Add(toCreate);
            DbContext.SaveChanges();
        }

        public QueueGroup GetGroup(int groupId)
        {
            return DbContext.Set<QueueGroup>().Find(groupId);
        }

        public List<QueueGroup> ListGroups()
        {
            return DbContext.Set<QueueGroup>().OrderBy(g => g.Name).ToList();
        }

        public void UpdateGroup(QueueGroup toUpdate)
        {
            var existing = DbContext.Set<QueueGroup>().Find(toUpdate.QueueGroupId);
            if (existing == null) return;
            DbContext.Entry(existing).CurrentValues.SetValues(toUpdate);
            DbContext.SaveChanges();
        }

        public void DeleteGroup(int groupId)
        {
            var existing = DbContext.Set<QueueGroup>().Find(groupId);
            if (existing == null) return;
            DbContext.Set<QueueGroup>().Remove(existing);
            DbContext.SaveChanges();
        }
    }
}
