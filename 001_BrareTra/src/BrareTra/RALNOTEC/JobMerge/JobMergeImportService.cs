/*
 * Merges the rows of a job-merge import into this database and manages the importer records that
 * drive it. CreateImport, UpdateImport and OverrideImportFieldMergeCode set up an importer: its
 * company, input path and custom-field merge-code overrides, which are kept as XML on the
 * importer. The Import methods then take one row at a time, and each decides whether to insert,
 * update, mark deleted or report a duplicate. The lookup maps tie import IDs to local IDs, so
 * ResetCache must run first, and users must be imported before field values and copiers before
 * printers and jobs.
 */
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Logging;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.RALNOTEC.Utilities;
using BrareTra.RALNOTEC.Utilities.ExtensionMethods;

namespace BrareTra.RALNOTEC.JobMerge
{
	public class JobMergeImportService : BaseJobMergeService, IJobMergeImportService
	{
		/// <summary>
		/// Maps from an ID in the import to the local ID that row ended up with, one map per
		/// entity. They stay null until ResetCache creates them, and later rows (field values,
		/// printers, jobs) resolve their references through them.
		/// </summary>
		private Dictionary<int, int> lookupNewIDForCopierID = null;
		private Dictionary<int, int> lookupNewIDForPrinterID = null;
		private Dictionary<int, int> lookupNewIDForUserID = null;
		private Dictionary<int, int> lookupNewIDForFieldValueID = null;

		/// <summary>
		/// Set only by the six-argument constructor; the parameterless one leaves all four null.
		/// </summary>
		private ICustomFieldService CustomFieldService = null;
		private IUserService UserService = null;
		private ICopierService CopierService = null;
		private IPrinterService PrinterService = null;

		public JobMergeImportService()
		{

		}
		public JobMergeImportService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory,
										ICustomFieldService fieldService, IUserService userService, ICopierService copierService, IPrinterService printerService) : base(unitOfWorkFactory, repositoryFactory)
		{
			CustomFieldService = fieldService;
			UserService = userService;
			CopierService = copierService;
			PrinterService = printerService;
		}

		/// <summary>
		/// Lists every company, sorted by merge code, for choosing the company an import belongs
		/// to.
		/// </summary>
		public List<Company> GetImportCompanies()
		{
			using (CompanyRespository repo = new CompanyRespository(UnitOfWork))
			{
				List<Company> companies = repo.List().OrderBy(o => o.GetPropertyValue<string, Company>(co => co.MergeCode)).ToList();
				return companies;
			}
		}

