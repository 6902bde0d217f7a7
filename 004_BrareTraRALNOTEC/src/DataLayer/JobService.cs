/*
 * Saves print jobs and pending jobs, together with the events and activities that describe them,
 * through repositories obtained from a unit-of-work factory. CreateJob checks drop-down custom
 * values, optionally works out and applies user, department, group or cost-centre allowances,
 * inserts the job, moves pending events onto it, then logs an event and writes activity rows.
 * Pending jobs are committed in batches: CommitAllPendingJobs groups IDs by page totals,
 * BulkCreateJobFromPending merges custom field values for each job, and CreateJobFromPending maps
 * the job and sends it through CreateJob. Failed jobs get comment activities, and committed
 * pending rows are deleted afterwards. Most methods open a unit of work of their own, so helper
 * calls made from CreateJob, such as CreateEvent, CreateActivity and UpdatePrinterLastJob, run in
 * separate units of work from the job insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using System.Collections;
using BrareTra.RALNOTEC.Models;
using System.Text;
using BrareTra.Common;
using BrareTra.RALNOTEC.Models.Mapping;
using BrareTra.Common.Models;
using BrareTra.RALNOTEC.Api;
using System.Data.SqlClient;
namespace BrareTra.RALNOTEC.DataLayer
{
	public partial class JobService : IJobService
	{
		/// <summary>
		/// Creates a unit of work for each operation; every repository below is obtained against
		/// one of these units.
		/// </summary>
		private IUnitOfWorkFactory _unitOfWorkFactory;
		/// <summary>
		/// Returns typed repositories bound to a given unit of work, and supplies the Configuration
		/// that GetJobCountForPrinter uses to build its own context.
		/// </summary>
		private IRepositoryFactory _repositoryFactory;
		private IEmbeddedService _embeddedService;
        /// <summary>
        /// Initializes a new instance of the <see cref="JobService"/> class.
        /// </summary>
		public JobService()
		{
			// Each dependency is fetched from the context registry by name. Because of the `as`
			// cast, an object registered under that name but of another type leaves the field
			// null.
			_unitOfWorkFactory = ContextRegistry.GetContext().GetObject("UnitOfWorkFactory") as IUnitOfWorkFactory;
			_repositoryFactory = ContextRegistry.GetContext().GetObject("RepositoryFactory") as IRepositoryFactory;
			_embeddedService = ContextRegistry.GetContext().GetObject("EmbeddedService") as IEmbeddedService;
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="JobService"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        /// <param name="embeddedService">The embedded service.</param>
		public JobService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, IEmbeddedService embeddedService)
		{
			// Stores the supplied dependencies without checking them for null.
			_unitOfWorkFactory = unitOfWorkFactory;
			_repositoryFactory = repositoryFactory;
			_embeddedService = embeddedService;
		}

        /// <summary>
        /// Adds the specified job to the database.
        /// </summary>
        /// <param name="toCreate">To create.</param>
        /// <param name="balanceOption">The balance option.</param>
        /// <param name="previousPendingId">The previous pending identifier.</param>
        /// <returns></returns>
        public ValidateResult CreateJob(Job toCreate, PAJobBalanceOption balanceOption = PAJobBalanceOption.CheckAndUpdate, int previousPendingId = 0)
		{
			// Errors gather in this result. Whether the job is saved depends on IsValid or
			// keepWithNoBalance at the save step.
			ValidateResult result = new ValidateResult();

			// A null job is rejected before any database work starts.
			Guard.NotNull(() => toCreate);

			// Refers to the caller's own object, so the calculated costs, allowance style and ID
			// written below can be seen by the caller. CreateJobFromPending depends on this when
			// it reads job.ID.
			var useToCreate = toCreate;

			// Only drop-down custom values are checked here. Any error they produce skips the
			// balance logic and the insert, and the method returns that result.
			result.Errors.AddRange(ValidateCustomValues(useToCreate).Errors);

			if (result.IsValid)
			{
				using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
				{
					// This repository is used again after the insert, to read the CallModify
					// setting.
					var settingsRepository = _repositoryFactory.GetRepository<ISettingsRepository>(unitOfWork);
					
					// Becomes true only when funds are insufficient but alternative balances were
					// collected. It lets the job be saved even though the result holds an error.
					var keepWithNoBalance = false;
					//validate job credits
					if (balanceOption == PAJobBalanceOption.CheckAndUpdate)
					{
                        // Balance work runs only when the caller asks for CheckAndUpdate and the
                        // client settings have MaintainBalances switched on. Any other option
                        // saves the job with no allowance checks.
                        var settings = settingsRepository.GetClientSettingsList();

						if (settings.MaintainBalances)
						{
							// Holds up to six department or group CurrentAllowance values. It
							// feeds the second validation, ValidateAlternativeAllowance after
							// skipping two entries, and RecalculateCosts. Its Count also decides
							// whether insufficient funds end the call.
							var alternativeSettings = new List<decimal>();
							// A data-model copy used for validation and for
							// VerifyAndApplyAllowance. Its calculated costs are overwritten
							// further down before that call.
							var jobForCheck = MapToDataModel(useToCreate);
                            var userRepo = _repositoryFactory.GetRepository<IUserRepository>(unitOfWork);
							// This repository is reused later for VerifyAndApplyAllowance.
							var userAllowances = userRepo.GetUserAllowances(jobForCheck.UserID);

							// Individual allowances are used when the user has any and the client
							// enables them. Errors found on this path stay in the result, and no
							// penalties, recalculation or alternative balances are applied.
							if (userAllowances.Any() && settings.IndividualAllowance)
							{
								var validateInfo = Validation.GetJobForValidationFromModel(jobForCheck);
								// Allowance rows are turned into a dictionary keyed by
								// AllowanceValueID; see GetUserAllowances.
								validateInfo.UserAlowances = GetUserAllowances(userAllowances);
								var validations = Validation.ValidateJobAllowance(validateInfo);

								result.Errors.AddRange(ValidationError.DetailFromString(validations));
							}
							else
							{
                                // The userId output is not read on this path.
                                int userId;
								var jobInfo = GetDetailedSubmittedJob(jobForCheck, PAJobValidationType.Both, unitOfWork, out userId);
								var validations = Validation.ValidateDetailedJob(jobInfo);

								// Only the first allowance-and-budget validation is examined.
								// Results of other validation types do not affect saving here.
								var allowanceValidation = validations.ToList().Find(v => v.Type == PAJobValidationType.AllowanceAndBudget);
                                if (allowanceValidation != null)
								{
									result.Errors.AddRange(ValidationError.DetailFromString(allowanceValidation.Result));

									// The printer is read only to reach its device's
									// AllowanceImpact. If no printer matches, device stays null
									// and the alternative handling below is skipped.
									var printer = _repositoryFactory.GetRepository<IPrinterRepository>(unitOfWork)
										.GetByExpression(p => p.ID == useToCreate.PrinterID);
									var device = printer != null ? _repositoryFactory.GetRepository<IDeviceRepository>(unitOfWork)
										.Get(printer.DeviceID) : null;
									// Impact handling runs only for a NoAllowance code and only
									// when errors were actually added. Other codes keep their
									// errors until the clear further down.
									if (result.Errors.Count > 0 && allowanceValidation.Code == PAValidationResult.NoAllowance.ToString())
									{
										if (device != null && device.AllowanceImpact == PAImpactType.Disregard)
										{
                                            result.Errors.Clear(); // no allowance + device allowance impact = disregard -> no error 
										}
										else
										{
                                            // Alternative impact needs a positive department ID on
                                            // the job info. Otherwise the alternative list stays
                                            // empty.
                                            if (device != null && device.AllowanceImpact == PAImpactType.Alternative && jobInfo.DeptID.HasValue
												&& jobInfo.DeptID.Value > 0)
											{
												// Department balances are checked first and group
												// balances are the fallback, and only one of the two
												// sources is ever used.
												var deptBalances = _repositoryFactory.GetRepository<IDepartmentRepository>(unitOfWork)
													.GetDepartmentBalances(jobInfo.DeptID.Value);

												// Takes at most six balances in repository order.
												// For example, eight department balances add entries
												// 0 to 5.
												if (deptBalances.Any() && settings.DepartmentAllowance)
												{
													for (int i = 0; i < Math.Min(deptBalances.Count(), 6); i++)
														alternativeSettings.Add(deptBalances[i].CurrentAllowance);
												}
												else if (settings.GroupAllowance && jobInfo.DeptID.Value > 0 && jobInfo.GroupID.HasValue
													&& jobInfo.GroupID.Value > 0)
												{
													// Group balances are read only when the department
													// gave no usable balances and group allowances are
													// enabled, with a positive group ID.
													var groupBalances = _repositoryFactory.GetRepository<IGroupRepository>(unitOfWork)
														.GetGroupBalances(jobInfo.GroupID.Value);
                                                    if (groupBalances.Any())
                                                    {
                                                        for (int i = 0; i < Math.Min(groupBalances.Length, 6); i++)
                                                            alternativeSettings.Add(groupBalances[i].CurrentAllowance);
                                                    }
												}

												// Revalidates with the alternative balances. The new
												// errors are added to the ones already present
												// rather than replacing them.
												var newValidations = Validation.ValidateDetailedJob(jobInfo, false, alternativeSettings);
												var newAllowanceValidation = newValidations.ToList().Find(v => v.Type == PAJobValidationType.AllowanceAndBudget);
												
												if(newAllowanceValidation != null)
                                                    result.Errors.AddRange(ValidationError.DetailFromString(newAllowanceValidation.Result));

												// While any error remains, the code tries an
												// alternative allowance, which may lower the two
												// costs through the ref arguments.
												if (result.Errors.Count > 0)
												{
                                                    // colCost holds the original BW cost, which is used
                                                    // below to split the BW charge.
                                                    var colCost = jobInfo.BWCost;

                                                    var bwCost = jobInfo.BWCost;
                                                    var clrCost = jobInfo.ClrCost;
                                                    // The first two collected balances are skipped. With
                                                    // six balances, only the last four are passed.
                                                    bool isValid = Validation.ValidateAlternativeAllowance(device, settings, alternativeSettings.Skip(2).ToArray()
                                                        , ref bwCost, ref clrCost);

                                                    // On success the costs are split into charged and
                                                    // extra parts. For example, BWCost 2.00 reduced to
                                                    // 1.50 gives CalcedBWCost 1.50 and CalcedBWCostExtra
                                                    // 0.50. All errors, original ones included, are then
                                                    // cleared.
                                                    if (isValid)
													{
														useToCreate.CalcedBWCost = bwCost;
														useToCreate.CalcedBWCostExtra = colCost - bwCost;
														useToCreate.CalcedClrCost = clrCost;
														useToCreate.CalcedClrCostExtra = jobInfo.ClrCost - clrCost;
														result.Errors.Clear();
													}
												}
											}
											else
												alternativeSettings.Clear();
										}
									}
								}

                                // On this path allowance errors never stop the save, because they
                                // are either acted on or cleared. Whether the job can be charged
                                // is decided later by VerifyAndApplyAllowance.
                                if (result.Errors.Count == 0)
								{
                                    // Penalties and recalculation change useToCreate, and the
                                    // alternative balances, if there are any, shape the
                                    // recalculated costs.
                                    Validation.ApplyPenalties(useToCreate, jobInfo, false);
                                    Validation.RecalculateCosts(useToCreate, jobInfo, alternativeSettings.ToArray());
								}
								else
								{
									result.Errors.Clear(); 
								}
							}
                            
							// Keeps the costs from before the update for the warning event below.
							// It is taken before jobForCheck gets the new figures.
							var previouslyCalculated = new JobCalculations(jobForCheck);
							// Copies the costs worked out above into the copy used for checking,
							// so the allowance call sees them. On the individual-allowance path
							// these are the caller's costs unchanged.
							jobForCheck.CalcedClrCost = useToCreate.CalcedClrCost;
							jobForCheck.CalcedBWCost = useToCreate.CalcedBWCost;
							jobForCheck.CalcedBWCostExtra = useToCreate.CalcedBWCostExtra;
							jobForCheck.CalcedClrCostExtra = useToCreate.CalcedClrCostExtra;

							// A positive cost-centre balance is taken off the costs, with the
							// result held at zero or more. With cost 5: balance 3 gives 2, balance
							// 7 gives 0, and balance -1 is treated as 0, so the cost stays 5. Only
							// jobForCheck changes; useToCreate gets these values only in the
							// branches below.
							if (useToCreate.CostCentreID.HasValue && useToCreate.CostCentreID.Value > 0)
							{
								var costCentreRepo = _repositoryFactory.GetRepository<ICostCentreRepository>(unitOfWork);
								var balances = costCentreRepo.GetCostCentreBalances(toCreate.CostCentreID.Value);
                                // calc costcentre balances 
								jobForCheck.CalcedBWCost = Math.Max(0, jobForCheck.CalcedBWCost.Value - Math.Max(0, balances.BWBalance));
								jobForCheck.CalcedClrCost = Math.Max(0, jobForCheck.CalcedClrCost.Value - Math.Max(0, balances.ClrBalance));
							}
							try
							{
								PAJobReturnCode jobReturnCode;
								// A false return comes with a code saying why the allowance could
								// not be applied. A true return leaves useToCreate's costs as they
								// were computed above.
								if (!userRepo.VerifyAndApplyAllowance(jobForCheck, out jobReturnCode))
								{
									// A job that works out to no charge keeps the reduced costs
									// and is still saved. A warning event notes the cost-centre
									// reason and carries the earlier costs.
									if (jobReturnCode == PAJobReturnCode.CalculatesToNoCharge)
									{
										useToCreate.CalcedBWCost = jobForCheck.CalcedBWCost;
										useToCreate.CalcedClrCost = jobForCheck.CalcedClrCost;
										useToCreate.CalcedBWCostExtra = jobForCheck.CalcedBWCostExtra;
										useToCreate.CalcedClrCostExtra = jobForCheck.CalcedClrCostExtra;
                                        // User ID 0 is passed, so the user name comes from
                                        // whatever the user lookup returns for 0, or an empty
                                        // string if it returns nothing.
                                        CreateEvent(PAJobEventType.Warning, 0, useToCreate, 0, previouslyCalculated,
											cancelReason: PAJobCancellationReason.CostCentreAllowance);
									}
									else if (jobReturnCode == PAJobReturnCode.insufficientFunds)
									{
                                        // The result is now invalid. Unless the alternative branch
                                        // sets keepWithNoBalance, the save step is skipped.
                                        result.Errors.Add(new ValidationError { Field = "BWCost", ErrorMessage = "No allowance remaining", Type = ValidationErrorType.NoAllowanceRemaining });
                                        // With no alternative balances the method returns at once
                                        // and the job is not saved. With alternative balances the
                                        // reduced costs are kept and the job is still saved, with
                                        // the error in the result deciding the event type.
                                        if (alternativeSettings.Count == 0)
                                        {
                                            return result;
                                        }
                                        else
                                        {
                                            // These reduced costs are the ones stored. The error
                                            // stays in the result so the event type below can
                                            // become AddedNoBalance.
                                            keepWithNoBalance = true;
                                            useToCreate.CalcedBWCost = jobForCheck.CalcedBWCost;
                                            useToCreate.CalcedClrCost = jobForCheck.CalcedClrCost;
                                            useToCreate.CalcedBWCostExtra = jobForCheck.CalcedBWCostExtra;
                                            useToCreate.CalcedClrCostExtra = jobForCheck.CalcedClrCostExtra;
                                        }
                                    }
									else
                                    {
                                        // Any other return code is reported as user not found, and
                                        // the call ends without saving.
                                        result.Errors.Add(new ValidationError { Field = "UserID", ErrorMessage = "User Not Found", Type = ValidationErrorType.UserNotFound });
                                        return result;
                                    }
								}
								// Reached when the allowance was applied or the job was kept. The
								// style comes from jobForCheck after the call.
								useToCreate.UserAllowanceStyle = jobForCheck.UserAllowanceStyle;
							}
							catch (Exception ex)
							{
								// Any exception from the allowance step becomes a general system
								// error on the Allowance field. This blocks the save unless
								// keepWithNoBalance was already set.
								result.Errors.Add(new ValidationError { ErrorMessage = "System Error", Field = "Allowance" });
							}
						}
					}
					
					// The job is saved when there are no errors, or when insufficient funds were
					// accepted because alternative balances were found.
					if (result.IsValid || keepWithNoBalance)
                    {
                        // The job is mapped again so the stored row includes the calculated costs
                        // set above. Custom values are marked as absent on insert.
                        var jobData = MapToDataModel(useToCreate);
						jobData.HasCustomValues = false;
						var jobRepository = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
						jobRepository.Insert(jobData);
						// The ID read from jobData after Insert is copied to the caller's job.
						// Events, activities and the MaintenanceModify call below all use it.
						useToCreate.ID = jobData.ID;
						
						var jobEventRepository = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);
						// Events logged against the earlier pending job are moved onto the new
						// job.
						if (previousPendingId > 0)
						{
							var pendingEvents = jobEventRepository.GetWhere(e => e.PendingJobID == previousPendingId);
							foreach (var pendingEvent in pendingEvents)
							{
								pendingEvent.JobID = jobData.ID;
								jobEventRepository.Update(pendingEvent);
							}
						}
						
                        // The user must exist, because its department, group and cost centre are
                        // read without a null check. They become the defaults for the activity
                        // rows.
                        var user = _repositoryFactory.GetRepository<IUserRepository>(unitOfWork).Get(useToCreate.UserID);
						
                        var deptId = user.DeptID;
                        var groupId = user.GroupID;
                        var costCentreId = user.CostCentreID;
						
                        // A named user group can replace these defaults. The last group returned
                        // by the search wins, and it sets department and cost centre only when its
                        // own values are positive.
                        if(!string.IsNullOrEmpty(useToCreate.UserGroup))
                        {
                            var userGroups = _repositoryFactory.GetRepository<IGroupRepository>(unitOfWork)
                                .FindGroupsWhereSqlLike("", useToCreate.UserGroup, 0, 20, true);

                            if (userGroups != null && userGroups.Any())
                            {
                                var userGroup = userGroups.Last();
                                groupId = userGroup.ID;

                                if (userGroup.DeptID != null && userGroup.DeptID > 0)
                                    deptId = userGroup.DeptID.Value;
                                if (userGroup.CostCentreID != null && userGroup.CostCentreID > 0)
                                    costCentreId = userGroup.CostCentreID.Value;
                            }
                        }

						// The printer for the job must exist, since its Device is read directly.
						// The device decides the pay-per-page event type.
						var device = _repositoryFactory.GetRepository<IPrinterRepository>(unitOfWork).Get(useToCreate.PrinterID).Device;
						// Used when the result is valid. The block below picks an event type for a
						// job kept with errors.
						var eventType = PAJobEventType.SavedToDb;
						// This block runs for a job kept with no balance remaining. It logs a typed
						// "added" event, then resets the result to valid.
						if (!result.IsValid)
						{
							eventType = PAJobEventType.AddedSuccess;

                            // Only the first error decides the event type. Codes not listed below
                            // leave AddedSuccess.
                            var errorCode = result.Errors.First().Type;

                            if (errorCode == ValidationErrorType.NoAllowanceRemaining)
							{
								eventType = PAJobEventType.AddedNoBalance;
							}
							else if (device.IsPayPerPage && errorCode == ValidationErrorType.NoBalance)
							{
								eventType = PAJobEventType.AddedViolation;
							}
							else if (errorCode == ValidationErrorType.DocumentNameViolation)
							{
								eventType = PAJobEventType.AddedDocNameViolation;
							}
							else if (errorCode == ValidationErrorType.NoAllowance)
							{
								eventType = PAJobEventType.AddedNoAllowance;
							}

							// Unlike the valid branch, this event carries no cost calculations.
							CreateEvent(eventType, user.ID, user.UserName, useToCreate, jobData.ID);
							
							result = new ValidateResult(true);
						}
						else
						{
                            // The event records the costs as stored, taken from jobData.
                            CreateEvent(eventType, user.ID, user.UserName, useToCreate, jobData.ID, new JobCalculations(jobData));
						}

						// A job with a price override gets a second event carrying its raw costs
						// and extras.
						if (useToCreate.PriceOverrides.UseOverride)
						{
							CreateEvent(PAJobEventType.PriceOveride, user.ID, user.UserName, useToCreate, jobData.ID,
								new JobCalculations(useToCreate.BWCost, useToCreate.ClrCost, useToCreate.BWCostExtra, useToCreate.ClrCostExtra));

						}
						
						// Create Activities
						#region Create Activities

						JobActivity activityCreate;
						// Each activity is written through CreateActivity, which opens its own
						// unit of work. They all share the job, user, printer, driver and the
						// group, department and cost centre worked out above.
						if (!string.IsNullOrEmpty(jobData.Client))
						{
							activityCreate = new JobActivity
							{
								JobID = jobData.ID,
								Type = PAJobActivityType.Client.ToString(),
								UserID = jobData.UserID,
								GroupID = groupId,
								DeptID = deptId,
								CostCentreID = costCentreId,
								PrinterID = useToCreate.PrinterID,
								DriverID = useToCreate.DriverID,
								Description = jobData.Client,
								Created = DateTime.Now
							};
							CreateActivity(activityCreate);
						}
						
						// A driver activity is written only for a positive driver ID that is
						// different from the printer ID.
						if (jobData.DriverID > 0 && jobData.DriverID != useToCreate.PrinterID)
						{
							activityCreate = new JobActivity
							{
								JobID = jobData.ID,
								Type = PAJobActivityType.Driver.ToString(),
								UserID = jobData.UserID,
								GroupID = groupId,
								DeptID = deptId,
								CostCentreID = costCentreId,
								PrinterID = useToCreate.PrinterID,
								DriverID = useToCreate.DriverID,
								Description = useToCreate.DriverName,
								Created = DateTime.Now
							};
							CreateActivity(activityCreate);
						}

						// A location activity is always written. It uses Station, or Computer when
						// Station is empty.
						activityCreate = new JobActivity
						{
							JobID = jobData.ID,
							Type = PAJobActivityType.Location.ToString(),
							UserID = jobData.UserID,
							GroupID = groupId,
							DeptID = deptId,
							CostCentreID = costCentreId,
							PrinterID = useToCreate.PrinterID,
							DriverID = useToCreate.DriverID,
							Description = string.IsNullOrEmpty(jobData.Station) ? jobData.Computer : jobData.Station,
							Created = DateTime.Now
						};
						CreateActivity(activityCreate);
						
						// One activity is written for each colour, paper size and paper type
						// mapping on the job, using the mapping's description.
						foreach (var colour in toCreate.ColourMappings)
						{
							activityCreate = new JobActivity
							{
								JobID = jobData.ID,
								Type = PAJobActivityType.Colour.ToString(),
								UserID = jobData.UserID,
								GroupID = groupId,
								DeptID = deptId,
								CostCentreID = costCentreId,
								PrinterID = useToCreate.PrinterID,
								DriverID = useToCreate.DriverID,
								Description = colour.Description,
								Created = DateTime.Now
							};
							CreateActivity(activityCreate);
						}

						foreach (var papersize in toCreate.PaperSizeMappings)
						{
							activityCreate = new JobActivity
							{
								JobID = jobData.ID,
								Type = PAJobActivityType.PaperSize.ToString(),
								UserID = jobData.UserID,
								GroupID = groupId,
								DeptID = deptId,
								CostCentreID = costCentreId,
								PrinterID = useToCreate.PrinterID,
								DriverID = useToCreate.DriverID,
								Description = papersize.Description,
								Created = DateTime.Now
							};
							CreateActivity(activityCreate);
						}

						foreach (var paperType in toCreate.PaperTypeMappings)
						{
							activityCreate = new JobActivity
							{
								JobID = jobData.ID,
								Type = PAJobActivityType.PaperType.ToString(),
								UserID = jobData.UserID,
								GroupID = groupId,
								DeptID = deptId,
								CostCentreID = costCentreId,
								PrinterID = useToCreate.PrinterID,
								DriverID = useToCreate.DriverID,
								Description = paperType.Description,
								Created = DateTime.Now
							};
							CreateActivity(activityCreate);
						}
						#endregion


						// Update printer last job - required by BTUpdateLastPrint
						if (result.IsValid)
						{
							// Both event branches above leave result valid, so this runs for every
							// saved job. The printer's last-job data changes only when the driver
							// ID is different from the printer ID.
							if (useToCreate.DriverID != useToCreate.PrinterID)
								UpdatePrinterLastJob(toCreate);

							// Modify customfield (remove decimals from formula misses)
							if (settingsRepository.GetClientSetting(SettingKey.CallModify).Equals("1"))
							{
								// The stored procedure runs only when the CallModify setting is
								// exactly "1". A negative affected-row count is treated as failure
								// and throws.
								if (unitOfWork.Context.Database.ExecuteSqlCommand("Exec MaintenanceModify @jobid = @jobid", new SqlParameter("@jobid", useToCreate.ID)) < 0)
									throw new Exception("Modify successful operation failure!");
							}
						}
					}
				}
			}

			// When balances are not checked, this is the custom-value result. Otherwise it is
			// valid after a save, or holds the allowance system error when nothing was saved.
			return result;
		}

		/// <summary>
		/// Creates the pending job.
		/// </summary>
		/// <param name="toCreate">To create.</param>
		/// <returns></returns>
		public ValidateResult CreatePendingJob(PendingJob toCreate)
		{
			// The pending job is inserted first, so its ID is available for the activities.
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
				
                var pendingData = MapToDataModel(toCreate);
                repo.Insert(pendingData);
                // The generated ID is copied back to the caller's pending job.
                toCreate.ID = pendingData.ID;

                #region Create Activities
                // A single activity object is reused: Type and Description change before each
                // CreateActivity call, and each call maps it to a new data row. These activities
                // carry no group, department or cost centre.
                var activityCreate = new JobActivity
                {
                    PendingJobID = pendingData.ID,
                    Type = PAJobActivityType.Client.ToString(),
                    UserID = pendingData.UserID,
                    PrinterID = toCreate.PrinterID,
                    DriverID = toCreate.DriverID,
                    Description = pendingData.Client,
                    Created = DateTime.Now
                };

                if (!string.IsNullOrEmpty(pendingData.Client))
                    CreateActivity(activityCreate);

                // Unlike CreateJob, this compares the pending row's driver with its own printer
                // ID.
                if (pendingData.DriverID > 0 && pendingData.DriverID != pendingData.PrinterID)
                {
                    activityCreate.Type = PAJobActivityType.Driver.ToString();
                    activityCreate.Description = toCreate.DriverName;
                    CreateActivity(activityCreate);
                }

                // A location activity is always written, falling back from Station to Computer.
                activityCreate.Type = PAJobActivityType.Location.ToString();
                activityCreate.Description = string.IsNullOrEmpty(pendingData.Station) ? pendingData.Computer : pendingData.Station;
                CreateActivity(activityCreate);

                foreach (var colour in toCreate.ColourMappings)
                {
                    activityCreate.Type = PAJobActivityType.Colour.ToString();
                    activityCreate.Description = colour.Description;
                    CreateActivity(activityCreate);
                }

                foreach (var papersize in toCreate.PaperSizeMappings)
                {
                    activityCreate.Type = PAJobActivityType.PaperSize.ToString();
                    activityCreate.Description = papersize.Description;
                    CreateActivity(activityCreate);
                }

                foreach (var paperType in toCreate.PaperTypeMappings)
                {
                    activityCreate.Type = PAJobActivityType.PaperType.ToString();
                    activityCreate.Description = paperType.Description;
                    CreateActivity(activityCreate);
                }
                #endregion

            }

			// Always reports success; failures show up only as exceptions.
			return new ValidateResult(true);
		}

		/// <summary>
		/// Updates the last job information for a printer
		/// </summary>
		/// <param name="job">The job.</param>
		public void UpdatePrinterLastJob(Job job)
		{
			// Runs in its own unit of work. An unknown printer ID leaves everything unchanged.
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IPrinterRepository>(unitOfWork);
				var printer = repo.GetByExpression(p => p.ID == job.PrinterID);
				if (printer != null)
				{
					// Stores the submission time and the BW, colour and FA page counts of the job.
					printer.LastJobTime = job.Submitted;
					printer.LastJobTotalBW = job.BWPages;
					printer.LastJobTotalColor = job.ClrPages;
					printer.LastJobTotalNA = job.FAPages;
					repo.Update(printer);
				}
			}
		}
		
		
        /// <summary>
        /// Creates the event.
        /// </summary>
        /// <param name="toCreate">To create.</param>
        public void CreateEvent(JobEvent toCreate)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                // Opens a unit of work just for this one insert.
                CreateEvent(toCreate, unitOfWork);
            }
        }

        /// <summary>
        /// Creates the event.
        /// </summary>
        /// <param name="toCreate">To create.</param>
        /// <param name="unitOfWork">The unit of work.</param>
        protected void CreateEvent(JobEvent toCreate, IUnitOfWork unitOfWork)
        {
            // The repository is built with the unit's context cast to PaContext.
            var repo = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork, unitOfWork.Context as PaContext);
            var dataModel = MapToDataModel(toCreate);
            repo.Insert(dataModel);
        }
		
        /// <summary>
        /// Creates the event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="jobDetails">The job details.</param>
        /// <param name="referenceId">The reference id.</param>
        /// <param name="previouslyCalced">The previously calced.</param>
        /// <param name="cancelReason"> </param>
        /// <param name="customCancelMessage"> </param>
        public void CreateEvent(PAJobEventType eventType, int userId, JobSubmission jobDetails, int referenceId = 0, JobCalculations previouslyCalced = null, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelMessage = null)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IUserRepository>(unitOfWork);
                // The user is looked up only to get a name. A missing user gives an empty name
                // instead of failing.
                var user = repo.Get(userId);

                CreateEvent(eventType, userId, user == null ? "" : user.UserName, jobDetails, referenceId, previouslyCalced, cancelReason, customCancelMessage);
            }
        }

        /// <summary>
        /// Creates the event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="jobDetails">The job details.</param>
        /// <param name="referenceId">The reference id.</param>
        /// <param name="previouslyCalced">The previously calced.</param>
        /// <param name="cancelReason"></param>
        /// <param name="customCancelMessage"></param>
        public void CreateEvent(PAJobEventType eventType, int userId, string userName, JobSubmission jobDetails, int referenceId = 0, JobCalculations previouslyCalced = null, PAJobCancellationReason cancelReason = PAJobCancellationReason.None, string customCancelMessage = null)
        {
            // Event time is the local time of the call. Details holds the submitted job as passed
            // in.
            JobEvent newEvent = new JobEvent
            {
                EventType = eventType,
                EventTime = DateTime.Now,
                Details = jobDetails,
                RelatedReferenceID = referenceId,
                PreviouslyCalced = previouslyCalced,
                CancelReason = cancelReason,
                CancelMessage = customCancelMessage
            };

            // Goes through the overload that opens its own unit of work, so each event is saved on
            // its own.
            CreateEvent(newEvent);
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="forUserId">For user id.</param>
        /// <param name="newerThan">The newer than.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <returns></returns>
        public List<JobEvent> GetEvents(int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);

                // Filters by user, by a minimum time and by event type. Default arguments pass 0
                // or null through to the repository.
                var events = repo.GetMostRecentEvents(forUserId, newerThan, eventType);

                return MapToModelList(events);
            }
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="totalCount">The total count.</param>
        /// <param name="forUserId">For user id.</param>
        /// <param name="newerThan">The newer than.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <returns></returns>
        public List<JobEvent> GetEvents(int pageNumber, int pageSize, out int totalCount, int forUserId = 0, DateTime? newerThan = null, PAJobEventType? eventType = null)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);

                int[] total;
                // The repository returns the total row count as the first element of an array,
                // which is copied to totalCount here.
                var events = repo.GetMostRecentEvents(out total, pageNumber, pageSize, forUserId, newerThan, eventType);
                totalCount = total[0];

                return MapToModelList(events);
            }
        }
		
        /// <summary>
        /// Searches the job events.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="totalCount">The total count.</param>
        /// <returns></returns>
        public List<JobEvent> SearchJobEvents(JobEventSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalCount)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);

                int[] total;
                var pagedEvents = repo.GetJobEventsPaged(out total, searchCriteria.EventType, searchCriteria.SubmittedBy,
                                                        searchCriteria.StartDate, searchCriteria.EndDate, searchCriteria.SortBy, searchCriteria.PrinterIDs, searchCriteria.CostCentreIDs,
                                                        pageInfo.CurrentPage, pageInfo.ItemsPerPage);


                totalCount = total[0];
                // An empty search returns null rather than an empty list, so callers must check
                // for null.
                if (totalCount == 0)
                    return null;

                return MapToModelList(pagedEvents);
            }
        }
		
		
        /// <summary>
        /// Deletes the events.
        /// </summary>
        /// <param name="olderThan">The older than.</param>
        public void DeleteEvents(DateTime olderThan)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);

                // Deletes only events strictly older than the given time.
                repo.DeleteByExpression(s => s.EventTime < olderThan);
            }
        }

        /// <summary>
        /// Creates the activity.
        /// </summary>
        /// <param name="toCreate">To create.</param>
        /// <returns></returns>
        public ValidateResult CreateActivity(JobActivity toCreate)
		{
			// One unit of work per activity. CreateJob and CreatePendingJob call this once for
			// every activity row.
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var dataModel = MapToDataModel(toCreate);
				var repo = _repositoryFactory.GetRepository<IJobActivityRepository>(unitOfWork, unitOfWork.Context as PaContext);
				repo.Insert(dataModel);
			}
			// Always reports success.
			return new ValidateResult(true);
		}
		
		/// <summary>
		/// Gets the delete matching activity.
		/// </summary>
		/// <param name="toMatch">To match.</param>
		/// <returns></returns>
		public JobActivity GetDeleteMatchingActivity(JobActivity toMatch)
		{
			Guard.NotNull(() => toMatch);

			int? jobId = toMatch.JobID;
			int? pendingId = toMatch.PendingJobID;
			// At least one of the two IDs is needed, or the search would have no job to scope it.
			if (!jobId.HasValue && !pendingId.HasValue)
				throw new InvalidOperationException("Either PendingJobID or JobID needs to be set to index related activities.");

			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IJobActivityRepository>(unitOfWork);
				
				// Matches on the pending ID or the job ID, whichever is set, and requires the same
				// Type and Description. The first match is returned, or null if there is none.
				var matchedActivity = repo.GetFirstMatching(a => ((pendingId.HasValue && a.PendingJobID == pendingId) || (jobId.HasValue && a.JobID == jobId))
										&& a.Type == toMatch.Type && a.Description == toMatch.Description);

                if (matchedActivity == null)
                    return null;

				return MapToModel(matchedActivity);
			}
		}

		/// <summary>
		/// Deletes all activities.
		/// </summary>
		public void DeleteAllActivities()
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IJobActivityRepository>(unitOfWork);
				// Loads every activity and deletes them one by one by ID, inside the same unit of
				// work.
				var all = repo.Get();
				foreach (var item in all)
				{
					repo.Delete(item.ID);
				}
			}
		}
        
        /// <summary>
        /// Ignores the disconnected job.
        /// </summary>
        /// <param name="printedOn">The printed on.</param>
        /// <param name="logicalKey">The logical key.</param>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public bool IgnoreDisconnectedJob(DateTime printedOn, string logicalKey, ClientSettings settings = null)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				// Settings are loaded only when the caller did not pass them.
				if (settings == null)
				{
					var settingsRepository = _repositoryFactory.GetRepository<ISettingsRepository>(unitOfWork);
					settings = settingsRepository.GetClientSettingsList();
				}

				// A job is kept only when the ErrorX option and error pages are both on and no
				// error job already exists. Otherwise true is returned and the job is ignored.
				if (settings.DisconnectedPrintOption == PADisconnectedOption.ErrorX && settings.DisconnectedPrintErrorPage)
				{
					var jobRepo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
					// Looks for an error-status job with exactly the same submitted time and
					// logical key. If one exists, true is returned and this print is ignored.
					var job = jobRepo.GetByExpression(j => j.Submitted == printedOn 
                                    && j.LogicalKey == logicalKey && j.Status == (int)JobStatus.Error);

					return job != null;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Verifies the job balances.
		/// </summary>
		/// <param name="toVerify">To verify.</param>
		/// <returns></returns>
		public ValidateResult VerifyJobBalances(Job toVerify)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
                var repo = _repositoryFactory.GetRepository<ISettingsRepository>(unitOfWork);
				var settings = repo.GetClientSettingsList();
				// With balances switched off, verification fails at once with a setup error.
				if (!settings.MaintainBalances)
					return new ValidateResult(ValidationError.General("DisableBalances", ErrorMessages.UserAllowancesNotSetup));
                
                var jobForValidation = Validation.GetJobForValidationFromModel(toVerify);
				// Asks for costs to be worked out even for jobs with no charge.
				jobForValidation.CalculateCostsOnNoCharge = true;
                
                int userId;
                JobValidationInfo details = GetDetailedSubmittedJob(jobForValidation, PAJobValidationType.Both, unitOfWork, out userId);
				// The user must have allowances, both by flag and by count, before any validation
				// runs.
				if (!details.UserHasAllowance)
					return new ValidateResult(ValidationError.General("NoAllowance", ErrorMessages.NoAllowance));
                
                if (details.UserAlowances.Count == 0)
                    return new ValidateResult(ValidationError.General("NoAllowance", ErrorMessages.NoAllowance));
                
                // Cost and penalty changes go to this clone. Its values are then replaced by
                // toVerify's before the final check.
                var useJob = toVerify.Clone();
				var validationResults = Validation.ValidateDetailedJob(details);
                
                var combinedResults = new List<ValidationError>();
                // Each validation result is handled in turn, and its errors are added to one
                // combined list.
                foreach (var result in validationResults)
                {
                    // Marks where this result's errors begin, so a successful alternative
                    // allowance removes only those. With 2 earlier errors and 5 now,
                    // RemoveRange(2, 3) leaves the first 2.
                    var errorsBefore = combinedResults.Count;
                    combinedResults.AddRange(ValidationError.DetailFromString(result.Result));

                    var deviceRepo = _repositoryFactory.GetRepository<IDeviceRepository>(unitOfWork);
                    var printerRepo = _repositoryFactory.GetRepository<IPrinterRepository>(unitOfWork);
                    // The printer and its device are read again on every pass. A missing printer
                    // gives a null device, and the impact rules are then skipped.
                    var printer = printerRepo.GetByExpression(p => p.ID == useJob.PrinterID);
                    var device = printer != null ? deviceRepo.Get(printer.DeviceID) : null;
                    // Device impact rules apply only to the allowance-and-budget result with a
                    // NoAllowance code, and only when some error has been collected.
                    if (combinedResults.Count > 0
						&& result.Type == PAJobValidationType.AllowanceAndBudget 
						&& result.Code == PAValidationResult.NoAllowance.ToString())
                    {
                        var alternativeBalances = new List<decimal>();
                        if (device != null && device.AllowanceImpact == PAImpactType.Disregard)
                        {
                            // A Disregard device passes straight away, skipping the later results
                            // and the balance check.
                            return new ValidateResult(true);
                        }
                        else if (device != null && device.AllowanceImpact == PAImpactType.Alternative &&
						         details.DeptID.HasValue && details.DeptID > 0)
                        {
                            var deptRepo = _repositoryFactory.GetRepository<IDepartmentRepository>(unitOfWork);
                            var deptBalances = deptRepo.GetDepartmentBalances(details.DeptID.Value);

                            if (deptBalances.Any() && settings.DepartmentAllowance)
                            {
                                // At most six department balances are taken, as in CreateJob.
                                for (int i = 0; i < Math.Min(deptBalances.Count(), 6); i++)
                                    alternativeBalances.Add(deptBalances[i].CurrentAllowance);
                            }
                            else if (settings.GroupAllowance && details.GroupID != null && details.GroupID > 0)
                            {
                                var groupRepo = _repositoryFactory.GetRepository<IGroupRepository>(unitOfWork);
                                var groupBalances = groupRepo.GetGroupBalances(details.GroupID.Value);
                                
                                // At most six group balances are taken. An empty set simply adds
                                // none.
                                for (int i = 0; i < Math.Min(groupBalances.Count(), 6); i++)
                                    alternativeBalances.Add(groupBalances[i].CurrentAllowance);
                            }

                            var alternativeResult = Validation.ValidateDetailedJob(details, false, alternativeBalances);
                            
                            var allowanceValidation =
								alternativeResult.FirstOrDefault(r => r.Type == PAJobValidationType.AllowanceAndBudget);
                            
							if(allowanceValidation != null)
                                combinedResults.AddRange(ValidationError.DetailFromString(allowanceValidation.Result));

                            // As in CreateJob, the alternative cost adjustment runs when errors
                            // remain, and clears this result's errors when it succeeds.
                            if (combinedResults.Count > 0)
							{
								var bwCost = details.BWCost;
								var clrCost = details.ClrCost;
                                // The first two balances are skipped, so at most four are passed,
                                // as in CreateJob.
                                bool isValid = Validation.ValidateAlternativeAllowance(device, settings, alternativeBalances.Skip(2).ToArray(), ref bwCost, ref clrCost);

                                if (isValid)
                                {
                                    useJob.CalcedBWCost = bwCost;
                                    useJob.CalcedClrCost = clrCost;
                                    combinedResults.RemoveRange(errorsBefore, combinedResults.Count - errorsBefore);
                                }
                            }
							else
								alternativeBalances.Clear();
                        }
                        else
                            alternativeBalances.Clear();

                        // With no errors, penalties are applied, and the first violation flag set,
                        // checked in order budget, colour, location, paper size, printer, decides
                        // the error returned.
                        if (combinedResults.Count == 0)
                        {
                            // record applicable violations
                            useJob = Validation.ApplyPenalties(useJob, details, false);

                            if (useJob.GetFlag(PAJobViolation.BudgetViolation))
                            {
                                return new ValidateResult(ValidationError.General("ViolationBudget", ErrorMessages.ViolationBudget));
                            }
                            if (useJob.GetFlag(PAJobViolation.ColourViolation))
                            {
                                return new ValidateResult(ValidationError.General("ViolationColour", ErrorMessages.ViolationColour));
                            }
                            if (useJob.GetFlag(PAJobViolation.LocationViolation))
                            {
                                return new ValidateResult(ValidationError.General("ViolationLocation", ErrorMessages.ViolationLocation));
                            }
                            if (useJob.GetFlag(PAJobViolation.PaperSizeViolation))
                            {
                                return new ValidateResult(ValidationError.General("ViolationPaperSize", ErrorMessages.ViolationPaperSize));
                            }
                            if (useJob.GetFlag(PAJobViolation.PrinterViolation))
                            {
                                return new ValidateResult(ValidationError.General("ViolationPrinter", ErrorMessages.ViolationPrinter));
                            }

                            // Where alternative balances were used, calculated costs that differ
                            // are put back to the caller's figures.
                            if (device != null && device.AllowanceImpact == PAImpactType.Alternative 
								&& details.DeptID.HasValue && details.DeptID.Value > 0 && alternativeBalances.Count > 0)
                            {
                                // if different to original - we need to track the original costs as calc'ed 
                                if (useJob.CalcedBWCost != toVerify.CalcedBWCost)
                                {
                                    useJob.CalcedBWCost = toVerify.CalcedBWCost;
                                    useJob.CalcedClrCost = toVerify.CalcedClrCost;
                                }
                            }
                        }
                    }
                    else
                    {
                        // record applicable violations
                        useJob = Validation.ApplyPenalties(useJob, details, false);
                        Validation.RecalculateCosts(useJob, details);
                    }
                }

                // Any collected error ends the method before the balance check.
                if (combinedResults.Count > 0)
                {
                    return new ValidateResult(combinedResults);
                }
                
                // The clone's calculated costs are replaced by the absolute values of the
                // caller's, with null treated as 0. For example, -1.25 becomes 1.25, so the costs
                // worked out in the loop above are not used here.
                useJob.CalcedBWCost = Math.Abs(toVerify.CalcedBWCost ?? 0);
                useJob.CalcedBWCostExtra = Math.Abs(toVerify.CalcedBWCostExtra ?? 0);
                useJob.CalcedClrCost = Math.Abs(toVerify.CalcedClrCost ?? 0);
                useJob.CalcedClrCostExtra = Math.Abs(toVerify.CalcedClrCostExtra ?? 0);
                //verify balance for job
				var jobForVerify = MapToDataModel(useJob);
                PAJobReturnCode jobReturnCode;
                // True means the allowance covered the job. Otherwise the return code is turned
                // into a named error below.
                if (_repositoryFactory.GetRepository<IUserRepository>(unitOfWork).VerifyAndApplyAllowance(jobForVerify, out jobReturnCode))
                {
                    return new ValidateResult(true);
                }

				// No charge, insufficient funds and user not found each have their own message.
				// Any other code gives a general balance error.
				switch (jobReturnCode)
				{
					case PAJobReturnCode.CalculatesToNoCharge:
                        return new ValidateResult(ValidationError.General("NoCharge", ErrorMessages.NoCharge));
					case PAJobReturnCode.insufficientFunds:
                        return new ValidateResult(ValidationError.General("InsufficientFunds", ErrorMessages.InsufficientFunds));
					case PAJobReturnCode.userNotFound:
                        return new ValidateResult(ValidationError.General("NoAllowance", ErrorMessages.NoAllowance));
					default:
                        return new ValidateResult(ValidationError.General("VerifyBalance", ErrorMessages.VerifyBalance));
				}
			}
		}
		
		
        /// <summary>
        /// Deletes the job.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        public void DeleteJob(int jobId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var jobRepository = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
                // The job is loaded first and then deleted as an entity.
                var job = jobRepository.Get(jobId);
                jobRepository.Delete(job);
            }
        }

        /// <summary>
        /// Deletes the pending job.
        /// </summary>
        /// <param name="pendingJobId">The pending job id.</param>
        public void DeletePendingJob(int pendingJobId)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
				// Child page-cost and custom-field collections are cleared before the pending row
				// is deleted.
				var job = repo.GetJobForDelete(pendingJobId);
				job.PendingPageCosts.Clear();
                job.PendingJobCustomFields.Clear();
                repo.Delete(job);
			}
		}
		
		/// <summary>
		/// Deletes the pending jobs.
		/// </summary>
		/// <param name="pendingJobIds">The pending job ids.</param>
		public void DeletePendingJobs(int[] pendingJobIds)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
				// Every ID is deleted within one unit of work, using the same clearing steps as
				// DeletePendingJob.
				foreach (var pendingJob in pendingJobIds)
				{
					var job = repo.GetJobForDelete(pendingJob);
					job.PendingPageCosts.Clear();
                    job.PendingJobCustomFields.Clear();
                    repo.Delete(job);
				}
			}
		}
		
		/// <summary>
		/// Deletes all pending jobs.
		/// </summary>
		public void DeleteAllPendingJobs()
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
				
                // Each loaded row is deleted directly, without clearing its child collections
                // first.
                var all = repo.Get();
                foreach (var pendingJob in all)
                    repo.Delete(pendingJob);
            }
		}

        /// <summary>
        /// Committals of pending print jobs
        /// </summary>
        /// <param name="pendingJobIds">The pending job ids.</param>
        /// <param name="customFieldValues">The custom field values.</param>
        /// <returns></returns>
        public ValidateResult BulkCreateJobFromPending(List<int> pendingJobIds, List<CustomFieldValue> customFieldValues)
        {
            // Collects error messages for each pending job ID. They are written as comment
            // activities once all jobs in the batch have been tried.
            var jobComments = new Dictionary<int, List<string>>();
            var committedIds = new List<int>();
            var result = new ValidateResult();

            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var customFieldRepository = _repositoryFactory.GetRepository<ICustomFieldRepository>(unitOfWork);
                // Maps the PendingID of each submitted field to its value; see
                // CreateCustomFieldDictionary.
                var customFields = CreateCustomFieldDictionary(customFieldValues, customFieldRepository, unitOfWork);
                
                // Values for calculation or read-only fields, and values that are null, are never
                // applied as extra fields.
                var useCustomFields = customFieldValues.Where(f => f.Type != CustomFieldType.Calculation
                        && f.Type != CustomFieldType.Read && f.Value != null).ToList();

                foreach (int pendingJobId in pendingJobIds)
                {
                    int jobID;
                    // Each pending job is loaded in its own unit of work.
                    var job = GetPendingJob(pendingJobId);
                    // Fields already on the pending job take the user's value where one is given,
                    // and the stored value otherwise.
                    var pending = FindPendingCustomFieldValues(job, customFields);
                    // Adds the submitted values whose ID matches none of the job's
                    // PendingCustomFieldID values.
                    var pending2Values = useCustomFields.Where(f =>
                        job.PendingJobCustomFields.All(jf => jf.PendingCustomFieldID != f.ID))
                        .ToList();

                    var combinedFields = new List<CustomFieldValue>();
                    combinedFields.AddRange(pending);
                    combinedFields.AddRange(pending2Values);

                    // result is replaced for every job, so after the loop it reflects only the
                    // last pending job in the batch.
                    result = CreateJobFromPending(job, combinedFields, out jobID);
                    if (!result.IsValid)
                    {
                        // insert jobActivity comment after saving loop
                        var commentValues = new List<string>();

                        foreach (var error in result.Errors)
                        {
                            // Each error becomes a readable message. NoBalance and
                            // NoAllowanceRemaining both give the insufficient-funds text, and
                            // unlisted types give a batch-failure message.
                            switch (error.Type)
                            {
                                case ValidationErrorType.NoCharge:
                                    commentValues.Add(ErrorMessages.NoCharge);
                                    break;
                                case ValidationErrorType.NoBalance:
                                    commentValues.Add(ErrorMessages.InsufficientFunds);
                                    break;
                                case ValidationErrorType.NoAllowanceRemaining:
                                    commentValues.Add(ErrorMessages.InsufficientFunds);
                                    break;
                                case ValidationErrorType.NoAllowance:
                                    commentValues.Add(ErrorMessages.NoAllowance);
                                    break;
                                case ValidationErrorType.TransferError:
                                    commentValues.Add(ErrorMessages.TransferError);
                                    break;
                                default:
                                    commentValues.Add(ErrorMessages.BatchCommitFailure);
                                    break;
                            }
                        }

                        if (commentValues.Count > 0)
                            jobComments.Add(pendingJobId, commentValues);
                    }
                    else
                    {
                        // Successful jobs are recorded here and deleted only after the unit of
                        // work has closed.
                        committedIds.Add(pendingJobId);
                    }

                }

                foreach (var comment in jobComments)
                {
                    var details = jobComments[comment.Key];
                    var sb = new StringBuilder();
                    foreach (var detail in details)
                    {
                        // Each message is prefixed with " | " and the first three characters are
                        // then removed. For example, ["A", "B"] gives " | A | B" and then "A | B".
                        sb.Append(" | " + detail);
                    }
                    sb.Remove(0, 3);

                    var repo = _repositoryFactory.GetRepository<IJobActivityRepository>(unitOfWork);
                    var activity = new JobActivity
                    {
                        PendingJobID = comment.Key,
                        Type = PAJobActivityType.Comment.ToString(),
                        Description = sb.ToString(),
                        Created = DateTime.Now,
                        UserID = result.GetAdditionalDataValue<int?>("UserID")
                    };

                    var activityData = MapToDataModel(activity);
                    repo.Insert(activityData);
                }
            }

            if (committedIds.Count > 0)
            {
                // Committed pending rows are removed in one call. Failed ones stay with their
                // comment activities.
                DeletePendingJobs(committedIds.ToArray());
            }

            // Reports the outcome of the last job in the batch only.
            return result;
        }
		
        /// <summary>
        /// Committals of pending print jobs
        /// </summary>
        /// <param name="customFieldValues">The custom field values.</param>
        /// <returns></returns>
		public ValidateResult CommitAllPendingJobs(List<CustomFieldValue> customFieldValues)
		{
            // Jobs are batched in the order the repository returns them.
            var pendingJobs = GetPendingJobs();
            var ids = pendingJobs.Select(p => p.ID).ToList();
            var pendingJobIds = new List<int[]>();

            if (ids.Count == 0)
                return new ValidateResult();

            // Caps the page total of a batch. A setting that is not an integer leaves 100000, and
            // larger settings are cut to 100000.
            int maxBatchPrints = 100000; // really just stop excessively large batches
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var settingsRepo = _repositoryFactory.GetRepository<ISettingsRepository>(unitOfWork);
                int configuredBatchPrints;
                if (int.TryParse(settingsRepo.GetClientSettingForKey(SettingKey.BtchBatchSize), out configuredBatchPrints))
                    maxBatchPrints = Math.Min(configuredBatchPrints, 100000);
            }

            do
            {
                List<int> nextBatch = new List<int>();

                int totalBatch = 0;
                while (ids.Count > 0)
                {
                    var nextJob = pendingJobs.First(p => p.ID == ids[0]);
                    // A job counts as Pages times NoOfCopies when both are positive, and otherwise
                    // as Pages. With a cap of 1000 and jobs of 400x1, 300x2 and 50, the first two
                    // total exactly 1000 and fit, and the third starts a new batch.
                    int nextTotalBatch = totalBatch + (nextJob.Pages > 0 && nextJob.NoOfCopies > 0 ? nextJob.Pages * nextJob.NoOfCopies : nextJob.Pages);
                    // Reaching the cap exactly is allowed; only going over it closes the batch.
                    if (nextTotalBatch > maxBatchPrints)
                        break;

                    totalBatch = nextTotalBatch;
                    nextBatch.Add(ids[0]);
                    ids.RemoveAt(0);
                }

                // A job larger than the cap on its own, or any job when the cap is zero or
                // negative, gets a batch to itself so the loop always moves forward.
                if (nextBatch.Count == 0)
                {
                    // no items fit into max batch - just pull in the next item
                    nextBatch.Add(ids[0]);
                    ids.RemoveAt(0);
                }

                pendingJobIds.Add(nextBatch.ToArray());
            }
            while (ids.Count() > 0);


            // Batches are committed one after another. The first batch whose reported result is
            // invalid stops the run, and earlier batches stay committed.
            foreach (var idBatch in pendingJobIds)
            {
                var result = BulkCreateJobFromPending(new List<int>(idBatch), customFieldValues);
                if (!result.IsValid)
                {
                    return result;
                }
            }
            
            // Every batch reported success.
            return new ValidateResult();
        }

        /// <summary>
        /// Creates the custom field dictionary.
        /// </summary>
        /// <param name="customFieldValues">The custom field values.</param>
        /// <param name="customFieldRepository">The custom field repository.</param>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <returns></returns>
        private Dictionary<int, CustomFieldValue> CreateCustomFieldDictionary(
            List<CustomFieldValue> customFieldValues,
            ICustomFieldRepository customFieldRepository,
            BrareTra.Common.DataLayer.IUnitOfWork unitOfWork)
        {
            var customFields = new Dictionary<int, CustomFieldValue>();
            // A null or empty list gives an empty dictionary.
            if (customFieldValues != null && customFieldValues.Count > 0)
            {
                // pull all custom fields and create a dictionary consisting of the PendingCustomFieldID and the CustomFieldValue
                foreach (var customfield in customFieldValues)
                {
                    // Some custom field values may not have a custom field
                    // (for example imported jobs that don't have the same custom fields as the current client)
                    if (customfield.CustomFieldID > 0)
                    {
                        // The custom field definition is read to find its PendingID. Fields with
                        // no PendingID are left out.
                        var cf = customFieldRepository.Get(customfield.CustomFieldID);

                        // Two values whose fields share a PendingID make Dictionary.Add throw.
                        if (cf.PendingID != null)
                            customFields.Add((int)cf.PendingID, customfield);
                    }
                }
            }
            return customFields;
        }

        /// <summary>
        /// Finds the pending custom field values.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="customFields">The custom fields.</param>
        /// <returns></returns>
        private List<CustomFieldValue> FindPendingCustomFieldValues(PendingJob job, Dictionary<int, CustomFieldValue> customFields)
        {
            var pending = new List<CustomFieldValue>();

            // If the custom field ID is in the list for the current print job, add the user's value,
            // if it isn't, add the value stored in the pending field
            foreach (var pcf in job.PendingJobCustomFields)
            {
                // The dictionary is keyed by PendingID, so a user value replaces the stored
                // pending value for the same field.
                if (customFields.ContainsKey(pcf.PendingCustomFieldID))
                {
                    pending.Add(customFields[pcf.PendingCustomFieldID]);
                }
                else
                {
                    // A stored value is passed on using the definition ID from its
                    // PendingCustomField navigation.
                    pending.Add(new CustomFieldValue()
                    {
                        CustomFieldID = pcf.PendingCustomField.ID,
                        Value = pcf.CustomFieldValue
                    });
                }
            }

            return pending;
        }

        /// <summary>
        /// Committals of the pending print job
        /// </summary>
        /// <param name="pendingJob">The pending job.</param>
        /// <param name="customFieldValues">The custom field values.</param>
        /// <param name="createdJobId">The created job id.</param>
        /// <returns></returns>
        public ValidateResult CreateJobFromPending(PendingJob pendingJob, List<CustomFieldValue> customFieldValues, out int createdJobId)
		{
            // Stays 0 when CreateJob fails.
            createdJobId = 0;

            var job = MapPendingToJob(pendingJob, customFieldValues);

            // Check logical keys no longer required - only one server per DB for determining user logicalKeys
            // Seek balance where option maintain balances
			ValidateResult result = CreateJob(job);

            if (result.IsValid)
            {
                // job.ID was set by CreateJob on this same object.
                createdJobId = job.ID;

                using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
                {
                    var jobEventRepository = _repositoryFactory.GetRepository<IJobEventRepository>(unitOfWork);
                    // Events logged against the pending job are moved onto the new job in a
                    // separate unit of work.
                    var pendingEvents = jobEventRepository.GetWhere(e => e.PendingJobID == pendingJob.ID);
                    foreach (var pendingEvent in pendingEvents)
                    {
                        pendingEvent.JobID = createdJobId;
                        jobEventRepository.Update(pendingEvent);
                    }
                }
            }
            return result;
		}


        /// <summary>
        /// Checks the pending jobs belong to user.
        /// </summary>
        /// <param name="pendingJobIds">The pending job ids.</param>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        public bool CheckPendingJobsBelongToUser(List<int> pendingJobIds, int userId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
                foreach (int id in pendingJobIds)
                {
                    var pendingJob = repo.Get(id);
                    // Returns false at the first job owned by someone else. An empty list returns
                    // true.
                    if (pendingJob.UserID != userId)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the job.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        public Job GetJob(int jobId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
                var data = repo.Get(jobId);
                // Maps whatever the repository returns for this ID.
                return MapToModel(data);
            }
        }

        /// <summary>
        /// Gets the pending jobs for user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        public List<PendingJob> GetPendingJobsForUser(int userId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
                // Returns every pending job of the user, without paging.
                var jobs = repo.GetWhere(j => j.UserID == userId);
                return MapToModelList(jobs);
            }
        }

        /// <summary>
        /// Gets the pending job.
        /// </summary>
        /// <param name="pendingJobId">The pending job id.</param>
        /// <returns></returns>
        public PendingJob GetPendingJob(int pendingJobId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
                // Loads through GetJobForDelete, the same call the delete methods use before
                // clearing PendingPageCosts and PendingJobCustomFields.
                var job = repo.GetJobForDelete(pendingJobId);
                return MapToModel(job);
            }
        }

        /// <summary>
        /// Searches the pending jobs.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="pageInfo">The page info.</param>
        /// <param name="totalJobs">The total jobs.</param>
        /// <returns></returns>
        public List<PendingJobListItem> SearchPendingJobs(PendingJobSearchCriteria searchCriteria, PagingInfo pageInfo, out int totalJobs)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
                // Searching, paging and counting are all done by the repository.
                return repo.SearchPendingJobs(searchCriteria, pageInfo, out totalJobs);
            }
        }

        /// <summary>
        /// Gets the pending jobs.
        /// </summary>
        /// <returns></returns>
        public List<PendingJob> GetPendingJobs()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IPendingJobRepository>(unitOfWork);
                // Loads every pending job. CommitAllPendingJobs batches from this list.
                var jobs = repo.Get();
                return MapToModelList(jobs);
            }
        }
		
		
		/// <summary>
		/// Custom values update fields already on the job in place and append the others. Values
		/// with a non-positive CustomFieldID are skipped, and the job is then saved.
		/// </summary>
		public ValidateResult UpdateJobCustomFields(Job toUpdate, List<CustomFieldValue> customFieldValues)
		{
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var jobRepo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
                
				var job = MapToDataModel(toUpdate);
                // A snapshot of the existing field IDs. Two incoming values with the same new ID
                // are therefore both appended.
                var jobFields = job.JobCustomFields.Select(f => f.CustomFieldID).ToList();

                var jobCustomFields = new List<JobCustomField>();
                if (customFieldValues != null && customFieldValues.Count > 0)
                {
                    foreach (var customfield in customFieldValues)
                    {
                        if (customfield.CustomFieldID <= 0) 
                            continue;

                        if (!jobFields.Contains(customfield.CustomFieldID))
                        {
                            jobCustomFields.Add(new JobCustomField { CustomFieldID = customfield.CustomFieldID, Value = customfield.Value });
                        }
                        else
                        {
                            job.JobCustomFields
                                .First(f => f.CustomFieldID == customfield.CustomFieldID)
                                .Value = customfield.Value;
                        }
                    }
                }

				foreach (var jobCustomField in jobCustomFields)
					job.JobCustomFields.Add(jobCustomField);
				// The flag shows whether the job has any custom fields after the merge.
				job.HasCustomValues = job.JobCustomFields.Count > 0;
				jobRepo.Update(job);
            }
			
			return new ValidateResult();
		}

		public ValidateResult UpdateJob(Job toUpdate)
		{
			// With no values passed, this saves the mapped job with its custom-field flag
			// recalculated.
			this.UpdateJobCustomFields(toUpdate, null);
			return new ValidateResult();
		}
		
		public ValidateResult UpdatePriceOverrides(IEnumerable<int> jobIds, decimal? bwCost, decimal? colorCost, string updatedBy)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
				
                foreach (int jobId in jobIds)
				{
					// Jobs that are not found are skipped without an error.
					var job = repo.Get(jobId);
					if (job != null)
					{
						// Sets the calculated costs directly. Null values are stored as null.
						job.CalcedBWCost = bwCost;
						job.CalcedClrCost = colorCost;

						repo.Update(job);

						// Each changed job gets an event with user ID 0 and the given name.
						CreateEvent(PAJobEventType.PriceOveride, 0, updatedBy, MapToModel(job), jobId);
					}
				}
			}

			return new ValidateResult();
		}

        /// <summary>
        /// Updates the job process.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="computerName">Name of the computer.</param>
        /// <param name="datePrinted">The date printed.</param>
        /// <param name="documentName">Name of the document.</param>
        /// <param name="processName">Name of the process.</param>
        /// <returns></returns>
        public ValidateResult UpdateJobProcess(int deviceId, string computerName, DateTime datePrinted, string documentName, string processName)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
                // Finds the job by device, computer, print date and document name. Without a match
                // nothing changes.
                var existing = repo.GetDevicePrintJobByDate(deviceId, computerName, datePrinted, documentName);

                if (existing != null) // should always be the case unless extremely fast 90 char doc names with limited chars at end
                {
                    existing.ProcessName = processName;
                    // Records the process name and sets Updated to the local time.
                    existing.Updated = DateTime.Now;
                    repo.Update(existing);
                }
            }

            return new ValidateResult();
        }
		
        /// <summary>
        /// Removes the price overrides.
        /// </summary>
        /// <param name="jobIds">The job ids.</param>
        /// <param name="updatedBy">The updated by.</param>
        /// <returns></returns>
        public ValidateResult RemovePriceOverrides(IEnumerable<int> jobIds, string updatedBy)
        {
            var result = new ValidateResult();
            using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
            {
                var repo = _repositoryFactory.GetRepository<IJobRepository>(unitOfWork);
				
                foreach (int jobId in jobIds)
                {
                    var job = MapToModel(repo.Get(jobId));

                    // Only jobs with an active override are changed. The override values are kept
                    // but switched off.
                    if (job.PriceOverrides.UseOverride)
                    {
                        var priceOverride = job.PriceOverrides;
                        priceOverride.UseOverride = false;

                        repo.UpdatePriceOverrides(jobId, priceOverride);

                        // The event carries the override costs that were just switched off.
                        CreateEvent(PAJobEventType.PriceOveride, 0, updatedBy, job, jobId,
                            new JobCalculations(priceOverride.BWCost, priceOverride.ColorCost));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the job count for printer.
        /// </summary>
        /// <param name="printerId">The printer id.</param>
        /// <returns></returns>
        public int GetJobCountForPrinter(int printerId)
        {
            var config = _repositoryFactory.Configuration;
            // Builds its own PaContext from the configured connection string instead of using the
            // unit-of-work factory.
            using (var context = new PaContext(config.GetConnectionString()))
            {
                var repo = _repositoryFactory.GetRepository<IJobRepository>(new UnitOfWork(context));
                return repo.GetJobCountForPrinter(printerId);
            }
        }
		
		#region Support Methods

		/// <summary>
		/// Validates the custom values.
		/// </summary>
		/// <param name="toSave">To save.</param>
		/// <returns></returns>
		protected ValidateResult ValidateCustomValues(Job toSave)
		{
			var result = new ValidateResult();
			using (var unitOfWork = _unitOfWorkFactory.GetUnitOfWork())
			{
				var repo = _repositoryFactory.GetRepository<ICustomFieldRepository>(unitOfWork);
				// Jobs with no custom fields pass with no repository calls.
				if (toSave.CustomFields != null && toSave.CustomFields.Any())
				{
					foreach (var field in toSave.CustomFields)
					{
						if (field.TypeID == 7)  // Drop Down type
						{
							var cfield = repo.Get(field.CustomFieldID);
							// The value's text must match the text of one of the field's options.
							// Every mismatch adds its own error.
							if (!cfield.CustomFieldOptions.Any(o => o.Option == field.Value.ToString()))
							{
								result.Errors.Add(ValidationError.General("CustomFieldOption",
									string.Format("A list item does not exist for the option \"{0}\".", field.Value.ToString())));
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Maps the pending to job.
		/// </summary>
		/// <param name="p">The p.</param>
		/// <param name="customFieldValues">The custom field values.</param>
		/// <returns></returns>
		private Job MapPendingToJob(PendingJob p, List<CustomFieldValue> customFieldValues)
		{
			// The current session's principal is recorded as the submitter; its key must be a
			// UserPK.
			var actualUser = ((UserPK)Session.Current.Principal.PrincipalKey);

			var useLogicalId = p.LogicalKey;
			// Without a stored logical key, one is hashed from the client, group, department, user
			// and domain IDs and the user name joined with no separators. For example, 1, 12, 3,
			// 45, 6 and "ann" give "1123456ann".
			if (string.IsNullOrEmpty(useLogicalId))
			{
				var userKeyService = new UserKeyService();
                var idToHash = p.ClientID.ToString() + p.GroupID.ToString() + p.DeptID.ToString() + p.UserID.ToString() + p.DomainID.ToString() + p.Username;
                useLogicalId = userKeyService.HashToLogicalKey(idToHash);
			}

            // Calculation and read-only fields are left out, and values are turned into strings
            // with ToNullSafeString.
            var translations = customFieldValues
				.Where(f => f.Type != CustomFieldType.Calculation && f.Type != CustomFieldType.Read)
				.Select(f => new CustomFieldValueTranslation
				{
					CustomFieldID = f.CustomFieldID, 
					Value = f.Value.ToNullSafeString(),
					Type = f.Type
				}).ToList();

			// A missing group becomes group 1. PendingID ties the new job back to its pending row,
			// and the override fields become a PriceOverrides object.
			return new Job
			{
				Computer = p.Computer,
				ClientID = p.ClientID,
				DomainID = p.DomainID,
				GroupID = p.GroupID ?? 1,
				UserID = p.UserID,
				Username = p.Username,
				SubmissionGUID = p.SubmissionGUID,
				DocumentName = p.DocumentName,
				SubmittedBy = actualUser,
				Client = p.Client,
				Color = p.Color,
				CostCentreID = p.CostCentreID,
				DeptID = p.DeptID,
				Parameters = p.Parameters,
				PaperSize = p.PaperSize,
				PaperType = p.PaperType,
				PrinterID = p.PrinterID,
				ProcessedTime = p.ProcessedTime,
				Duplex = p.Duplex,
				Signature = p.Signature,
				DriverID = p.DriverID,
				Submitted = p.Submitted,
				Pages = p.Pages,
				NoOfCopies = p.NoOfCopies,
				ClrPages = p.ClrPages,
				BWPages = p.BWPages,
				Landscape = p.Landscape,
				BWCost = p.BWCost,
				ClrCost = p.ClrCost,
				BWCostExtra = p.BWCostExtra,
				ClrCostExtra = p.ClrCostExtra,
				Status = p.Status,
				PriceOverrides = new PriceOverrides
				{
					BWCost = p.BwOverride,
					ColorCost = p.ClrOverride,
					UseOverride = p.UsedOverride
				},
                Ping = p.Ping,
				Priority = p.Priority,
				Station = p.Station,
				ReportFilePath = p.ReportFilePath,
				UserGroup = p.UserGroup,
				UserAllowanceStyle = p.UserAllowanceStyle,
				Violation = p.Violation,
				AdditionalData = p.AdditionalData,
                PendingID = p.ID,
                CustomFieldPairs = translations,
                LogicalKey = useLogicalId
			};
		}


        /// <summary>
        /// Allowances the types as dictionary.
        /// </summary>
        /// <param name="userAllowances">The user allowances.</param>
        /// <returns></returns>
		private Dictionary<int, KeyValuePair<PAAllowanceType, decimal>> GetUserAllowances(IEnumerable<UserAllowance> userAllowances)
		{
			// Each allowance is keyed by AllowanceValueID, with its type and remaining budget. A
			// repeated ID makes ToDictionary throw.
			return userAllowances.Select(ua => new
			{
				AllowanceValueID = ua.AllowanceValueID,
				AllowanceType = (PAAllowanceType) ua.AllowanceType,
				BudgetRemaining = ua.BudgetRemaining
			}).ToDictionary(ua => ua.AllowanceValueID, ua => new KeyValuePair<PAAllowanceType, decimal>(ua.AllowanceType, ua.BudgetRemaining));
		}
        #endregion
	}
}
