/*
 * Imports users from a list of files into the database. The base class reads each file into rows
 * and hands each row to the derived class's ConstructUserFromFileData to build a User. Top-up
 * settings that a row leaves unset are filled from one snapshot of the current settings. Each user
 * is then upserted from a cloned copy, with a default device supplied when none is set. Top-up
 * assignments and balances are adjusted through the top-up helper and the costing provider. Custom
 * properties and audit entries are written alongside each user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Services.ConfigSettings;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Utility;

namespace BrareTra.RALNOTEC.UserImportExport
{
  public abstract class FileBaseUserImporter : UserImporter
  {
    /// <summary>
    /// Backing value for RowLength; nothing here sets it, so only derived classes give it a value.
    /// </summary>
    protected int _rowLength;
    /// <summary>
    /// Handed to both path-checking service calls once every file has been imported.
    /// </summary>
    private List<string> _foundEntities;
    private readonly ISettingsRetrieveService _settingsService;

    /// <summary>
    /// Turns one row of the file, already split into fields, into a User; returning null makes
    /// PerformFileImport log a warning and skip the row.
    /// </summary>
    protected abstract User ConstructUserFromFileData(string[] fileData, IPATaskLogger logger);


    protected FileBaseUserImporter() : base()
    {

    }

    protected FileBaseUserImporter(IUserService userService, IUserProfileService userProfileService, ISecurityProfileService securityProfileService, ISettingsRetrieveService settingsService, IUserImportExportService userImportExportService, IGroupService groupService)
      : base(userService, userProfileService, securityProfileService, userImportExportService, groupService)
    {
      _settingsService = settingsService;
    }

    public void Cleanup()
    {
    }

    protected int RowLength
    {
      get { return _rowLength; }
    }

    /// <summary>
    /// Keeps only the text before the first '&lt;', so "abc&lt;x&gt;" becomes "abc" and "&lt;abc"
    /// becomes an empty string; input without '&lt;' comes back unchanged.
    /// </summary>
    protected string GuidValueTrim(string input)
    {
      var response = input;


      if (response.Contains("<"))
      {
        var split = response.Split("<".ToCharArray());
        response = split[0].ToString();
      }

      return response;
    }

    /// <summary>
    /// Each "//" becomes one backslash, and if the result then starts with a backslash every
    /// backslash is doubled; for example "//srv//share" becomes "\srv\share" and then
    /// "\\srv\\share". Single forward slashes are left as they are.
    /// </summary>
    protected string ScrubNetworkName(string input)
    {
      string retval;

      retval = input.Replace("//", "\\");
      if (retval.StartsWith("\\"))
      {
        retval = retval.Replace("\\", "\\\\");
      }

      return retval;
    }

    /// <summary>
    /// Performs the import of the file, loading users into the database where they don't already exist
    /// </summary>
    /// <param name="concierge"></param>
    /// <param name="collectedFiles">Collected files from directory</param>
    protected ImportFileResult PerformFileImport(IPATaskConcierge concierge, List<string> collectedFiles)
    {
      var importResult = new ImportFileResult();
      var logger = concierge.CreateLogger();

      // Keep track of current settings for when we need to compare against incoming import users.
      var HaveSeenTopUpEnabled = _settingsService.BooleanValueFor(PASettings.TopUp.EnableAllocations);

      // All four settings are read once, before any file is opened, so every user in this run is
      // compared against the same snapshot.
      var HaveSeenAssignmentJudgmentPeriod = _settingsService.IntValueFor(PASettings.TopUp.BalanceJudgmentPeriod);
      var HaveSeenAssignmentJudgmentResetUnits = _settingsService.BooleanValueFor(PASettings.TopUp.BalanceJudgmentPeriodIsUserSelected);
      var HaveSeenAssignmentJudgementPeriodType =
        (PAJudgementPeriodType)_settingsService.IntValueFor(PASettings.TopUp.BalanceJudgmentPeriodBasis);

      // Files are handled in list order, and within a file the rows are handled in file order, so
      // a later row for the same user is upserted after an earlier one.
      for (int idx = 0; idx < collectedFiles.Count; idx++)
      {
        var collectedFile = collectedFiles[idx];

        logger.AddTaskMessage(String.Format("Importing File: {0}", collectedFile));

        // Read the file into memory
        var fileData = ReadFileData(collectedFile);
        logger.AddDetailedTaskMessage(String.Format("Number of User Records: {0}", fileData.Length));


        // Parse the contents of the file into a list of user object. We parse the file data directly into the user object
        foreach (var line in fileData)
        {
          var user = ConstructUserFromFileData(line, logger);

          // A row the derived class cannot parse is logged with its fields joined by commas and
          // skipped, and the rest of the file still goes ahead.
          if (user == null)
          {
            logger.WarningMessage(String.Format("Metadata could not find a parser for row from file {0}. Line: {1}", collectedFiles[idx], String.Join(",", line)));
            continue;
          }

          logger.AddDetailedTaskMessageFormat("Processing User - Domain: {0}, Account Name: {1}, Directory Guid {2} ",
                                              user.DomainName, user.AccountName, user.DirectoryServiceGuid);

          // The four settings are copied only when the row left HaveSeenTopUpEnabled unset, and
          // they are then copied together, so a row that sets that flag keeps all four of its own
          // values.
          if (user.HaveSeenTopUpEnabled == null)
          {
            user.HaveSeenTopUpEnabled = HaveSeenTopUpEnabled;
            user.HaveSeenAssignmentJudgmentPeriod = HaveSeenAssignmentJudgmentPeriod;
            user.HaveSeenAssignmentJudgementPeriodType = HaveSeenAssignmentJudgementPeriodType;
            user.HaveSeenAssignmentJudgmentResetUnits = HaveSeenAssignmentJudgmentResetUnits;
          }

          UpsertUser(user, logger);
        }

        logger.AddDetailedTaskMessageFormat("Processed file: '{0}'", collectedFiles[idx]);
        // The file counts as processed once all its rows have been visited, even if some rows were
        // skipped.
        importResult.ProcessedFiles.Add(collectedFiles[idx]);
      }

      // These two calls run once after all files, not once per file.
      _userImportExportService.CheckPathForCSVAndChangeToUUID(_foundEntities);
      _userImportExportService.CheckPathForCSVAndChangeToUUIDAdaptive(_foundEntities);

      return importResult;
    }

    /// <summary>
    /// Updates an existing user from the imported copy and then applies top-up data using the
    /// balances that were stored before the update.
    /// </summary>
    private void UpdateImporterUser(User importerCopy, UserProfile foundProfile, SecurityProfile securityProfile, IPATaskLogger logger, User foundUser)
    {
      logger.AddDetailedTaskMessage(String.Format("Updating user: {0}, Domain: {1}", importerCopy.AccountName, importerCopy.DomainName));


      // Record validated existing balance setting
      // so when we update the user settings we are not impacted

      var previousBalance = 0M;
      // Each balance defaults to 0 when there is no found profile or the stored value is null.
      var previousAdditional = 0M;
      var previousColorBalance = 0M;
      var previousAdditionalColor = 0M;

      UserProfile validatedProfile = null;
      SecurityProfile validatedSecurityProfile = securityProfile;

      if (foundProfile != null)
      {
        // The balances are captured before UpdateUser runs, so the top-up step gets the values
        // that were stored before this import changed them.
        previousBalance = foundProfile.Balance ?? 0;
        previousAdditional = foundProfile.Additional ?? 0;
        previousColorBalance = foundProfile.ColorBalance ?? 0;
        previousAdditionalColor = foundProfile.ColorAdditional ?? 0;

        validatedProfile = foundProfile;
        // The existing profile is kept but relinked to the imported user's UserId; without a found
        // profile, UpdateUser receives a null profile.
        validatedProfile.Patronid = importerCopy.UserId;

        validatedSecurityProfile = securityProfile;
      }

      UpdateUser(foundUser, validatedProfile, validatedSecurityProfile, logger);

      UpsertEntityCustomProperies(foundUser, importerCopy, logger);
      // forUpdate is true here, so the top-up work only runs when foundUser has a UserId.
      UpdateTopUpData(importerCopy, foundUser, logger, true, previousBalance, previousAdditional, previousColorBalance, previousAdditionalColor);

      // The audit entry is written after the user, custom properties and top-up data have all been
      // updated.
      P2wUserSyncModelAudit.UpdateModelAudit(foundUser.Guid, P2wUserSyncModelAudit.AuditDataType.Profile, foundUser);

    }


    /// <summary>
    /// Update User TopUp data
    /// </summary>
    /// <param name="importUser">User that is being processed.</param>
    /// <param name="foundUser">User found for updating.</param>
    /// <param name="logger">Process logger</param>
    private void UpdateTopUpData(User importUser, User foundUser, IPATaskLogger logger, bool forUpdate = true, decimal previousBalance = 0m, decimal previousAdditional = 0m, decimal previousColorBalance = 0m, decimal previousAdditionalColor = 0m)
    {
      // Both branches need a found user with a UserId; otherwise no top-up changes are made.
      if (foundUser?.UserId != null && forUpdate)
      {
        // This branch passes on the balances the caller captured rather than reading them from
        // foundUser.
        UpdateTopUpData(importUser, previousBalance, previousAdditional, previousColorBalance, previousAdditionalColor, true);
      }
      else if (foundUser?.UserId != null && !forUpdate)
      {
        // This branch reads the balances from foundUser.UserProfile.
        UpdateTopUpData(importUser, foundUser.UserProfile.Balance ?? 0, foundUser.UserProfile.Additional ?? 0, foundUser.UserProfile.ColorBalance ?? 0, foundUser.UserProfile.ColorAdditional ?? 0, false);
      }
    }

    /// <summary>
    /// Has two parts. The first syncs the user's top-up assignment with the helper. The second
    /// recalculates any balances supplied on the imported user.
    /// </summary>
    private void UpdateTopUpData(User importUser, decimal Balance, decimal Additional, decimal ColorBalance, decimal ColorAdditional, bool updateExisting)
    {
      if (importUser.TopUpAssignment != null)
      {
        // The assignment is looked up by the imported user's Guid, which is also stamped on the
        // assignment as UserToken.
        var hasAssignment = _userTopUpDataHelper.HasSpecificData(TopUpAssignmentKind.Assignment,
                                                                                 importUser.Guid);

        importUser.TopUpAssignment.UserToken = importUser.Guid;

        if (hasAssignment)
        {
          var locAssignment = _userTopUpDataHelper.GetSpecifiDatatAssignment(importUser.Guid);

          // Assignment Judgement Period Type and/or Assignment Judgement Base Period has changed
          // adjust assignment accordingly.

          if (locAssignment.JudgementPeriodTypeGuid != importUser.TopUpAssignment.JudgementPeriodTypeGuid
              || locAssignment.PeriodBase != importUser.TopUpAssignment.PeriodBase)
          {
            // EffectiveFromUtc is cleared before reprocessing so the helper works out a new start
            // for the changed period.
            importUser.TopUpAssignment.EffectiveFromUtc = null;
            _userTopUpDataHelper.ProcessAssignmentForUser(importUser);
          }
        }
        else
        {
          _userTopUpDataHelper.AddOrUpdateSpecifiDatatAssignment(importUser.TopUpAssignment);
        }
      }


      // The balances block runs when at least one of the four balances is present; any balance
      // that is missing goes through the calculation as 0.
      if (importUser.Balances?.CurrentMonetaryBalance != null ||
         importUser.Balances?.CurrentAdditionalMonetaryBalance != null ||
         importUser.Balances?.CurrentColorMonetaryBalance != null ||
         importUser.Balances?.CurrentColorAdditionalMonetaryBalance != null
        )
      {
        var balances = importUser.Balances;

        if (balances == null)
        {
          balances = new PACurrentBalances()
          {
            CurrentAdditionalMonetaryBalance = 0,
            CurrentMonetaryBalance = 0,
            CurrentColorAdditionalMonetaryBalance = 0,
            CurrentColorMonetaryBalance = 0
          };
        }

        // isTopUp is false when _helper is null or its flag is unset.
        var isTopUp = _helper?.ImportTopUpEnabled ?? false;

        // The snapshot taken from the user's profile supplies the rounding rules used by every
        // cost calculation below.
        var rounder = importUser.UserProfile.TopUpDataSnapShot(_userPrintCostingProvider, isTopUp, true);

        // The page count is fixed at 1, so each balance goes through the costing calculation as a
        // single page before it is rounded to the places set by rounder.
        var totalpages = 1;

        importUser.Balances.CurrentMonetaryBalance = RoundingProvider.RoundCostToPlaces(
                    _userPrintCostingProvider.CalculateCostForPages(totalpages, importUser.Balances?.CurrentMonetaryBalance ?? 0m, rounder), rounder);

        importUser.Balances.CurrentAdditionalMonetaryBalance = RoundingProvider.RoundCostToPlaces(
                    _userPrintCostingProvider.CalculateCostForPages(totalpages, importUser.Balances?.CurrentAdditionalMonetaryBalance ?? 0m, rounder), rounder);

        importUser.Balances.CurrentColorMonetaryBalance = RoundingProvider.RoundCostToPlaces(
                    _userPrintCostingProvider.CalculateCostForColorPages(totalpages, importUser.Balances?.CurrentColorMonetaryBalance ?? 0m, rounder), rounder);

        importUser.Balances.CurrentColorAdditionalMonetaryBalance = RoundingProvider.RoundCostToPlaces(
                    _userPrintCostingProvider.CalculateCostForColorPages(totalpages, importUser.Balances?.CurrentColorAdditionalMonetaryBalance ?? 0m, rounder), rounder);
      }
    }

    /// <summary>
    /// Returns the created user, or null when a matching network user already exists or creation
    /// throws.
    /// </summary>
    private User AddUserToDatabase(User importUser, IPATaskLogger logger)
    {
      logger.AddDetailedTaskMessage(String.Format("Inserting new user: {0}, Domain: {1}", importUser.AccountName, importUser.DomainName));

      User insertedUser = null;

      try
      {
        using (var userHelpers = new BrareTraUserHelperService(false))
        {
          // Check for existing network user
          var foundNetworkUser = importUser.NetworkUsers.FirstOrDefault();
          // Only the first network user is checked, matched on name and type together.
          var foundNetworkUserDB = _userService.FindNetworkUser(foundNetworkUser.Name, foundNetworkUser.Type);

          if (foundNetworkUserDB != null)
          {
            // When a match is found, top-up data is applied against the stored user and no new
            // user is created.
            UpdateTopUpData(importUser, foundNetworkUserDB, logger, true);
            return null;
          }
        }


        // Add user to the database - we assume there is no duplicates of guid, networkname and account name
        if (importUser.TopUpAssignment != null)
          importUser.TopUpAssignment.UserToken = importUser.Guid;
        // The assignment is stamped with the user's Guid before Create, so the stored assignment
        // is linked to the new user.
        insertedUser = _userService.Create(importUser);

        P2wUserSyncModelAudit.UpdateModelAudit(insertedUser.Guid, P2wUserSyncModelAudit.AuditDataType.Profile, insertedUser);
      }
      catch (Exception ex)
      {
        // Joins the outer and inner messages; with no inner exception the text simply ends after
        // "Inner: ".
        string msg = String.Concat(ex.Message, ": Inner: ", ex.InnerException?.Message);


        logger.WarningMessage(String.Concat("Failed to create user: ", msg));
        // Failures go both to the task log and to the server log, and the method then returns null
        // rather than throwing.
        new LogServer(false).LogError(SecurityEvent.LocalServiceLogCorrelationID, NLog.LogLevel.Error, message: string.Format("Failed to create user {0} : {1}", importUser.AccountName, msg));
      }

      return insertedUser;
    }

    /// <summary>
    /// Upsert a user using the provided domain user and members.
    /// </summary>
    /// <param name="user"></param>
    /// <param name="logger"></param>
    private void UpsertUser(User user, IPATaskLogger logger)
    {
      bool retval = false;

      // All defaults are applied to a clone, so the user built from the file row is not changed.
      var importerCopy = user.Clone();

      if (importerCopy.Device == null)
      {
        // Take the connection against the default plugin.
        importerCopy.Device = BrareTra.RALNOTEC.Utility.PropertyUtil.GetDefaultDevice();

      }

      // A device that is present but has no item name takes the name of the default device.
      if (String.IsNullOrEmpty(importerCopy.Device.Item.Name))
        importerCopy.Device.Item.Name = BrareTra.RALNOTEC.Utility.PropertyUtil.GetDefaultDevice().Item.Name;

      // The clone, now with a device and a device name, is what gets upserted.
      retval = UpsertUserFindDouble(importerCopy, false, false, logger);

    }

    private void UpsertEntityCustomProperies(User foundUser, User importerCopy, IPATaskLogger logger)
    {
      var propNew = new ConcurrentDictionary<string, string>();

      if (importerCopy.Device.ItemMetadata != null)
      {
        // Only the first metadata item of type Shared_Device_Notes is carried over as a custom
        // property.
        var item = importerCopy.Device.ItemMetadata.Where(x => x.Type == PAMetadataType.Shared_Device_Notes).FirstOrDefault();

        if (item != null)
          propNew.TryAdd(item.Key, item.Value);
      }

      if (foundUser != null)
      {
        // With a found user, the properties update that user's entity record under the "User"
        // type.
        UpdateEntityCustomProperies(foundUser.UserId, "User", propNew, logger);
      }
      else
      {
        if (importerCopy != null)
        {
          // With no found user, the properties are inserted against the UserId of the row returned
          // by FetchLastRow.
          var lastUser = _userService.FetchLastRow();
          InsertEntityCustomData(lastUser.UserId, "User", propNew);
        }
      }
    }
  }
}