		/// <summary>
		/// Resolves which company the importer belongs to, then stores it. If the merge code is
		/// already in use, that company's ID replaces the given one. If it isn't and CompanyId is
		/// 0, a new company is staged; a nonzero CompanyId with an unused code is kept as given.
		/// </summary>
		public ValidateResult CreateImport(JobMergeImporter toCreate, string newCompanyName = "", string newCompanyMergeCode = "")
		{
			ValidateResult result = toCreate.Validate(ValidationStep.CreateImporter);

			Company stageCompany = null;
			if (result.Valid)
			{
				using (CompanyRespository companyRepo = new CompanyRespository(UnitOfWork))
				{
					// Does the merge code exist already?
					if (companyRepo.MergeCodeExists(toCreate.CompanyMergeCode))
					{
						// Swap out the company id
						int companyId = companyRepo.GetCompanyIdByMergeCode(toCreate.CompanyMergeCode);
						if (companyId != toCreate.CompanyId)
						{
							toCreate.CompanyId = companyId;
						}
					}
					else
					{
						// We need to create a company or map existing
						if (toCreate.CompanyId == 0)
						{
							// We need a new company
							if (string.IsNullOrEmpty(newCompanyName) || companyRepo.CompanyNameExists(newCompanyName))
							{
								// User error, this was tested before
								result.ValidationError(toCreate.CompanyMergeCode, "Company Name", ValidationErrorType.Missing);
							}
							else if (string.IsNullOrEmpty(newCompanyMergeCode) || companyRepo.MergeCodeExists(newCompanyMergeCode))
							{
								// An empty merge code, or one already in use, is reported as
								// missing rather than as a duplicate.
								result.ValidationError(toCreate.CompanyMergeCode, "Merge Code", ValidationErrorType.Missing);
							}
							else if (newCompanyMergeCode != toCreate.CompanyMergeCode)
							{
								// The new company's code must equal the importer's merge code. For
								// example, importer code "ABC" with new code "ABD" fails here even
								// though "ABD" is free.
								result.ValidationError(newCompanyMergeCode, toCreate.CompanyMergeCode, ValidationErrorType.Duplicate);
							}
							else
							{
								// Attempt to create the new company.
								stageCompany = new Company()
								{
									Name = newCompanyName,
									MergeCode = newCompanyMergeCode
								};
							}
						}
					}


				}

			}

			if (result.Valid)
			{
				// The staged company is inserted and committed by its own CompleteChanges call
				// before the importer is inserted, so toCreate.CompanyId can take the new
				// company's key.
				ValidateResult companyResult = PAHelper.TryExecute(() =>
				{
					if (stageCompany != null)
					{
						using (CompanyRespository companyRepo = new CompanyRespository(UnitOfWork))
						{
							companyRepo.Insert(stageCompany);
							UnitOfWork.CompleteChanges();
							toCreate.CompanyId = stageCompany.CompanyId;
						}
					}

					// Reached with 0 only when nothing was staged, which the error branches above
					// already made invalid.
					if (toCreate.CompanyId > 0)
					{
						// We're set now
						result = PAHelper.TryExecute(() =>
						{
							// The inner TryExecute's result replaces the outer one, so on success
							// it carries the freshly read importer as ResultingObject.
							using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
							{
								jobImporterRepo.Insert(toCreate);
								UnitOfWork.CompleteChanges();

								result.ResultingObject = jobImporterRepo.Get(toCreate.ImportId);
							}
						});
					}

				});

				// Only a failure of the company step is merged, which keeps the importer result
				// from the inner call.
				if (!companyResult.Valid)
				{
					result.Merge(companyResult);
				}
			}

			return result;
		}

		/// <summary>
		/// Copies just InputPath and CompanyMergeCode onto the stored importer. It writes only when
		/// one of them changed, and either way returns the stored importer as ResultingObject.
		/// </summary>
		public ValidateResult UpdateImport(JobMergeImporter toUpdate)
		{

			ValidateResult result = toUpdate.Validate(ValidationStep.UpdateImporter);

			if (result.Valid)
			{
				using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
				{
					JobMergeImporter currentImporter = jobImporterRepo.Get(toUpdate.ImportId);

					// Allow updating of the merge code and input path, nothing else
					bool doUpdate = false;
					// A new input path clears DateCompleted, so the importer counts as not yet run
					// against the new source.
					if (toUpdate.InputPath != currentImporter.InputPath)
					{
						currentImporter.InputPath = toUpdate.InputPath;
						doUpdate = true;

						// If the input path is updated, we need to mark it as incomplete
						currentImporter.DateCompleted = null;
					}

					if (toUpdate.CompanyMergeCode != currentImporter.CompanyMergeCode)
					{
						currentImporter.CompanyMergeCode = toUpdate.CompanyMergeCode;
						doUpdate = true;
					}

					if (doUpdate)
					{
						result = PAHelper.TryExecute(() =>
						{
							jobImporterRepo.Update(currentImporter);
							UnitOfWork.CompleteChanges();
							result.ResultingObject = currentImporter;
						});
					}
					else
					{
						result.ResultingObject = currentImporter;
					}
				}
			}

			return result;

		}

