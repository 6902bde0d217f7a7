/*
 * Manages copier records for the copy-audit system and, optionally, pushes their settings to a
 * remote service called NCA. Each write method opens its own unit of work and copier repository,
 * validates the copier, and then saves it. On the NCA paths the result of the NCA call replaces or
 * short-circuits the local one. Read methods either use the class's shared repository field or
 * open a short-lived unit of work per call. Every method that reports outcomes returns a
 * ValidateResult whose ValidationResult holds field-level errors and whose IsValid is set only on
 * success.
 */
using BrareTra.Common.DataLayer;
using BrareTra.Common.Models;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.CopyAudit
{
    public class CopyAuditService : BaseService, ICopyAuditService
    {
        public CopyAuditService() { }

        /// <summary>
        /// Dependency injection
        /// Alternative constructor
        /// </summary>
        /// <param name="unitOfWorkFactory"></param>
        /// <param name="repositoryFactory"></param>
        public CopyAuditService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {

        }

        #region Read List
        /// <summary>
        /// An empty or whitespace terminal disables the filter and returns every copier; any other
        /// value must equal Terminal.TerminalName exactly. This reads through the shared
        /// _copierRepository field rather than a per-call unit of work.
        /// </summary>
        public List<CopierListItem> GetCopierListItems(string terminal = "")
        {
            return _copierRepository
                       .Get(t => (String.IsNullOrWhiteSpace(terminal) || t.Terminal.TerminalName == terminal))
                       .Select(copier => new CopierListItem(copier)).ToList();
 
        }

        /// <summary>
        /// Retrieves all active terminal names
        /// </summary>
        /// <returns></returns>
        public List<string> GetTerminals()
        {
            // Many copiers share one terminal, so Distinct collapses repeated names before
            // sorting. Only copiers whose terminal is active contribute.
            return
                _copierRepository.Get(c => c.Terminal.Active == true)
                    .Select(c => c.Terminal.TerminalName)
                    .Distinct()
                    .OrderBy(x => x)
                    .Select(term => term.ToString()).ToList(); ;
        }
        #endregion
        #region Create/Save/Delete
        /// <summary>
        /// Validates the copier, checks its terminal and parser, saves it, and then either programs
        /// NCA rules or stores the authentication context locally. Those last two branches are
        /// exclusive.
        /// </summary>
        public async Task<ValidateResult> CreateCopierAsync(Copier newCopier, bool programNCA = true)
        {
            ValidateResult result = new ValidateResult();
            // This throws before any validation runs, so a null copier never produces a
            // ValidateResult.
            if (newCopier == null) throw new ArgumentNullException("newCopier");

            // IsValid fills result.ValidationResult through the out parameter. On failure, the
            // method returns those messages without opening a unit of work or saving anything.
            if (!newCopier.IsValid(out result.ValidationResult)) return result;
            // The local _copierRepository shadows the class field inside this block, so all writes
            // go through this unit of work, which is disposed on exit.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(unitOfWork))
            {
                
                // The attached-terminal check applies only when NCA programming is requested; with
                // programNCA false, a copier with no matching terminal is still saved.
                if (programNCA && !CheckAttachedTerminalExists(newCopier))
                {
                    result.ValidationResult.AddItem(newCopier, "AttachedTerminalName", "Attached terminal name does not exist",
                                                    ValidationErrorType.Error);
                    return result;
                }

                // A parser type of Unknown is rejected before anything is created, even when NCA
                // is off.
                if (newCopier.ParserIDRef == (int)PACopierType.Unknown)
                {
                    result.ValidationResult.AddItem(newCopier, "ParserIDRef", "Parser type not defined",
                                                ValidationErrorType.Error);
                    return result;
                }

                _copierRepository.Create(newCopier);
                // CopierID is read after this Save by both branches below, so the create and save
                // must stay ahead of them.
                _copierRepository.Save(out result.SavedRecords);

                // When NCA runs, result is replaced by the rule-string outcome, so the
                // SavedRecords set above is not kept. The activity passed is the first non-meter
                // one, or null if there is none. If MeterActivityCollection is null, the else
                // branch runs even with programNCA true.
                if (programNCA
                    && newCopier.MeterActivityCollection != null)
                {
                    //NCA
                    result = await UpdateRuleStringAsync(newCopier.CopierID, newCopier.MeterActivityCollection.FirstOrDefault(x => !x.Meter));
                }
                else
                {
                    result.IsValid = true;
                    // The authentication context is stored locally only on the path that skips the
                    // rule-string call.
                    _copierRepository.SaveAuthentContext(newCopier.CopierID, (AuthentTypes)newCopier.AuthentId);
                }

                return result;
            }
        }

        /// <summary>
        /// Updates a copier and, when requested, sends the changes to NCA.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <param name="programNCA"></param>
        /// <returns></returns>
        public async Task<ValidateResult> UpdateCopierAsync(Copier toUpdate, bool programNCA = true)
        {
            if (toUpdate == null) throw new ArgumentNullException("toUpdate");
            ValidateResult result = new ValidateResult();
            if (!toUpdate.IsValid(out result.ValidationResult)) return result;

            using (var unitOfWork = _unitOfWorkFactory.Create())
            using (var _copierRepository = _repositoryFactory.CreateCopierRepository(unitOfWork))
            {
                result.LogInfo = "Start";
                // The stored copier is loaded so that fields the caller may not supply can be
                // copied from it below.
                Copier existingCopier = _copierRepository.Get(toUpdate.CopierID, true);
                if (existingCopier == null)
                {
                    result.ValidationResult.AddItem(toUpdate, "CopierID", "Copier does not exist", ValidationErrorType.Error);
                    return result;
                }

                // A RecurrTypeId of 0 means "unchanged". A copier without an attached terminal
                // also keeps the stored value. For example, stored 3 and incoming 0 becomes 3, so
                // no interval change is sent to NCA.
                if ((toUpdate.RecurrTypeId == 0)||(! CopierHasAttachedTerminal(toUpdate)))
                {
                    toUpdate.RecurrTypeId = existingCopier.RecurrTypeId;
                }

                // Without an attached terminal, the parser type cannot be changed and keeps the
                // stored value.
                if (!CopierHasAttachedTerminal(toUpdate))
                {
                    toUpdate.ParserIDRef = existingCopier.ParserIDRef;
                }

                // The comparison uses the values after the carry-over above, so a defaulted
                // RecurrTypeId never triggers the polling-interval call.
                result.LogInfo = "Running ChangePollingIntervalAsync";
                // NCA only runs if there been a time change to the RecurType
                if (existingCopier.RecurrTypeId != toUpdate.RecurrTypeId
                    && programNCA)
                {
                    //NCA
                    ValidateResult intervalResult = await UpdatePollingIntervalAsync(toUpdate);
                    //Exit if NCA fails
                    if (intervalResult.ValidationResult.ErrorCount > 0)
                    {
                        // Returning here skips the database update entirely, and the LogInfo
                        // progress set on result is lost. The caller sees only the NCA errors.
                        return intervalResult;
                    }
                }

                result.LogInfo = "After ChangePollingIntervalAsync";
                // NCA only runs if some AuthentType other than Anonymous has been selected
                // We always run it with an update though, in case the NCA service was offline or
                // there is a change in the backend that did not get propogated to PAM.
                if (((AuthentTypes)toUpdate.AuthentId != AuthentTypes.Anonymous)
                    && programNCA)
                {
                    //NCA
                    ValidateResult authResult = await UpdateAuthentTypeAsync(toUpdate);
                    //Exit if NCA fails
                    if (authResult.ValidationResult.ErrorCount > 0)
                    {
                        // As with the interval step, a failed authentication push leaves the
                        // stored copier untouched. However, an interval change already sent to NCA
                        // is not rolled back.
                        return authResult;
                    }
                }

                result.LogInfo = "After ChangeAuthTypeAsync";

                // The local save happens only after every requested NCA step has succeeded.
                _copierRepository.Update(toUpdate, out result.SavedRecords);
                result.LogInfo = "After Update";
                result.IsValid = true;
            }
            return result;
        }

        /// <summary>
        /// Updates a copier without contacting NCA.
        /// </summary>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public ValidateResult UpdateCopier(Copier toUpdate)
        {
            // This is a synchronous update with no NCA calls and no carry-over of RecurrTypeId or
            // ParserIDRef. The incoming values overwrite the stored ones as given.
            if (toUpdate == null) throw new ArgumentNullException("toUpdate");
            ValidateResult result = new ValidateResult();
            if (!toUpdate.IsValid(out result.ValidationResult)) return result;

            using (var unitOfWork = _unitOfWorkFactory.Create())
            using (var _copierRepository = _repositoryFactory.CreateCopierRepository(unitOfWork))
            {
                result.LogInfo = "Start";
                Copier existingCopier = _copierRepository.Get(toUpdate.CopierID, true);
                if (existingCopier == null)
                {
                    result.ValidationResult.AddItem(toUpdate, "CopierID", "Copier does not exist", ValidationErrorType.Error);
                    return result;
                }

                _copierRepository.Update(toUpdate, out result.SavedRecords);
                result.IsValid = true;
            }
            return result;
        }

        /// <summary>
        /// Deletes a copier.
        /// </summary>
        /// <param name="copierId"></param>
        /// <returns></returns>
        public ValidateResult DeleteCopier(int copierId)
        {
            // Deletes by id inside its own unit of work. An unknown id returns a CopierID error
            // instead of throwing.
            ValidateResult result = new ValidateResult();
            using (IUnitOfWork myunitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(myunitOfWork))
            {
                // This += value is overwritten by the plain assignments that follow, so only the
                // last step name survives in LogInfo.
                result.LogInfo += "DeleteCopierAsync Start .";
                Copier copier = _copierRepository.Get(copierId);
                if (copier == null)
                {
                    result.ValidationResult.AddItem(copier, "CopierID", "This copier does not exist",
                                                    ValidationErrorType.Error);
                    return result;
                }

                result.LogInfo = "After retrieve";
                _copierRepository.Delete(copier, out result.SavedRecords);
                result.LogInfo = "After Delete";
                result.IsValid = true;

                return result;

            }
        }


        #endregion



        /// <summary>
        /// The CopyAudit DB needs a workaround to the AuthentType setting.
        /// Each copier's rules file must have its AuthenticationType set to
        /// either AD or anonymous; the rule cannot be left to default since
        /// the type would then be set to AD regardless of 
        /// the settings in copier.authenttype.
        /// 
        /// Single-factor AD requires the copier to perform no further 
        /// authentication, so AD becomes anonymous.
        /// </summary>
        /// <returns></returns>
        public ValidateResult DisableSingleFactorAuth()
        {
            #region BUSINESS LOGIC
            // The repository call rewrites single-factor AD copiers to anonymous. unitOfWork.Save
            // then commits it, so the order matters. IsValid is set unconditionally; only an
            // exception signals failure.
            ValidateResult result = new ValidateResult();
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(unitOfWork))
            {
                //Process single-fac AD to anonymous
                _copierRepository.ExecCopierSingleFactorADAnon();
                unitOfWork.Save();
                result.IsValid = true;
                return result;
            }
            #endregion
        }

        /// <summary>
        /// Steps:
        ///   Retrieve copier
        ///   Update the necessary Activity object with how it should change
        ///   Save it
        ///   Make NCA call(s)
        /// </summary>
        /// <param name="copierId"></param>
        /// <param name="toUpdate"></param>
        /// <returns></returns>
        public async Task<ValidateResult> ChangeAddActivityAsync(int copierId, Activity toUpdate, bool programNCA = true)
        {
            // Replaces or adds one activity on a copier, saves the whole copier, and then
            // optionally reprograms NCA rules for that activity.
            ValidateResult result = new ValidateResult();
            using (IUnitOfWork newunitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(newunitOfWork))
            {
                Copier retrievedCopier = _copierRepository.Get(copierId);
                if (retrievedCopier == null)
                {
                    result.ValidationResult.AddItem(toUpdate, "CopierID", "Copier does not exist", ValidationErrorType.Error);
                    return result;
                }

                ActivityTypes activityType = toUpdate.ActivityType;
                // An activity is identified by the pair of ActivityType and Meter flag, so the
                // meter and non-meter entries of one type are separate slots.
                Activity target = retrievedCopier.MeterActivityCollection.FirstOrDefault(x => x.ActivityType == activityType
                                                                                && x.Meter == toUpdate.Meter);
                if (target != null)
                {
                    // Removing the old entry before adding toUpdate keeps at most one activity per
                    // type and meter pair. A missing match simply becomes an add.
                    retrievedCopier.MeterActivityCollection.Remove(target);
                }

                // I'd like to have the ChargeCode as editable in the UI frame, but since it's not
                // do not overwrite the object with data
                if (toUpdate.Meter)
                    toUpdate.ChargeCodeID = (target ?? retrievedCopier.MeterActivityCollection.FirstOrDefault(x => x.Meter))?.ChargeCodeID ?? 0;
                else
                    toUpdate.ChargeCodeID = (target ?? retrievedCopier.MeterActivityCollection.FirstOrDefault(x => !x.Meter))?.ChargeCodeID ?? 0;

                // By here ChargeCodeID is taken from the replaced activity, otherwise from the
                // first remaining activity with the same Meter flag, otherwise 0. For example, a
                // new meter activity on a copier whose only meter activity has code 7 gets 7.
                retrievedCopier.MeterActivityCollection.Add(toUpdate);

                // The activity is persisted before NCA is contacted. If NCA then fails, the
                // database keeps the change while the returned result reports the NCA errors.
                _copierRepository.Update(retrievedCopier, out result.SavedRecords);
                result.IsValid = true;

                if (programNCA)
                {
                    // The NCA outcome replaces result, so its IsValid and errors are what the
                    // caller receives.
                    result = await UpdateRuleStringAsync(copierId, toUpdate);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the entity after its unit of work has been disposed; null if the id is unknown.
        /// </summary>
        public Copier GetCopier(int copierId)
        {
            using (IUnitOfWork newunitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(newunitOfWork))
            {
                return _copierRepository.Get(copierId);
            }
        }

        /// <summary>
        /// Matches on ActivityType only, so when both a meter and a non-meter activity of that type
        /// exist, whichever comes first in the collection is returned.
        /// </summary>
        public Activity GetActivity(int copierId, ActivityTypes activityType)
        {
            using (IUnitOfWork newunitOfWork = _unitOfWorkFactory.Create())
            using (ICopierRepository _copierRepository = _repositoryFactory.CreateCopierRepository(newunitOfWork))
            {
                Copier retrievedCopier = _copierRepository.Get(copierId);
                if (retrievedCopier == null) return null;

                Activity target = retrievedCopier.MeterActivityCollection.FirstOrDefault(x => x.ActivityType == activityType);
                return target;
            }
        }

        #region Private Methods

        //Sends changes to the user property service
        private async Task<ValidateResult> UpdateAuthentTypeAsync(Copier copier, bool updateIPAddress = false)
        {
            // Posts the copier's authentication type to the NCA user-properties endpoint. It stops
            // at the first response whose ValidateResult is valid and otherwise reports one
            // Critical error.
            NCAResponse response;
            // Retry count, time to live and NCA type come from the settings agent. The NCAType
            // integer is sent as its enum name.
            Settings settings = new Settings(copier.ProgramNCA
                                                 , ((NCAType)(settingsAgent.GetAsInt("NCAType"))).ToString()
                                                 , settingsAgent.GetAsInt("NCATimeToLive")
                                                 , settingsAgent.GetAsInt("NCANumRetries"));

            // The copier id and the authentication type name (again as the enum name) make up the
            // JSON body posted below.
            ChangeAuth test = new ChangeAuth(copier.CopierID
                                             , ((AuthentTypes)copier.AuthentId).ToString()
                                             , (long)iConUserModule.Parser
                                             , updateIPAddress);
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(test);
            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Add("user-agent", "LANRARIX");
                client.BaseAddress = new Uri(settings.UserProperties);
                // A request message cannot be sent twice, so each attempt builds a new one. With
                // NCANumRetries of 0 or less, no request is made and the Critical error below is
                // returned. A thrown network exception is not retried; it propagates to the
                // caller.
                for (int i = 0; i < settings.NCANumRetries; i++)
                {
                    // The path is appended to the base address as text, so the configured address
                    // must end with a slash for "ChangeAuth" to become a separate segment.
                    using (var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, $"{client.BaseAddress}ChangeAuth"))
                    {
                        message.Content = new System.Net.Http.StringContent(json, Encoding.UTF8, "application/json");
                        var msg = await client.SendAsync(message);
                        response = Newtonsoft.Json.JsonConvert.DeserializeObject<NCAResponse>(await msg.Content.ReadAsStringAsync());
                        // An invalid response body leads to another attempt. Its messages are
                        // discarded, and only the generic error below reaches the caller.
                        if (response.Valid.IsValid)
                        {
                            return response.Valid;
                        };
                    }
                }
            }

            // Reached only after every attempt returned an invalid result.
            response = new NCAResponse()
            {
                Valid = new ValidateResult()
            };
            response.Valid.ValidationResult.AddItem(copier, "NCAPAM!", $"Could not contact NCA Auth At Copier Service.", ValidationErrorType.Critical);
            return response.Valid;
        }
        #endregion
    }

    /// <summary>
    /// Shape of the JSON body NCA returns: Valid carries the validation outcome checked above, and
    /// Result is not read by this class.
    /// </summary>
    internal class NCAResponse
    {
        private ValidateResult _valid;
        private string _result;

        public ValidateResult Valid { get => _valid; set => _valid = value; }
        public string Result { get => _result; set => _result = value; }
    }
}
