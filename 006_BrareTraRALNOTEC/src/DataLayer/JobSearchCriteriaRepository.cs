/*
 * Reads and writes job search criteria records in SQL Server through the base repository's data
 * context. Create and Update call stored procedures with explicitly typed parameters. Delete and
 * the single-record fetch use inline SQL. Listing and duplicate-name counting call owner-scoped
 * procedures. Create and Update both refuse a name containing a comma before any SQL is sent. Each
 * method builds its own parameters and runs one statement, so nothing carries over between calls.
 */
using System.Collections.Generic;
namespace BrareTra.RALNOTEC.DataLayer
{
	using Models;

	using System;
	using System.Data.SqlClient;
	using System.Linq;

	internal class JobSearchCriteriaRepository : BaseRepository<JobSearchCriteria>, IJobSearchCriteriaRepository
	{        
	     /// <summary>
	     /// Name and the four criteria strings must be non-null, because IndexOf and Length are
	     /// called on them and would throw NullReferenceException before the procedure runs.
	     /// </summary>
	     public void Create(JobSearchCriteria toCreate)
	    {
	        // A comma anywhere in Name, as in "Daily, Mono", throws ArgumentException, so no row
	        // is written.
	        if (toCreate.Name.IndexOf(',') != -1)
	            throw new ArgumentException("Job search criteria name cannot contain comma (,) characters");

	        var p_OwnerId = new SqlParameter
	            {
	                ParameterName = "OwnerId",
	                SqlDbType = System.Data.SqlDbType.Int,
	                Value = toCreate.OwnerId
	            };

	        // Name sets no Size, so the provider infers the parameter length from the value.
	        var p_Name = new SqlParameter
	            {
	                ParameterName = "Name",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toCreate.Name
	            };

	        // Size is set to the exact string length, so a 12-character ResultCriteria is sent as
	        // varchar(12); the other criteria parameters follow the same pattern.
	        var p_ResultCriteria = new SqlParameter
	            {
	                ParameterName = "ResultCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toCreate.ResultCriteria,
	                Size = toCreate.ResultCriteria.Length
	            };

	        var p_DeviceCriteria = new SqlParameter
	            {
	                ParameterName = "DeviceCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toCreate.DeviceCriteria,
	                Size = toCreate.DeviceCriteria.Length
	            };

	        var p_UserCriteria = new SqlParameter
	            {
	                ParameterName = "UserCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toCreate.UserCriteria,
	                Size = toCreate.UserCriteria.Length
	            };

	        var p_GroupCriteria = new SqlParameter
	            {
	                ParameterName = "GroupCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toCreate.GroupCriteria,
	                Size = toCreate.GroupCriteria.Length
	            };

	        // EXEC passes arguments by position, so the placeholder order here must match the
	        // parameter order of JobSearchCriteria_C; the SqlParameter names only bind the
	        // placeholders.
	        DataContext.Database.ExecuteSqlCommand("EXEC [dbo].[JobSearchCriteria_C] @OwnerId, @Name, @ResultCriteria, @DeviceCriteria, @UserCriteria, @GroupCriteria", p_OwnerId, p_Name, p_ResultCriteria, p_DeviceCriteria, p_UserCriteria, p_GroupCriteria);
	    }