		/// <summary>
		/// Loads the importer's override list from its XML, applies the rules in
		/// UpdateFieldMergeCodeOverrides, and writes the list back only if they pass. For example,
		/// field 150 is refused because IDs below 200 are reserved, and field 250 with code
		/// "CostCenter" is refused because a default field already uses that code.
		/// </summary>
		public ValidateResult OverrideImportFieldMergeCode(int importId, int fieldId, string mergeCode)
		{
			ValidateResult result = new ValidateResult();

			using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
			{
				ValidateResult saveResult = PAHelper.TryExecute(() =>
				{
					JobMergeImporter imp = jobImporterRepo.Get(importId);
					// The override list lives as XML on the importer itself, so each change is a
					// read, modify and write of the whole list.
					List<CustomFieldMergeCode> overrides = imp.GetObjectFromXml<List<CustomFieldMergeCode>>();
					result = UpdateFieldMergeCodeOverrides(fieldId, mergeCode, overrides);

					if (result.Valid)
					{
						// Save the field merge code overrides
						imp.SetXmlFromObject<List<CustomFieldMergeCode>>(overrides);
						jobImporterRepo.Update(imp);
						UnitOfWork.CompleteChanges();
						result.ResultingObject = imp;
					}
				});

				// The override's own result stays; only a failure of the step itself is merged.
				if (!saveResult.Valid)
				{
					result.Merge(saveResult);
				}
			}

			return result;
		}

		public JobMergeImporter GetImport(int importId)
		{
			using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
			{
				return jobImporterRepo.Get(importId);
			}
		}

		public PATaskWithStatus GetImportWithStatus(int importId)
		{
			using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
			{
				return jobImporterRepo.GetImportWithStatus(importId);
			}
		}

		public List<PATaskWithStatus> GetImportersWithStatus()
		{
			using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
			{
				return jobImporterRepo.GetImportersWithStatus();
			}
		}

		/// <summary>
		/// Returns the importer and, through mergeCodes, its effective field merge codes.
		/// </summary>
		public JobMergeImporter GetImportWithFieldMergeCodes(int importId, out List<CustomFieldMergeCode> mergeCodes)
		{
			using (JobMergeImporterRepository jobImporterRepo = new JobMergeImporterRepository(UnitOfWork))
			{
				JobMergeImporter imp = jobImporterRepo.Get(importId);
				mergeCodes = GetImportFieldMergeCodes(imp);
				return imp;
			}
		}

		/// <summary>
		/// Starts from the default merge codes and swaps in the importer's override wherever the
		/// FieldId matches, flagging it Overridden. Overrides for fields missing from the defaults
		/// are dropped. For example, defaults {Username:"UserName", 210:"Dept"} with override
		/// {210:"Department"} give {Username:"UserName", 210:"Department"(overridden)}.
		/// </summary>
		public List<CustomFieldMergeCode> GetImportFieldMergeCodes(JobMergeImporter importer)
		{
			List<CustomFieldMergeCode> outList = new List<CustomFieldMergeCode>();

			List<CustomFieldMergeCode> importOverrides = importer.GetObjectFromXml<List<CustomFieldMergeCode>>();

			List<CustomFieldMergeCode> mergeCodes = GetDefaultFieldMergeCodes();
			foreach (CustomFieldMergeCode merge in mergeCodes)
			{
				CustomFieldMergeCode import = importOverrides.FirstOrDefault(o => o.FieldId == merge.FieldId);
				if (import != null)
				{
					merge.MergeCode = import.MergeCode;
					merge.Overridden = true;
				}

				outList.Add(merge);
			}

			return outList;
		}

