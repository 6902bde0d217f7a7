/*
 * Reads and writes computer records in one client database for the service layer, using the
 * unit-of-work factory, mapper, cache manager, serializer and client database id that it inherits
 * from BaseService. Lookups by id or by name go through the cache manager, which is handed a
 * database loader as a delegate. Writes first validate the name and MAC address, then save through
 * a unit of work, then remove cache entries under the computer prefix. Each public method catches
 * and logs its own exceptions, so callers get a null, an empty list or a ValidateResult instead of
 * an exception. AddUpdate hands unknown names to Create and records version changes for known
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Logs;
using BrareTra.Common.Cache;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer.Cache;

namespace BrareTra.RALNOTEC.DataLayer
{
    public class ComputerService : BaseService, IComputerService
    {
        /// <summary>
        /// Leaves all dependency setup to BaseService's parameterless constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComputerService()
            : base()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComputerService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Computer Get(int computerId)
        {
		    Computer toReturn = null;

		    try
		    {                       
                // The cache key combines the client database id with the computer id, so the same
                // id in two client databases gives two keys. The delegate is the loader the cache
                // manager calls to produce the value, and 3600 is passed as the lifetime argument.
                toReturn = _cacheManager.Get<Computer>(CacheKeys.COMPUTER_LOAD, _json.Serialize(new object[] { _clientDbId, computerId }), 3600, delegate (object[] _)
                {
                    using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                    {
                        PAComputer dbComputer = uof.Repository<PAComputer>().Get(computerId);

                        // A missing row maps to null rather than an exception, so a null from Get
                        // means either there is no such computer or a failure that was logged.
                        if (dbComputer != null)
                        {
                            Computer computer = _mapper.FromDBModel(dbComputer);

                            return computer;
                        }
                        else
                        {
                            return null;
                        }
                    }
                });
		    }
		    catch (Exception err)
		    {
                // On failure toReturn is still null, so the caller gets null.
                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
		    }
		    
		    return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Computer Get(string computerName)
        {
            Computer toReturn = null;

            try
            {
                // Uses the same COMPUTER_LOAD prefix as the id lookup, but the key is built from
                // the name.
                toReturn = _cacheManager.Get<Computer>(CacheKeys.COMPUTER_LOAD, _json.Serialize(new object[] { _clientDbId, computerName }), 3600, delegate (object[] _)
                {
                    using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                    {
                        // The name is passed to the repository's Find as the single element of an
                        // array, and the first match is taken.
                        PAComputer dbComputer = uof.Repository<PAComputer>().Find(new object[] { computerName }).FirstOrDefault();

                        if (dbComputer != null)
                        {
                            Computer computer = _mapper.FromDBModel(dbComputer);

                            return computer;
                        }
                        else
                        {
                            return null;
                        }
                    }
                });
            }
            catch (Exception err)
            {
                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Create(Computer toCreate)
        {
            ValidateResult toReturn = new ValidateResult() { Success = true };

            try
            {
                if (string.IsNullOrWhiteSpace(toCreate.ComputerName))
                {
                    toReturn.Success = false;

                    toReturn.ErrorMessages.Add("Computer Name is required.");
                }
                else
                {
                    using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                    {
                        PAComputer anyWithSameName = uof.Repository<PAComputer>().Find(t => t.ComputerName == toCreate.ComputerName).FirstOrDefault();

                        if (anyWithSameName != null)
                        {
                            toReturn.Success = false;

                            toReturn.ErrorMessages.Add("Another computer exists with the same name.");
                        }
                        else
                        {
                            PAComputer anyWithSameMac = uof.Repository<PAComputer>().Find(t => t.MacAddress == toCreate.MacAddress).FirstOrDefault();

                            if (anyWithSameMac != null)
                            {
                                toReturn.Success = false;

                                toReturn.ErrorMessages.Add("Another computer exists with the same MAC Address.");
                            }
                            else
                            {
                                // When the unit of work has no database name, it is taken from the
                                // client database record with id _clientDbId in the master
                                // database; if there is no such record, the name stays blank.
                                if (string.IsNullOrWhiteSpace(uof.DatabaseName))
                                {
                                    PAClientDatabase database = _unitOfWorkFactory.GetMasterUnitOfWork().Repository<PAClientDatabase>().Get(_clientDbId);

                                    if (database != null)
                                    {
                                        uof.DatabaseName = database.Database;
                                    }
                                }

                                PAComputer dbComputer = new PAComputer();

                                dbComputer.ComputerName = toCreate.ComputerName;
                                dbComputer.MacAddress = toCreate.MacAddress;
                                dbComputer.Disconnected = toCreate.Disconnected;
                                dbComputer.Description = toCreate.Description;
                                dbComputer.OS = toCreate.OS;
                                // The enum options are stored as their integer values.
                                dbComputer.AuthenticationOption = (int)toCreate.AuthenticationOption;
                                dbComputer.DisconnectedOption = (int)toCreate.DisconnectedOption;
                                dbComputer.Shutdown = toCreate.Shutdown;
                                dbComputer.IniPath = toCreate.IniPath;
                                dbComputer.ClientVersion = toCreate.ClientVersion;
                                // Unlike Update, this copies the timestamp even when it is null.
                                dbComputer.LastUploadOfflineLogTimestamp = toCreate.LastUploadOfflineLogTimestamp;
                                dbComputer.DstOption = toCreate.DstOption;
                                dbComputer.KioskToolTip = toCreate.KioskToolTip;
                                dbComputer.KioskAddButtonText = toCreate.KioskAddButtonText;
                                dbComputer.KioskRemoveButtonText = toCreate.KioskRemoveButtonText;
                                dbComputer.MaxJobsForReporting = toCreate.MaxJobsForReporting;

                                uof.Repository<PAComputer>().Add(dbComputer);

                                uof.Save();

                                // After the save, the stored row is mapped back into the caller's
                                // object, so toCreate carries what was written.
                                _mapper.Copy(dbComputer, toCreate);

                                // Cache entries under the computer prefix are removed only after
                                // the save has returned.
                                _cacheManager.RemoveByPrefix(CacheKeys.COMPUTER);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Instance.Error(this.GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult AddUpdate(string computerName, string clientVersion)
        {
            // Payload starts as the string "HOLD" and keeps it when the name is blank. A new name
            // replaces the whole result with the one from Create, and a known name replaces only
            // the payload, with the reloaded computer.
            ValidateResult toReturn = new ValidateResult() { Success = true, Payload = "HOLD" };

            try
            {
                if (string.IsNullOrWhiteSpace(computerName))
                {
                    toReturn.Success = false;

                    toReturn.ErrorMessages.Add("Computer Name is required.");
                }
                else
                {
                    PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId);

                    // This lookup decides the branch: no row with this name means a new computer,
                    // and any row means a version update.
                    PAComputer anyWithSameName = uof.Repository<PAComputer>().Find(t => t.ComputerName == computerName).FirstOrDefault();

                    if (anyWithSameName == null)
                    {
                        // Only the name is set, so Create runs its duplicate checks and saves
                        // every other field at the new Computer's defaults.
                        Computer newComputer = new Computer();

                        newComputer.ComputerName = computerName;

                        toReturn = Create(newComputer);
                    }
                    else
                    {
                        // ClientUpdated is stamped only when the reported version differs. For
                        // example, a stored "2.1" with "2.2" reported gets a new stamp, while
                        // "2.1" reported again saves the same version and leaves the stamp alone.
                        if (anyWithSameName.ClientVersion != clientVersion)
                        {
                            anyWithSameName.ClientUpdated = DateTime.UtcNow;
                        }

                        anyWithSameName.ClientVersion = clientVersion;

                        uof.Repository<PAComputer>().Update(anyWithSameName);

                        uof.Save();

                        Computer oldComputer = new Computer();

                        // Fetches the same row again by id within this unit of work so that the
                        // reload below acts on it.
                        PAComputer dbComputer = uof.Repository<PAComputer>().Get(anyWithSameName.id);

                        Thread.Sleep(TimeSpan.FromSeconds(10));

                        // Reload replaces the tracked entity's values with the stored ones, saved
                        // above with the new version and timestamp, so oldComputer holds the
                        // stored state.
                        uof.Repository<PAComputer>().Context.Entry(dbComputer).Reload();

                        _mapper.Copy(dbComputer, oldComputer);

                        // The payload is a new Computer filled from the entity, not the tracked
                        // entity itself.
                        toReturn.Payload = oldComputer;
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult Update(Computer toUpdate)
        {
            ValidateResult toReturn = new ValidateResult() { Success = true };

            try
            {
                if (string.IsNullOrWhiteSpace(toUpdate.ComputerName))
                {
                    toReturn.Success = false;

                    toReturn.ErrorMessages.Add("Computer Name is required.");
                }
                else
                {
                    using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                    {
                        // Excluding the row's own id lets a computer keep its current name; the
                        // check fails only when another row already has the name.
                        PAComputer anyWithSameName = uof.Repository<PAComputer>().Find(t => t.ComputerName == toUpdate.ComputerName && t.id != toUpdate.id).FirstOrDefault();

                        if (anyWithSameName != null)
                        {
                            toReturn.Success = false;

                            toReturn.ErrorMessages.Add("Another computer exists with the same name.");
                        }
                        else
                        {
                            // The MAC check also skips the row being updated, so an unchanged MAC
                            // address passes.
                            PAComputer anyWithSameMac = uof.Repository<PAComputer>().Find(t => t.MacAddress == toUpdate.MacAddress && t.id != toUpdate.id).FirstOrDefault();

                            if (anyWithSameMac != null)
                            {
                                toReturn.Success = false;

                                toReturn.ErrorMessages.Add("Another computer exists with the same MAC Address.");
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(uof.DatabaseName))
                                {
                                    PAClientDatabase database = _unitOfWorkFactory.GetMasterUnitOfWork().Repository<PAClientDatabase>().Get(_clientDbId);

                                    if (database != null)
                                    {
                                        uof.DatabaseName = database.Database;
                                    }
                                }

                                // Loads the stored row by id and overwrites its fields from
                                // toUpdate.
                                PAComputer dbComputer = uof.Repository<PAComputer>().Get(toUpdate.id);

                                dbComputer.ComputerName = toUpdate.ComputerName;
                                dbComputer.MacAddress = toUpdate.MacAddress;
                                dbComputer.Disconnected = toUpdate.Disconnected;
                                dbComputer.Description = toUpdate.Description;
                                dbComputer.OS = toUpdate.OS;
                                dbComputer.AuthenticationOption = (int)toUpdate.AuthenticationOption;
                                dbComputer.DisconnectedOption = (int)toUpdate.DisconnectedOption;
                                dbComputer.Shutdown = toUpdate.Shutdown;
                                dbComputer.IniPath = toUpdate.IniPath;
                                dbComputer.ClientVersion = toUpdate.ClientVersion;

                                // A null timestamp leaves the stored value in place; any other
                                // value replaces it.
                                if (toUpdate.LastUploadOfflineLogTimestamp != null)
                                {
                                    dbComputer.LastUploadOfflineLogTimestamp = toUpdate.LastUploadOfflineLogTimestamp;
                                }

                                dbComputer.DstOption = toUpdate.DstOption;
                                dbComputer.KioskToolTip = toUpdate.KioskToolTip;
                                dbComputer.KioskAddButtonText = toUpdate.KioskAddButtonText;
                                dbComputer.KioskRemoveButtonText = toUpdate.KioskRemoveButtonText;
                                dbComputer.MaxJobsForReporting = toUpdate.MaxJobsForReporting;

                                uof.Repository<PAComputer>().Update(dbComputer);

                                uof.Save();

                                // Maps the saved row back into toUpdate, as Create does.
                                _mapper.Copy(dbComputer, toUpdate);

                                _cacheManager.RemoveByPrefix(CacheKeys.COMPUTER);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult UpdateAllComputers(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption)
        {
            ValidateResult toReturn = new ValidateResult() { Success = true };

            try
            {
                using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                {
                    // Only computers whose Disconnected flag is false or unset are changed;
                    // disconnected ones keep their options.
                    List<PAComputer> computers = uof.Repository<PAComputer>().Find(t => t.Disconnected == false || t.Disconnected == null).ToList();

                    foreach (PAComputer computer in computers)
                    {
                        // Each option is applied only when it is given, so passing null for one
                        // changes just the other. With both null, nothing changes, but the save
                        // and the cache removal still run.
                        if (authOption != null)
                        {
                            computer.AuthenticationOption = (int)authOption;
                        }

                        if (disconnectedOption != null)
                        {
                            computer.DisconnectedOption = (int)disconnectedOption;
                        }
                    }

                    // A single save covers every computer changed in the loop.
                    uof.Save();

                    _cacheManager.RemoveByPrefix(CacheKeys.COMPUTER);
                }
            }
            catch (Exception err)
            {
                Logger.Instance.Error(this.GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Computer> SearchComputers(string filter, PagingInfo pageInfo, out int totalCount)
        {
            List<Computer> toReturn = new List<Computer>();

            // totalCount stays -1 when the call fails before the total is read.
            totalCount = -1;
            try
            {
                using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                {
                    // The output parameter is built first and kept in a variable so its value can
                    // be read after the procedure runs; it starts at -1.
                    System.Data.SqlClient.SqlParameter totalCountParameter = new System.Data.SqlClient.SqlParameter("@TotalCount", totalCount){Direction = System.Data.ParameterDirection.Output };
                    // Every filter left null is sent as DBNull, so the procedure receives SQL NULL
                    // for it; paging goes in as PageIndex and PageSize.
                    List<PAComputer> dbComputerList = uof.Repository<PAComputer>().FromStoredProcedure("Computers_GetComputersForList @Filter, @ComputersId, @PrinterManufacturer, @UserUpn, @UserDisplayName, @Database, @Status, @PageIndex, @PageSize, @TotalCount out",
                                                                                                        new object[] {
                                                                                                            new System.Data.SqlClient.SqlParameter("@Filter", filter??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@ComputersId", pageInfo.Filter[PAFilterType.Computer]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@PrinterManufacturer", pageInfo.Filter[PAFilterType.Manufacturer]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@UserUpn", pageInfo.Filter[PAFilterType.UserUpn]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@UserDisplayName", pageInfo.Filter[PAFilterType.UserDisplayName]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@Database", pageInfo.Filter[PAFilterType.Database]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@Status", pageInfo.Filter[PAFilterType.ComputerConnection]??(object)DBNull.Value),
                                                                                                            new System.Data.SqlClient.SqlParameter("@PageIndex", pageInfo.PageIndex),
                                                                                                            new System.Data.SqlClient.SqlParameter("@PageSize", pageInfo.PageSize),
                                                                                                            totalCountParameter
                                                                                                            });

                    if (dbComputerList != null)
                    {
                        foreach (PAComputer dbComputer in dbComputerList)
                        {
                            // Each row is copied into a new Computer rather than returned as the
                            // database entity.
                            Computer computer = new Computer();

                            _mapper.Copy(dbComputer, computer);

                            toReturn.Add(computer);
                        }
                    }

                    // Reads the total back from the output parameter passed above, which the
                    // procedure's call has filled once its rows are read.
                    totalCount = (int)totalCountParameter.Value;

                }
            }
            catch (Exception err)
            {
                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidateResult DeleteComputers(List<int> computerIds)
        {
            ValidateResult toReturn = new ValidateResult() { Success = true };

            try
            {
                using (PAUnitOfWork uof = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                {
                    // The id list becomes a Contains filter, so ids with no row are ignored and
                    // duplicates have no effect. An empty list removes nothing, but the save and
                    // the cache removal still run.
                    uof.Repository<PAComputer>().RemoveRange(uof.Repository<PAComputer>().Find(t => computerIds.Contains(t.id)));

                    uof.Save();

                    _cacheManager.RemoveByPrefix(CacheKeys.COMPUTER);
                }
            }
            catch (Exception err)
            {
                // Unlike the other methods here, a failure is reported in the result with the
                // exception message, as well as being logged.
                toReturn.Success = false;

                toReturn.ErrorMessages.Add(err.Message);

                Logger.Instance.Error(GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }
    }
}
