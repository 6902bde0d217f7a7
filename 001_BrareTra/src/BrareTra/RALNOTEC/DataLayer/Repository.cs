using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The repository RepositoryFactory.Create&lt;T&gt;() hands out, each call on a BrareTraEntities
    /// context of its own. The named stored procedures run as T-SQL (EXEC), so they need SQL
    /// Server; GetAll and Delete are EF queries.
    /// </summary>
    class Repository<T> : IRepository<T> where T : class
    {
        public List<T> GetAll()
        {
            using (var context = new BrareTraEntities())
                return context.Set<T>().ToList();
        }

        public T Retrieve(string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
                return context.Database.SqlQuery<T>(Exec(procedure, parameters), parameters.ToArray()).FirstOrDefault();
        }

        public int ExecuteScalar(string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
                return context.Database.SqlQuery<int>(Exec(procedure, parameters), parameters.ToArray()).FirstOrDefault();
        }

        public void Insert(T toInsert, string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
                context.Database.ExecuteSqlCommand(Exec(procedure, parameters), parameters.ToArray());
        }

        public void SaveOrUpdate(T toSave, string procedure, List<SqlParameter> parameters)
        {
            Insert(toSave, procedure, parameters);
        }

        public void Delete(int id)
        {
            using (var context = new BrareTraEntities())
            {
                var set = context.Set<T>();
                T stored = set.Find(id);
                if (stored == null)
                    return;
                set.Remove(stored);
                context.SaveChanges();
            }
        }

        /// <summary>EXEC procedure @a, @b OUTPUT, … for the parameters given.</summary>
        private static string Exec(string procedure, List<SqlParameter> parameters)
        {
            return "EXEC " + procedure + " " + string.Join(", ", parameters.Select(p =>
                "@" + p.ParameterName.TrimStart('@') + (p.Direction == System.Data.ParameterDirection.Output ? " OUTPUT" : "")));
        }
    }
}