		/// <summary>
		/// Imports one custom-field value for an imported user. It inserts when the user has no
		/// value for the field, updates when overwriteExisting is set, and otherwise reports a
		/// duplicate.
		/// </summary>
		public ValidateResult ImportFieldValue(CustomFieldValue importValue, CustomFieldMergeCode fieldMergeCode, bool overwriteExisting)
		{
			ValidateResult result = importValue.Validate(ValidationStep.Save);
			if (result.Valid)
			{
				// Strip off the \\ if it exists
				string userNameWithoutDomain = importValue.RelatedObject.UserName;
				if (userNameWithoutDomain.Contains(@"\"))
				{
					userNameWithoutDomain = userNameWithoutDomain.After(@"\");
				}

				// Resolve the user by the import user ID
				int newUserID = lookupNewIDForUserID[importValue.RelatedObject.UserID];

				CustomFieldValue regularValue = CustomFieldService.GetValueForUserByFieldId(newUserID, importValue.FieldID);

				bool doSave = false;
				// A value already written earlier in this batch under the same import ValueID
				// takes the place of the database lookup. Without overwriteExisting, that lookup
				// is skipped and only a database hit counts as a duplicate.
				if (regularValue == null || (regularValue != null && overwriteExisting))
				{
					// Check before we cancel to look within this import batch
					int existingFieldValueID = lookupNewIDForFieldValueID.ContainsKey(importValue.ValueID) == true ? lookupNewIDForFieldValueID[importValue.ValueID] : 0;
					if (existingFieldValueID > 0)
					{
						regularValue = CustomFieldService.GetValueByValueId(existingFieldValueID);
					}
				}

				using (CustomFieldValueRepository valueRepo = new CustomFieldValueRepository(UnitOfWork))
				{
					if (regularValue == null)
					{
						result = PAHelper.TryExecute(() =>
												{
													valueRepo.Insert(importValue);

													// The ID is an input so we can resolve after the fact
													lookupNewIDForFieldValueID.Add(importValue.ValueID, importValue.ValueID);
													doSave = true;
												});
					}
					else if (overwriteExisting)
					{
						result = PAHelper.TryExecute(() =>
											{
												regularValue.SetPropertyValue<CustomFieldValue>(o => o.Value, importValue.Value);
												valueRepo.Update(regularValue);
												// Dictionary.Add throws when the import ValueID is
												// already mapped, and that exception is raised
												// inside TryExecute.
												lookupNewIDForFieldValueID.Add(importValue.ValueID, regularValue.ValueID);
												doSave = true;
											});
					}
					else
					{
						result.ValidationError(importValue.RelatedObject.UserName, importValue.RelatedObject.UserGuid.ToString(), ValidationErrorType.Duplicate);
					}

					// Changes are committed only after an insert or update was queued, so the
					// duplicate branch never calls CompleteChanges.
					if (doSave)
					{
						ValidateResult completeResult = PAHelper.TryExecute(() =>
																{
																	UnitOfWork.CompleteChanges();
																});

						if (!completeResult.Valid)
						{
							result.Merge(completeResult);
						}
					}
				}
			}



			return result;
		}

		/// <summary>
		/// Matches the imported user against existing users by name without the domain part,
		/// cleaned account and GUID, then falls back to users already handled in this batch.
		/// </summary>
		public ValidateResult ImportUser(User importUser)
		{
			ValidateResult result = importUser.Validate(ValidationStep.Save);

			if (result.Valid)
			{
				// Strip off the \\ if it exists
				string userNameWithoutDomain = importUser.UserName;
				// For example, "CORP\jsmith" is matched as "jsmith".
				if (userNameWithoutDomain.Contains(@"\"))
				{
					userNameWithoutDomain = userNameWithoutDomain.After(@"\");
				}

				User existingUser = UserService.FindUser(userNameWithoutDomain, BrareTraConstants.GetCleanAccount(importUser.UserAccount), importUser.UserGuid.ToString());

				bool doSave = false;

				// If existing user was not found, if we found an entry in the import update lookup, that'll let us know we already updated it
				bool foundExistingInImportUpdate = false;

				// A match found only through the batch lookup means this import already wrote the
				// user, so an active row is allowed to update it instead of being a duplicate.
				if (existingUser == null)
				{
					// Check for the import user id in the lookup we generate
					int userID = lookupNewIDForUserID.ContainsKey(importUser.UserID) ? lookupNewIDForUserID[importUser.UserID] : 0;
					if (userID > 0)
					{
						foundExistingInImportUpdate = true;
						existingUser = UserService.GetUser(userID);
					}
				}

				using (UserRepository userRepo = new UserRepository(UnitOfWork))
				{
					if (existingUser == null)
					{
						result = PAHelper.TryExecute(() =>
						{
							userRepo.Insert(importUser);

							// the ID is an input so we can resolve after the fact
							lookupNewIDForUserID.Add(importUser.UserID, importUser.UserID);

							doSave = true;
						});


					}
					else if (importUser.StateID != ((int)PAStateType.Active))
					{
						// Delete the user
						result = PAHelper.TryExecute(() =>
						{
							// Delete the user
							existingUser.StateID = (int)PAStateType.Deleted;
							existingUser.DateDeleted = existingUser.DateDeleted ?? importUser.DateDeleted ?? BrareTraConstants.MIN_SQL_DATE;
							userRepo.Update(existingUser);
							// For completeness, we want to the existing user ID here.
							lookupNewIDForUserID.Add(importUser.UserID, existingUser.UserID);


							doSave = true;
						});
					}
					else
					{



						if (foundExistingInImportUpdate)
						{
							result = PAHelper.TryExecute(() =>
							{
								userRepo.Update(importUser);

								doSave = true;
							});
						}
						else
						{
							// An active user that already existed before this batch is reported as
							// a duplicate; the "(ADD)" suffix tags the user name in the error.
							result.ValidationError(importUser.UserName + "(ADD)", importUser.UserGuid.ToString(), ValidationErrorType.Duplicate);
						}
					}

					if (doSave)
					{
						ValidateResult completeResult = PAHelper.TryExecute(() =>
																{
																	UnitOfWork.CompleteChanges();
																});

						if (!completeResult.Valid)
						{
							result.Merge(completeResult);
						}
					}

				}
			}

			return result;
		}



		/// <summary>
		/// Handles copiers the same way ImportUser handles users, matching on alias and GUID and
		/// mapping import CopierID to local ID for the printers and jobs imported later.
		/// </summary>
		public ValidateResult ImportCopier(Copier importCopier)
		{
			ValidateResult result = importCopier.Validate(ValidationStep.Save);

			if (result.Valid)
			{
				Copier existingCopier = CopierService.FindCopier(importCopier.CopierAlias, importCopier.CopierGuid.ToString());
				bool doSave = false;

				// If existing copier was not found, if we found an entry in the import update lookup, that'll let us know we already updated it
				bool foundExistingInImportUpdate = false;

				if (existingCopier == null)
				{
					// Check for the import copier id in the lookup
					int copierID = lookupNewIDForCopierID.ContainsKey(importCopier.CopierID) ? lookupNewIDForCopierID[importCopier.CopierID] : 0;
					if (copierID > 0)
					{
						foundExistingInImportUpdate = true;
						existingCopier = CopierService.GetCopier(copierID);
					}
				}

				using (CopierRepository copierRepo = new CopierRepository(UnitOfWork))
				{
					if (existingCopier == null)
					{
						result = PAHelper.TryExecute(() =>
												{
													copierRepo.Insert(importCopier);
													lookupNewIDForCopierID.Add(importCopier.CopierID, importCopier.CopierID);

													doSave = true;
												});

					}
					else if (importCopier.StateID != ((int)PAStateType.Active))
					{
						// Delete the copier
						result = PAHelper.TryExecute(() =>
												{
													// Leave internal data in tact
													lookupNewIDForCopierID.Add(importCopier.CopierID, existingCopier.CopierID);

													// Even if we're deleting, just set the data in on the existing copier. The archive data
													// Will have everything we need - this data is just internal.
													existingCopier.StateID = (int)PAStateType.Deleted;
													// The existing deletion date is kept first, then the
													// import's, then MIN_SQL_DATE, so a re-run never
													// moves an earlier deletion date.
													existingCopier.DateDeleted = existingCopier.DateDeleted ?? importCopier.DateDeleted ?? BrareTraConstants.MIN_SQL_DATE;
													// ID and dates are not externalized
													copierRepo.Update(existingCopier);

													doSave = true;
												});
					}
					else
					{
						if (foundExistingInImportUpdate)
						{
							result = PAHelper.TryExecute(() =>
												{
													copierRepo.Update(importCopier);

													doSave = true;
												});
						}
						else
						{
							result.ValidationError(importCopier.CopierAlias, importCopier.CopierGuid.ToString(), ValidationErrorType.Duplicate);
						}
					}

					if (doSave)
					{
						ValidateResult completeResult = PAHelper.TryExecute(() =>
																{
																	UnitOfWork.CompleteChanges();
																});

						if (!completeResult.Valid)
						{
							result.Merge(completeResult);
						}
					}

				}

			}

			return result;
		}

		/// <summary>
		/// Only printers whose device type is Copier are merged. Any other type comes back with its
		/// validation result unchanged and nothing saved.
		/// </summary>
		public ValidateResult ImportPrinter(Printer toImport)
		{
			ValidateResult result = toImport.Validate(ValidationStep.Save);

			if (result.Valid)
			{
				PACopierType copierType = PACopierType.Print;
				int lookupCopierID = 0;
				object lookupID;

				if (toImport.PrintDeviceType == PAPrintDeviceType.Copier)
				{
					// These rules only apply if the printer type is a copier, thats the only way it
					// could work out
					using (PrinterRepository printerRepo = new PrinterRepository(UnitOfWork))
					{
						Printer existingPrinter = PrinterService.FindCopier(toImport.PrinterName, toImport.PrinterGuid.ToString());

						// If existing printer was not found, if we found an entry in the import update lookup, that'll let us know we already updated it
						bool foundExistingInImportUpdate = false;

						if (existingPrinter == null)
						{
							// Check for the import printer id in the lookup
							int printerID = lookupNewIDForPrinterID.ContainsKey(toImport.PrintDeviceId) ? lookupNewIDForPrinterID[toImport.PrintDeviceId] : 0;
							if (printerID > 0)
							{
								foundExistingInImportUpdate = true;
								existingPrinter = PrinterService.GetPrinter(printerID);
							}
						}

						// If it exists as a copier with some other type
						lookupID = lookupNewIDForCopierID.ContainsKey(toImport.CopierID) ? lookupNewIDForCopierID[toImport.CopierID] : 0;
						// The lookup yields 0 when the printer's copier wasn't imported in this
						// batch. That is reported as Invalid, and copierType then stays Print.
						lookupCopierID = (int)lookupID;

						if (lookupCopierID == 0)
						{
							result.ValidationError(toImport.PrinterName, toImport.PrintDeviceId, ValidationErrorType.Invalid);
						}
						else
						{
							copierType = CopierService.CopierType(lookupCopierID);
						}


						if (existingPrinter == null)
						{
							result = PAHelper.TryExecute(() =>
												{
													// The printer row is created for the resolved
													// copier, and the key the repository returns is what
													// later jobs map the import PrintDeviceId to.
													int newPrinterID = printerRepo.InsertPrinterForCopier(toImport.PrinterName, (int)PAStateType.Active, toImport.PrinterAlias, toImport.PrinterGuid, lookupCopierID, copierType);
													lookupNewIDForPrinterID.Add(toImport.PrintDeviceId, newPrinterID);
												});
						}
						else if (toImport.StateID != ((int)PAStateType.Active))
						{
							// delete the printer
							result = PAHelper.TryExecute(() =>
												{
													// Leave internal data in tact
													printerRepo.DeleteForImport(toImport);
													// A deleted printer maps its import ID to itself,
													// since no new row is created.
													lookupNewIDForPrinterID.Add(toImport.PrintDeviceId, toImport.PrintDeviceId);

												});
						}
						else
						{
							if (foundExistingInImportUpdate)
							{
								result = PAHelper.TryExecute(() =>
													{
														toImport.CopierId = lookupCopierID;
														toImport.CopierType = copierType;
														printerRepo.Update(toImport);

													});
							}
							else
							{
								result.ValidationError(toImport.PrinterName, toImport.PrinterGuid.ToString(), ValidationErrorType.Duplicate);
							}
						}



						// The commit here goes through UnitOfWorkNoTransactions instead of
						// UnitOfWork, the unit the other Import methods use.
						using (UnitOfWork unitOfWork = UnitOfWorkNoTransactions)
						{
							ValidateResult completeResult = PAHelper.TryExecute(() =>
																			{
																				unitOfWork.CompleteChanges();
																			});

							if (!completeResult.Valid)
							{
								result.Merge(completeResult);
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// After SharedJobImport accepts the job under the given duplicate option, its user, copier
		/// and printer references are rewritten to the local IDs from the lookups before the
		/// insert.
		/// </summary>
		public ValidateResult ImportJob(Job toImport, PAJobMergeImportDuplicateOption duplicateOption)
		{
			ValidateResult result = SharedJobImport(toImport, duplicateOption);

			if (result.Valid)
			{
				int lookupId;
				using (JobRepository jobRepo = new JobRepository(UnitOfWork))
				{
					User importUser = UserService.GetUser(toImport.RelatedObject.UserId);
					// TryGetValue sets lookupId to 0 when the import ID isn't mapped, so an
					// unmapped reference is stored as 0 rather than rejected.
					lookupNewIDForUserID.TryGetValue(toImport.RelatedObject.UserId, out lookupId);
					toImport.UserId = lookupId;

					Copier importCopier = CopierService.GetCopierForPrinter(toImport.RelatedObject.PrinterId);
					lookupNewIDForCopierID.TryGetValue(toImport.RelatedObject.CopierId, out lookupId);
					toImport.CopierId = lookupId;

					Printer importPrinter = PrinterService.GetPrinter(toImport.RelatedObject.PrinterId);
					lookupNewIDForPrinterID.TryGetValue(toImport.RelatedObject.PrinterId, out lookupId);
					toImport.PrinterId = lookupId;

					// The insert runs outside TryExecute; only the commit's failure is captured in
					// the result.
					jobRepo.Insert(toImport);
					result = PAHelper.TryExecute(() =>
										{
											UnitOfWork.CompleteChanges();
										});
				}


			}

			return result;
		}

		/// <summary>
		/// Starts a new import batch by replacing every lookup map. It must run before the first
		/// Import call of a batch, or the null maps throw.
		/// </summary>
		public void ResetCache()
		{
			lookupNewIDForCopierID = new Dictionary<int, int>();
			lookupNewIDForPrinterID = new Dictionary<int, int>();
			lookupNewIDForUserID = new Dictionary<int, int>();
			lookupNewIDForFieldValueID = new Dictionary<int, int>();
		}

		/// <summary>
		/// Inserts and commits a company under the given name and merge code. newCompany is
		/// assigned before the insert, so the caller gets the object even when the insert fails.
		/// </summary>
		private ValidateResult CreateCompany(string companyName, string mergeCode, out Company newCompany)
		{
			ValidateResult result = new ValidateResult();
			newCompany = new Company()
			{
				Name = companyName,
				MergeCode = mergeCode
			};

			Company companyToInsert = newCompany;
			result = PAHelper.TryExecute(() =>
			{
				using (CompanyRespository compRepo = new CompanyRespository(UnitOfWork))
				{
					compRepo.Insert(companyToInsert);
					UnitOfWork.CompleteChanges();
				}
			});

			return result;
		}
	}

}
