namespace BrareTra.RALNOTEC.DBMigrationWizard.Infrastructure
{
  using System;
  using System.Data;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using Common.Databases;
  using NLog;
  using RALNOTEC;
  using BrareTra.RALNOTEC.DBMigrationWizard.Models;

  /// <summary>
  /// JobDataHelper class.
  /// read jobs according to given condition:
  /// migration option by job time and job id seperately.
  /// </summary>
  internal class JobDataHelper
  {
    /// 
    /// all private members enumerated for easy tracking.
    /// 
    #region all the private members.
    #region Fields.
    /// <summary>
    /// migration configuration handled through UI.
    /// </summary>
    private MigrationConfig _config;
    #endregion Fields

    #region Logging
    #endregion Logging

    #region One-time-init.
    #endregion One-time-init.
    #endregion // the private members.

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="JobDataHelper"/> class.
    /// </summary>
    /// <param name="config">config file handled through UI.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public JobDataHelper(MigrationConfig config)
    {
      _config = config;
    }
    #endregion Constructor

    #region Public Methods

    /// <summary>
    /// fetch jobs according to condition in migration configuration.
    /// </summary>
    /// <param name="fromJobId">job id from which job start to fetech.></param>
    /// <param name="chunkSize">batch size of job to read from the source db.</param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataSet GetJobs(int fromJobId, int chunkSize)
    {
      try
      {
        // SqlHelper is shared static state, so the previous command is disposed before new text
        // and parameters are set. This pattern repeats in every method below.
        if (SqlHelper.Command != null)
        {
          SqlHelper.Command.Dispose();
          SqlHelper.Command = null;
        }

        SqlHelper.CommandText = "";
        switch (_config.JobMigrationOption)
        {
          case MigrateJobOption.ByDate:
            // With no end time set, jobs are read up to the current moment.
            var endTime = _config.EndTime == null ? DateTime.Now : _config.EndTime;
            var migrateLogJobOnly = _config.ReadLogJobType;
            SqlHelper.CommandText = "ssp_PSG_GetLogJobByDateTime2";
            // The zero ids pass no filter for app, department, field or printer, and @JobId
            // together with @BatchSize pages through jobs in chunks.
            SqlHelper.Parameters = new[]
              {
                new SqlParameter() { Type = DbType.Int32, Name="@AppId", Value=0 },
                new SqlParameter() { Type = DbType.Int32, Name="@DeptGroupId", Value=0 },
                new SqlParameter() { Type = DbType.Int32, Name="@DeptId", Value=0 },
                new SqlParameter() { Type = DbType.Int32, Name="@FieldId", Value=0 },
                new SqlParameter() { Type = DbType.Int32, Name="@PrinterGroupId", Value=0 },
                new SqlParameter() { Type = DbType.Int32, Name="@PrinterId", Value=0 },
                new SqlParameter() { Type = DbType.DateTime, Name="@StartTime", Value=_config.StartTime},
                new SqlParameter() { Type = DbType.DateTime, Name="@EndTime", Value=endTime},
                new SqlParameter() { Type = DbType.Int32, Name="@JobId", Value=fromJobId},
                new SqlParameter() { Type = DbType.Boolean, Name="@Rule", Value=true},
                new SqlParameter() { Type = DbType.Boolean, Name="@LogJobOnly", Value=migrateLogJobOnly},
                new SqlParameter() { Type = DbType.Int32, Name="@BatchSize", Value=chunkSize},
              };
            break;
          case MigrateJobOption.ByJobId:
            SqlHelper.CommandText = "ssp_PSG_GetLogJobByJobId";
            SqlHelper.Parameters = new[]
              {
                new SqlParameter() { Type = DbType.Int32, Name="@StartJobId", Value=_config.JobIdFrom },
                new SqlParameter() { Type = DbType.Int32, Name="@TopNo", Value = _config.JobIdTo - _config.JobIdFrom + 1 },
              };
            break;
        }
        // An option outside both cases leaves CommandText empty, and the call then fails inside
        // the try.
        var jobIds = SqlHelper.ExecDataSet(CommandType.StoredProcedure);
        return jobIds;
      }
      catch (Exception e)
      {
      }

      // Any failure is swallowed and null is returned, so callers must check for null.
      return null;
    }

    /// <summary>
    /// get job pages to read from section detail spool for the given range of job ids.
    /// </summary>
    /// <param name="fromJobId">first job id in the given batch job ids.</param>
    /// <param name="toJobId">last job id in the given batch job ids.</param>
    /// <returns>dataset containing job pages.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataSet GetJobPageSets(int fromJobId, int toJobId)
    {
      try
      {
        if (SqlHelper.Command != null)
        {
          SqlHelper.Command.Dispose();
          SqlHelper.Command = null;
        }

        SqlHelper.CommandText = "sp_PSG_GetJobPageSetsRange";
        SqlHelper.Parameters = new[]
          {
            new SqlParameter() { Type = DbType.Int32, Name="@StartJobID", Value=fromJobId},
            new SqlParameter() { Type = DbType.Int32, Name="@EndJobID", Value=toJobId},
          };
        var pageSets = SqlHelper.ExecDataSet(CommandType.StoredProcedure);
        return pageSets;
      }
      catch (Exception e)
      {
      }

      // On failure this returns null rather than throwing.
      return null;
    }

    /// <summary>
    /// get job value for the given batch of job ids.
    /// </summary>
    /// <param name="fromJobId">job id from which job need to start.</param>
    /// <param name="toJobId">job id at which job need to start.</param>
    /// <returns>dataset containing job vales from value spoll.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DataSet GetJobValues(int fromJobId, int toJobId)
    {
      try
      {
        if (SqlHelper.Command != null)
        {
          SqlHelper.Command.Dispose();
          SqlHelper.Command = null;
        }

        SqlHelper.CommandText = "sp_PSG_GetCostsAndValuationsRange";
        SqlHelper.Parameters = new[]
          {
            new SqlParameter() { Type = DbType.Int32, Name="@StartJobID", Value=fromJobId},
            new SqlParameter() { Type = DbType.Int32, Name="@EndJobID", Value=toJobId},
          };
        var jobValues = SqlHelper.ExecDataSet(CommandType.StoredProcedure);
        return jobValues;
      }
      catch (Exception e)
      {
      }

      // On failure this returns null rather than throwing.
      return null;
    }
    #endregion Public Methods
  }
}
