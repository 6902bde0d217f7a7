/*
 * Runs named procedures for an entity type, each call on a fresh context. A name found in
 * Procedures runs that SQLite statement through ADO with SQLiteParameters, filled from the passed
 * values and, for entity calls, from the entity's simple properties. Any other name becomes an
 * EXEC with the SqlParameters unchanged. Statement and Parameters make that split the same way on
 * every path. Retrieve picks among a scalar into an Output parameter, a plain execute, or a row
 * query, and Insert writes a returned key back to the entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using BrareTra.Common.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The repository RepositoryFactory.Create&lt;T&gt;() hands out, each call on a BrareTraEntities
    /// context of its own. The named stored procedures are in no part: those in Procedures run as
    /// the SQLite statement given there, on the parameters passed and, for Insert and SaveOrUpdate,
    /// the entity's own values (@Property); any other name runs as T-SQL (EXEC), which needs SQL
    /// Server. GetAll and Delete are EF queries.
    /// </summary>
    class Repository<T> : IRepository<T> where T : class
    {
        /// <summary>
        /// A procedure's work as a SQLite statement. An Output parameter, and Insert's new key,
        /// take the statement's value.
        /// </summary>
        private static readonly Dictionary<string, string> Procedures = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "spGetSecurityProfileById", "SELECT * FROM SecurityProfile WHERE SecurityProfileId = @Id" },
            { "GetDefaultSecurityProfile", "SELECT p.* FROM SecurityProfile p JOIN SystemSettings s ON s.DefaultUserSecurityProfileId = p.SecurityProfileId" },
            { "CheckDuplicateSecurityProfileName", "SELECT COUNT(*) FROM SecurityProfile WHERE UPPER(Name) = UPPER(@Name) AND SecurityProfileId <> @Id" },
            { "spInsertSecurityProfile", "INSERT INTO SecurityProfile (Name, Description, Policies, DateModified, UserModified) VALUES (@Name, @Description, @Policies, CURRENT_TIMESTAMP, @CreatedBy); SELECT last_insert_rowid()" },
            { "spUpdateSecurityProfile", "UPDATE SecurityProfile SET Name = @Name, Description = @Description, Policies = @Policies, DateModified = CURRENT_TIMESTAMP, UserModified = @ModifiedBy WHERE SecurityProfileId = @Id" },
            { "spSetSecurityProfileDefault", "UPDATE SystemSettings SET DefaultUserSecurityProfileId = @Id" },
            { "spGetNumberofUsersInSecurityProfile", "SELECT COUNT(*) FROM User WHERE SecurityProfileId = @SecurityProfileID" },
            { "spMoveUsersToNewSecurityProfile", "UPDATE User SET SecurityProfileId = @NewProfileId, UserModified = @UserModified, DateModified = CURRENT_TIMESTAMP WHERE SecurityProfileId = @CurrentProfileId; SELECT changes()" }
        };

        public List<T> GetAll()
        {
            using (var context = new BrareTraEntities())
                return context.Set<T>().ToList();
        }

        public T Retrieve(string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
            {
                bool known = Procedures.ContainsKey(procedure);
                SqlParameter output = parameters.FirstOrDefault(p => p.Direction == ParameterDirection.Output);
                // For a known procedure, an Output parameter takes the statement's single value.
                // For example, CheckDuplicateSecurityProfileName yields the count of other
                // profiles with the name, and the method returns null.
                if (output != null && known)
                {
                    output.Value = Convert.ToInt32(Scalar(context, procedure, parameters, null));
                    return null;
                }
                string statement = Statement(procedure, parameters);
                // Known statements that do not begin with SELECT, such as
                // spSetSecurityProfileDefault, are only executed. An EXEC for an unknown name
                // still falls through to the row query below.
                if (known && !statement.StartsWith("SELECT"))
                {
                    context.Database.ExecuteSqlCommand(statement, Parameters(procedure, parameters, null));
                    return null;
                }
                // Only the first row is mapped. No rows gives null.
                return context.Database.SqlQuery<T>(statement, Parameters(procedure, parameters, null)).FirstOrDefault();
            }
        }

        public int ExecuteScalar(string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
                return Convert.ToInt32(Scalar(context, procedure, parameters, null));
        }

        public void Insert(T toInsert, string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
            {
                // An unknown procedure runs as EXEC with the caller's SqlParameters only, and the
                // entity's key is not set.
                if (!Procedures.ContainsKey(procedure))
                {
                    context.Database.ExecuteSqlCommand(Statement(procedure, parameters), Parameters(procedure, parameters, toInsert));
                    return;
                }
                // Known inserts end in SELECT last_insert_rowid(). That value is converted to the
                // type of the entity's single EF key property and set on it. An entity with a
                // composite key makes Single throw.
                object key = Scalar(context, procedure, parameters, toInsert);
                var keyProperty = typeof(T).GetProperty(((IObjectContextAdapter)context).ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers.Single().Name);
                keyProperty.SetValue(toInsert, Convert.ChangeType(key, keyProperty.PropertyType));
            }
        }

        public void SaveOrUpdate(T toSave, string procedure, List<SqlParameter> parameters)
        {
            using (var context = new BrareTraEntities())
                context.Database.ExecuteSqlCommand(Statement(procedure, parameters), Parameters(procedure, parameters, toSave));
        }

        /// <summary>
        /// Find by an int id assumes a single int key. A missing row is a no-op.
        /// </summary>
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

        /// <summary>
        /// Returns the raw scalar object for known procedures; callers convert it. Unknown
        /// procedures are read as int through EF.
        /// </summary>
        private static object Scalar(BrareTraEntities context, string procedure, List<SqlParameter> parameters, T entity)
        {
            if (!Procedures.ContainsKey(procedure))
                return context.Database.SqlQuery<int>(Statement(procedure, parameters), Parameters(procedure, parameters, entity)).FirstOrDefault();
            // Known statements run on the context's own connection as a plain ADO command, so the
            // SQLiteParameter objects are passed straight through.
            var connection = context.Database.Connection;
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = Statement(procedure, parameters);
                command.Parameters.AddRange(Parameters(procedure, parameters, entity));
                return command.ExecuteScalar();
            }
        }

        /// <summary>The procedure's SQLite statement, or EXEC procedure @a, @b OUTPUT, … for the parameters given.</summary>
        private static string Statement(string procedure, List<SqlParameter> parameters)
        {
            // For unknown names, parameter names are normalised to a single leading @. For
            // example, "Id" and "Count" (Output) on spFoo give "EXEC spFoo @Id, @Count OUTPUT".
            string statement;
            if (Procedures.TryGetValue(procedure, out statement))
                return statement;
            return "EXEC " + procedure + " " + string.Join(", ", parameters.Select(p =>
                "@" + p.ParameterName.TrimStart('@') + (p.Direction == ParameterDirection.Output ? " OUTPUT" : "")));
        }

        /// <summary>
        /// The parameters as SQLite takes them (SQL Server's as they are for EXEC), with the
        /// entity's values under their property names when not passed.
        /// </summary>
        private static object[] Parameters(string procedure, List<SqlParameter> parameters, T entity)
        {
            if (!Procedures.ContainsKey(procedure))
                return parameters.ToArray<object>();
            // Keys drop the @ and ignore case, so two parameters differing only by @ or case make
            // ToDictionary throw.
            var values = parameters.ToDictionary(p => p.ParameterName.TrimStart('@'), p => p.Value, StringComparer.OrdinalIgnoreCase);
            // Entity properties fill only names not passed, so a passed value wins. In
            // spInsertSecurityProfile, @Name, @Description and @Policies can come from the entity
            // while @CreatedBy must be passed. Only primitive, enum, string, decimal and DateTime
            // properties, nullable or not, are taken.
            if (entity != null)
                foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && !values.ContainsKey(p.Name)))
                {
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                        values[property.Name] = property.GetValue(entity);
                }
            // Null becomes DBNull, and an enum becomes its underlying integer, so SQLite receives
            // plain numbers.
            return values.Select(v => new SQLiteParameter("@" + v.Key,
                v.Value == null ? DBNull.Value : v.Value is Enum ? Convert.ChangeType(v.Value, Enum.GetUnderlyingType(v.Value.GetType())) : v.Value)).ToArray<object>();
        }
    }
}
