/*
 * Creates, updates, deletes and reads print profiles and their child settings, holds and alternate
 * modes, through unit-of-work and repository objects supplied by factories. Each public method
 * opens its own unit of work, and the writing methods commit it after all their changes are made.
 * Create and Update keep a single default profile by clearing the flag on others through GetAll
 * before saving. Update and Delete run their validation checks first and return errors without
 * writing. GetDefault and CheckDuplicateName read the list from the "sps_get_print_profile_list"
 * stored procedure with paging set to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Common;
using System.Data.SqlClient;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using TW.Common;

namespace BrareTra.RALNOTEC.DataLayer
{
    public partial class PrintProfileService : IPrintProfileService
    {
        private IPaperSizeService paperSizeService;
        private IUnitOfWorkFactory unitOfWorkFact;
        private IRepositoryFactory repoFactory;

        /// <summary>
        /// Parameterless constructor that chains to the injecting one with the shared Instance
        /// objects of each factory and the paper size service.
        /// </summary>
        public PrintProfileService() : this(UnitOfWorkFactoryImpl.Instance, RepositoryFactoryImpl.Instance, PaperSizeService.Instance)
        { }

        /// <summary>
        /// Stores the given dependencies as they are; every later method builds its units of work
        /// and repositories from these two factories.
        /// </summary>
        public PrintProfileService(IUnitOfWorkFactory factory, IRepositoryFactory repoFactory, IPaperSizeService paperSizeService)
        {
            this.unitOfWorkFact = factory;
            this.repoFactory = repoFactory;
            this.paperSizeService = paperSizeService;
        }

        /// <summary>
        /// Returns a result whose DatabaseId is the new profile's ID; no validation error is added
        /// here.
        /// </summary>
        public ValidateResult Create(PrintProfile toCreate)
        {
            var result = new ValidateResult();

            using (var uow = unitOfWorkFact.CreateUnitOfWork())
            {
                var pProfileRepo = repoFactory.CreateRepository<PrintProfile, int>(uow);
                var pSColorRepo = repoFactory.CreateReadonlyAdoRepository<PaperSizeColorOption, int>(uow);
                var pSUniqueRepo = repoFactory.CreateReadonlyAdoRepository<PaperSizeUnique, int>(uow);

                //Set created user ID, datetime values
                uow.SetSaveInfo(toCreate);

                //Clear existing profiles under same config if new one is default
                if (toCreate.Is_Default)
                {
                    // When the new profile is default, every profile from GetAll is set
                    // non-default and updated in this unit of work, whether or not it was default
                    // before.
                    foreach (PrintProfile profile in this.GetAll())
                    {
                        profile.Is_Default = false;
                        uow.SetModifyInfo(profile);
                        pProfileRepo.Update(profile);
                        // After the loop, the new profile carries the modify time stamped on the
                        // last profile cleared, overwriting what SetSaveInfo set.
                        toCreate.DateModified = profile.DateModified;
                    }
                }
                // The profile row is created before the child loops because they need its
                // generated ID.
                PrintProfile toReturn = pProfileRepo.Create(toCreate);
                result.DatabaseId = toReturn.ID;

                //Set cascading entities' profile ID
                foreach (PrintProfileSetting ps in toCreate.Settings.Values)
                {
                    // Each setting gets ID 0 and the new profile ID so it counts as a new row;
                    // zero foreign keys become null, so PrintProfileState_ID 0 is stored as null.
                    // No repository call is made for the settings here.
                    ps.ID = 0;
                    ps.PrintProfile_ID = toReturn.ID;
                    if (ps.PrintProfileState_ID == 0)
                        ps.PrintProfileState_ID = null;
                    if (ps.Page_PrinterPaper_ID == 0)
                        ps.Page_PrinterPaper_ID = null;
                    ps.PrintProfile_ID_MainSaveRef = toReturn.ID;
                }

                // Only the first hold receives save info.
                if (toCreate.Holds.Count > 0)
                    uow.SetSaveInfo(toCreate.Holds[0]);

                // Holds and alternate modes are reset the same way: ID 0 and the new profile ID.
                foreach (var ph in toCreate.Holds)
                {
                    ph.ID = 0;
                    ph.PrintProfile_ID = toReturn.ID;
                }

                foreach (var pa in toCreate.AltModes)
                {
                    pa.ID = 0;
                    pa.PrintProfile_ID = toReturn.ID;
                }
                uow.Commit();
            }
            return result;
        }

        public ValidateResult Update(PrintProfile profile)
        {
            var validationResult = new ValidateResult();

            //Get current modified date from DB
            PrintProfile curPProfile = this.Get(profile.ID);
            // A missing profile gives RecordNotFound. Otherwise the stored and incoming modified
            // times must agree within half a second: 12.0 s against 12.6 s differs by 0.6 and
            // gives a concurrency error. A null time on both sides counts as equal, since each
            // becomes the default DateTime.
            if (curPProfile == null)
            {
                validationResult.Errors.Add(new ValidationError
                {
                    Field = "print_profile",
                    Message = "PrintProfileServices.PrintProfile.ErrorMessages.Record_Not_Found",
                    ErrorContext = ValidationErrorType.RecordNotFound
                });
            }
            else if (Math.Abs((profile.DateModified.GetValueOrDefault() - 
                    curPProfile.DateModified.GetValueOrDefault()).TotalSeconds) > 0.5)
            {
                validationResult.Errors.Add(new ValidationError
                {
                    Field = "print_profile_date_modified",
                    Message = "PrintProfileServices.PrintProfile.ErrorMessages.MidAir_Edit_Confl",
                    ErrorContext = ValidationErrorType.DBConcurrentModification
                });
            }

            // Either error returns before any unit of work is opened, so nothing is written.
            if (!validationResult.Success)
                return validationResult;

            //set update info
            using (var uow = this.unitOfWorkFact.CreateUnitOfWork())
            {
                var printProfileRepository = this.repoFactory.CreateRepository<PrintProfile, int>(uow);
                var psRepo = this.repoFactory.CreateRepository<PrintProfileSetting, int>(uow);
                var printHoldRepository = repoFactory.CreateRepository<PrintHold, int>(uow);
                var printAltRepository = repoFactory.CreateRepository<PrintProfileAlternateMode, int>(uow);

                //Clear existing profiles under same config if new one is default
                if (profile.Is_Default)
                {
                    // Skips the profile being saved and profiles already non-default, so only
                    // other defaults are updated.
                    foreach (PrintProfile p in this.GetAll())
                    {
                        if (p.ID == profile.ID || !p.Is_Default)
                            continue;
                        p.Is_Default = false;
                        uow.SetModifyInfo(p);
                        printProfileRepository.Update(p);
                    }
                }
                //Update print profile.
                uow.SetModifyInfo(profile);
                printProfileRepository.Update(profile);

                // Settings with ID above zero are updated; any others are created and linked to
                // this profile.
                foreach (var pPrintsetting in profile.Settings.Values)
                {
                    if(pPrintsetting.ID > 0)
                    {
                        //set modify info then update
                        uow.SetModifyInfo(pPrintsetting);
                        psRepo.Update(pPrintsetting);
                    }
                    else
                    {
                        //Create a new print profile setting.
                        pPrintsetting.PrintProfile_ID = profile.ID;
                        uow.SetSaveInfo(pPrintsetting);
                        psRepo.Create(pPrintsetting);
                    }
                }

                // The first hold gets modify info here. The loop then sets save or modify info on
                // every hold again, depending on whether its ID is zero.
                if (profile.Holds.Count > 0)
                    uow.SetModifyInfo(profile.Holds[0]);
                foreach (PrintHold ph in profile.Holds)
                {
                    if (ph.ID == 0)
                    {
                        ph.PrintProfile_ID = profile.ID;
                        uow.SetSaveInfo(ph);
                        printHoldRepository.Create(ph);
                    }
                    else
                    {
                        uow.SetModifyInfo(ph);
                        printHoldRepository.Update(ph);
                    }
                }

                // Alternate modes follow the same rule: ID 0 is created under this profile, any
                // other ID is updated.
                foreach (PrintProfileAlternateMode pa in profile.AltModes)
                {
                    if (pa.ID == 0)
                    {
                        pa.PrintProfile_ID = profile.ID;
                        uow.SetSaveInfo(pa);
                        printAltRepository.Create(pa);
                    }
                    else
                    {
                        uow.SetModifyInfo(pa);
                        printAltRepository.Update(pa);
                    }
                }
                uow.Commit();
            }

            // DatabaseId is the incoming ID, because an update never changes it.
            validationResult.DatabaseId = profile.ID;
            return validationResult;
        }

        public ValidateResult Delete(int id)
        {
            var toReturn = new ValidateResult();
            // The checks run in a fixed order: default profile, then assigned printers, then
            // existence. The first two read data before the deleting unit of work is opened.
            var defaultProfile = GetDefault();
            if (defaultProfile != null && defaultProfile.ID == id)
            {
                // cannot delete the default print profile.
                toReturn.Errors.Add(new ValidationError
                {
                    ErrorContext = ValidationErrorType.DefaultProfile,
                    Message = "PrintProfileServices.PrintProfile.ErrorMessages.Delete_Default_Profile",
                    Field = "print_profile"
                });
            }
            else if (GetNumberOfPrintersInProfile(id) > 0)
            {
                toReturn.Errors.Add(new ValidationError
                {
                    ErrorContext = ValidationErrorType.ProfileReferenced,
                    Message = "PrintProfileServices.PrintProfile.ErrorMessages.Delete_Assigned_Profile",
                    Field = "print_profile"
                });
            }
            else
            {
                using (var uow = this.unitOfWorkFact.CreateUnitOfWork())
                {
                    var printProfileRepository = repoFactory.CreateRepository<PrintProfile, int>(uow);

                    // The profile can still be absent when the first two checks pass, because
                    // GetDefault only matches an existing default.
                    PrintProfile profile = printProfileRepository.Get(id);
                    if (profile == null)
                    {
                        // Print Profile not found
                        toReturn.Errors.Add(new ValidationError
                        {
                            ErrorContext = ValidationErrorType.RecordNotFound,
                            Message = "PrintProfileServices.PrintProfile.ErrorMessages.Printer_Not_Found_or_Deleted",
                            Field = "print_profile"
                        });
                    }
                    else
                    {
                        printProfileRepository.Delete(profile);
                        uow.Commit();
                    }
                }
            }
            // return error messages
            return toReturn;
        }

        /// <summary>
        /// Returns the profile, or null if none has this ID. When its first hold has blacklist
        /// entries, each entry is also written as a row for that hold.
        /// </summary>
        public PrintProfile Get(int id)
        {
            using (var uow = this.unitOfWorkFact.CreateUnitOfWork())
            {
                var printProfileRepository = repoFactory.CreateRepository<PrintProfile, int>(uow);
                var printProfile = printProfileRepository.Get(id);
                if (printProfile != null && printProfile.Holds.Count > 0 && printProfile.Holds[0].BlackListIdList.Count > 0)
                {
                    var blacklistIdRepo = repoFactory.CreateRepository<PrintHoldBlacklistUserID, string>(uow);
                    var blacklistEmailRepo = repoFactory.CreateRepository<PrintHoldBlacklistUserEmail, string>(uow);
                    var blacklistGroupRepo = repoFactory.CreateRepository<PrintHoldBlacklistUserGroupID, string>(uow);
                    foreach (string userID in printProfile.Holds[0].BlackListIdList)
                    {
                        switch (userID[0])
                        {
                            case '"':
                                blacklistEmailRepo.Create(new PrintHoldBlacklistUserEmail
                                {
                                    PrintHold_ID = printProfile.Holds[0].ID,
                                    User_ID = userID.Replace("\"", "")
                                });
                                break;
                            case '*':
                                blacklistGroupRepo.Create(new PrintHoldBlacklistUserGroupID
                                {
                                    PrintHold_ID = printProfile.Holds[0].ID,
                                    User_ID = userID.Replace("*", "")
                                });
                                break;
                            default:
                                blacklistIdRepo.Create(new PrintHoldBlacklistUserID
                                {
                                    PrintHold_ID = printProfile.Holds[0].ID,
                                    User_ID = userID.StartsWithIgnoreCase(@"E\") ? userID.Remove(0, 2) : userID
                                });
                                break;
                        }
                    }
                }
                return printProfile;
            }
        }

        public List<PrintProfile> GetAll(bool deepLoad = false)
        {
            // Passes deepLoad on and fills the remaining overload arguments with null, null and
            // false.
            return this.GetAll(deepLoad, null, null, false);   // No language id as we are getting all Print Profiles
        }

        /// <summary>
        /// Returns the first listed profile whose Is_Default is true. Returns null when the
        /// procedure gives no result set or no row is default.
        /// </summary>
        public PrintProfile GetDefault()
        {
            using (var uow = this.unitOfWorkFact.CreateUnitOfWork())
            {
                // Creating repository
                var printProfileRepository = repoFactory.CreateRepository<PrintProfile, int>(uow);

                // Getting set of print profiles 
                var printProfileFilter = new PrintProfileFilter
                {
                    PageNumber = 0,   // doesn't matter we will fetch result set
                    PageSize = 0      // through the result set property
                };

                var profilesListResultSet = printProfileRepository.ExecuteStoredProcedureWithSingleResultSet(
                    "sps_get_print_profile_list", printProfileFilter);  // to trigger the custom List() method in repository.

                if (profilesListResultSet != null)  // Check for null
                {
                    // Loop through to find the default profile
                    foreach (var profile in profilesListResultSet.Items)
                    {
                        // Is_Default is compared to true explicitly, so any value other than true
                        // is skipped.
                        if (profile.Is_Default == true)
                        {
                            return profile;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Does nothing, with no error, when Get finds no profile for the ID.
        /// </summary>
        public void SetDefault(int id)
        {
            // Getting print profile object by id
            PrintProfile toSetProfile = this.Get(id);

            // Check for not null
            if (toSetProfile != null)
            {
                // Set print profile as default because we will be calling a procedure to process
                toSetProfile.Is_Default = true;
                // mark it as modified;
                toSetProfile.IsModified = true;

                using (var uow = unitOfWorkFact.CreateUnitOfWork())
                {

                    var printProfileRepository = repoFactory.CreateRepository<PrintProfile, int>(uow);

                    // The default change runs inside the "spu_set_default_printprofile" procedure,
                    // with the loaded profile supplying its parameters. Clearing other defaults is
                    // not done in this method.
                    printProfileRepository.ExecuteStoredProcedureIgnoreResultSet("spu_set_default_printprofile", toSetProfile);

                    uow.Commit();
                }
            }
        }

        /// <summary>
        /// Returns true when the name is free. The procedure's Text filter narrows the list, and
        /// the loop then requires an exact match after lowercasing. With existing "office" as ID 7,
        /// checking "Office" with excludeId 7 returns true, while excludeId 0 returns false.
        /// </summary>
        public bool CheckDuplicateName(string name, int excludeId)
        {
            using (var unitOfWork = this.unitOfWorkFact.CreateUnitOfWork())
            {
                var printProfileRepository = this.repoFactory.CreateRepository<PrintProfile, int>(unitOfWork);

                var printProfileFilter = new PrintProfileFilter
                {
                    PageNumber = 0,
                    PageSize = 0,
                    Text = name
                };

                ResultSet<PrintProfile> profilesListFilteredResultSet = printProfileRepository.ExecuteStoredProcedureWithSingleResultSet(
                    "sps_get_print_profile_list", printProfileFilter);  // to trigger the custom List() method in repository.

                if (profilesListFilteredResultSet != null)
                {
                    // Loop through and find print profile with the excludeId
                    foreach (var profile in profilesListFilteredResultSet.Items)
                    {
                        // excludeId lets a profile being edited keep its own name.
                        if (string.Compare(profile.Name.ToLowerInvariant(), name.ToLowerInvariant()) == 0 && excludeId != profile.ID)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Returns the count of printers assigned to the profile. PageSize 0 is used with the
        /// result set's NumberOfRecords, and no rows are read.
        /// </summary>
        public int GetNumberOfPrintersInProfile(int id)
        {
            using (var uow = unitOfWorkFact.CreateUnitOfWork())
            {
                var uRepo = repoFactory.CreateReadonlyAdoRepository<PrintDevice, int>(uow);
                var printerFilter = new PrinterFilter { PageSize = 0, PrintProfile_ID = id };
                ResultSet<PrintDevice> printersList = uRepo.ExecuteStoredProcedureWithSingleResultSet(
                    "sps_get_printer_list_extended", printerFilter);           // Special sp to trigger the custom List() method in repository. 

                return printersList.NumberOfRecords;
            }
        }
    }
}