	     /// <summary>
	     /// Keeps the same comma rule and null preconditions as Create, and also sends
	     /// JobSearchCriteriaId and BaseSearchCriteriaId, giving eight positional arguments.
	     /// </summary>
	     public void Update(JobSearchCriteria toUpdate)
	    {
	        if (toUpdate.Name.IndexOf(',') != -1)
	            throw new ArgumentException("Job search criteria name cannot contain comma (,) characters");

	        var p_JobSearchCriteriaId = new SqlParameter
	            {
	                ParameterName = "JobSearchCriteriaId",
	                SqlDbType = System.Data.SqlDbType.Int,
	                Value = toUpdate.JobSearchCriteriaId
	            };

	        var p_OwnerId = new SqlParameter
	            {
	                ParameterName = "OwnerId",
	                SqlDbType = System.Data.SqlDbType.Int,
	                Value = toUpdate.OwnerId
	            };

	        var p_Name = new SqlParameter
	            {
	                ParameterName = "Name",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toUpdate.Name
	            };

	        var p_ResultCriteria = new SqlParameter
	            {
	                ParameterName = "ResultCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toUpdate.ResultCriteria,
	                Size = toUpdate.ResultCriteria.Length
	            };

	        var p_DeviceCriteria = new SqlParameter
	            {
	                ParameterName = "DeviceCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toUpdate.DeviceCriteria,
	                Size = toUpdate.DeviceCriteria.Length
	            };

	        var p_UserCriteria = new SqlParameter
	            {
	                ParameterName = "UserCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toUpdate.UserCriteria,
	                Size = toUpdate.UserCriteria.Length
	            };

	        var p_GroupCriteria = new SqlParameter
	            {
	                ParameterName = "GroupCriteria",
	                SqlDbType = System.Data.SqlDbType.VarChar,
	                Value = toUpdate.GroupCriteria,
	                Size = toUpdate.GroupCriteria.Length
	            };

	        var p_BaseSearchCriteriaId = new SqlParameter
	            {
	                ParameterName = "BaseSearchCriteriaId",
	                SqlDbType = System.Data.SqlDbType.Int,
	                Value = toUpdate.BaseSearchCriteriaId
	            };

	        // The placeholder order must match JobSearchCriteria_U's declared parameters, with
	        // JobSearchCriteriaId first and BaseSearchCriteriaId last.
	        DataContext.Database.ExecuteSqlCommand("EXEC [dbo].[JobSearchCriteria_U] @JobSearchCriteriaId, @OwnerId, @Name, @ResultCriteria, @DeviceCriteria, @UserCriteria, @GroupCriteria, @BaseSearchCriteriaId", p_JobSearchCriteriaId, p_OwnerId, p_Name, p_ResultCriteria, p_DeviceCriteria, p_UserCriteria, p_GroupCriteria, p_BaseSearchCriteriaId);
	    }

	     public void Delete(int jobSearchCriteriaId)
		{
			var entity = First(c => c.JobSearchCriteriaId == jobSearchCriteriaId);
			
			// The parameterized DELETE affects zero rows when no row has that id.
			DataContext.Database.ExecuteSqlCommand("DELETE FROM [dbo].[JobSearchCriteria] WHERE JobSearchCriteriaId = @JobSearchCriteriaId", new SqlParameter("JobSearchCriteriaId", jobSearchCriteriaId));
		}
	    
	    /// <summary>
	    /// SELECT * columns are mapped onto JobSearchCriteria properties by name; FirstOrDefault
	    /// returns the type's default value when no row has that id.
	    /// </summary>
	    public JobSearchCriteria Get(int id)
		{
			var query = "SELECT * FROM [dbo].[JobSearchCriteria] WHERE JobSearchCriteriaId = @JobSearchCriteriaId";

		    var result = DataContext
                .Database
                .SqlQuery<JobSearchCriteria>(query, new SqlParameter("JobSearchCriteriaId", id))
                .FirstOrDefault();
            
		    return result;
		}
	    
	    /// <summary>
	    /// ToList runs the procedure immediately and returns a materialized list, which is empty
	    /// when the owner has no criteria.
	    /// </summary>
	    public List<JobSearchCriteria> ListAllForUser(int ownerId)
	    {
	        var p_OwnerId = new SqlParameter("OwnerId", ownerId);

		    return DataContext
                .Database
                .SqlQuery<JobSearchCriteria>("exec JobSearchCriteria_S_ForUser @OwnerId", p_OwnerId)
                .ToList();
	    }

	    /// <summary>
	    /// currentSearchcriteriaId goes to the procedure unchanged, and is 0 when the caller omits
	    /// it; nameToCheck must be non-null because its Length sets the parameter size.
	    /// </summary>
	    public int CountNameOccurancesForUser(int ownerId, string nameToCheck, int currentSearchcriteriaId = 0)
	    {
            // These parameters use DbType instead of SqlDbType; DbType.String maps to nvarchar,
            // unlike the varchar used for Name in Create and Update.
            var p_OwnerId = new SqlParameter()
            {
                ParameterName = "OwnerId",
                DbType = System.Data.DbType.Int32,
                Value = ownerId
            };

            var p_NameToCheck = new SqlParameter()
            {
                ParameterName = "NameToCheck",
                DbType = System.Data.DbType.String,
                Value = nameToCheck,
                Size = nameToCheck.Length
            };

            var p_CurrentSearchCriteriaId = new SqlParameter()
            {
                ParameterName = "CurrentSearchCriteriaId",
                DbType = System.Data.DbType.Int32,
                Value = currentSearchcriteriaId
            };

	        // The procedure's first result value is the count; FirstOrDefault returns 0 if the
	        // procedure yields no row.
	        return DataContext.Database.SqlQuery<int>("exec dbo.JobSearchCriteria_CountNameOccurancesForUser @OwnerId, @NameToCheck, @CurrentSearchCriteriaId", p_OwnerId, p_NameToCheck, p_CurrentSearchCriteriaId).FirstOrDefault();
	    }
	}

}
