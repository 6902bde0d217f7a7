/*
 * Takes a spooled print job, runs it through the rules web API, handles any interactive or
 * security step the rules ask for, and submits the job to the job API only when the rules leave it
 * at Proceed. ProcessJobAsync builds a DesktopJob and calls ApplyRuleOnJobAsync, which derives a
 * numeric spool job id from the spool file name and fetches the rule result. It then runs
 * ApplyRuleProcessResult, whose loop calls InteractWithApiResult for billing-code, ask and Active
 * Directory checks, and follows cascading rule reruns. The same DesktopJob and TrackJobRuleResults
 * objects are changed along the way (Path, BillingCodes_Name1, Status, Messages), so later steps
 * see what earlier steps wrote. Submission results are merged back by SetSubmitResult.
 */
using Queue = BrareTra.RALNOTEC.Models.Queue;
using ClientSettings = BrareTra.RALNOTEC.ClientServices.ClientSettings;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using Newtonsoft.Json;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.DesktopClientCommunication;
using BrareTra.RALNOTEC.JobHandler;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.SpoolMonitor
{
    internal partial class TrackJobHandler
    {
        /// <summary>
        /// Static logger shared by every instance; the trace calls below record status and
        /// cascading-rule progress for each job.
        /// </summary>
        private static ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IJobService _jobService;
        private readonly IPrinterService _printerService;

        /// <summary>
        /// Hands out the rule client used for rule evaluation and the job client used for the final
        /// submission in ProcessJobAsync.
        /// </summary>
        private readonly IWebApiServiceFactory _webApiServiceFactory;

        /// <summary>
        /// The services are stored as given and not checked, so each one must be non-null before
        /// the methods that use it are called.
        /// </summary>
        public TrackJobHandler(IWebApiServiceFactory webApiFactory, IJobService jobService, IPrinterService printerService)
        {
            _webApiServiceFactory = webApiFactory;
            _jobService = jobService;
            _printerService = printerService;
        }

        /// <summary>
        /// Builds, evaluates and, when allowed, submits one spooled job. The JobSubmission is
        /// returned whether the job proceeded, was cancelled by rules or failed on submit; the
        /// outcome status and messages are recorded on the rule result object, not returned
        /// directly.
        /// </summary>
        public async Task<JobSubmission> ProcessJobAsync(DesktopClientCommunicator desktopClient, ClientSettings settings, ApiServer hostServer, Queue queue, string spoolFilePath, AuthenticatedUser authUser, SpoolJobInfo spoolInfo)
        {
            #region PARAMETERS
            Logger.Trace("spoolInfo:{0}", spoolInfo.ToString());
            #endregion

            #region DESKTOPJOB
            // Path and QueueName are set right after creation because ApplyRuleOnJobAsync parses
            // the spool job id from job.Path.
            DesktopJob job = await CreateDesktopJobAsync(settings, hostServer, queue, spoolFilePath, authUser, spoolInfo).ConfigureAwait(false);
            job.Path = spoolFilePath;
            job.QueueName = queue.QueueName;

            //set the flag to send the job to the client
            job.SendToClient = spoolInfo.SendToClient;
            #endregion

            #region STATUS
            //getting the process status from the applytheruleofjob, the status flag tells us if the job is cancelled, pending or submitted
            TrackJobRuleResults result = await ApplyRuleOnJobAsync(_webApiServiceFactory.RuleClient(), job, desktopClient).ConfigureAwait(false);
            // Status here decides below whether the job is submitted: only
            // PAJobProcessingStage.Proceed leads to the SubmitJobAsync call.
            Logger.Trace("After apply job rule, status:{0}", result.Status);
            #endregion

            //Convert to PA object
            JobSubmission sub = result.Job.ToJobSubmission(job);
            sub.JobType = spoolInfo.JobType;
            sub.ClientSettings = settings;
            // ApplicationDataJson is read as a JSON array of JobReferenceList entries and attached
            // to the submission as its reference list.
            List<JobReferenceList> refList = JsonConvert.DeserializeObject<List<JobReferenceList>>(job.ApplicationDataJson);
            sub.ReferenceList = refList;

            // PostScript CSV data is copied only when the spool info flags it, so other jobs keep
            // the submission's default PSPrintData.
            if (spoolInfo.IsPSPrintCSV)
                sub.PSPrintData = spoolInfo.PSPrintData;

            // Cancelled or pending jobs skip submission entirely and are returned as built above.
            if (result.Status == PAJobProcessingStage.Proceed)
            {
                ProcessJobResult submitResult = await _webApiServiceFactory.JobClient().SubmitJobAsync(sub).ConfigureAwait(false);

                // A non-success submit turns the job into a cancellation: the server's message is
                // kept as a Print-sourced cancellation message so it is not lost.
                if (submitResult.Status.Code != StatusCode.Success)
                {
                    result.Messages.Add(
                        new JobMessage(submitResult.Status.Message, PAJobMessageType.Cancellation, PAJobMessageSource.Print));
                    result.Status = PAJobProcessingStage.Cancelled;
                }
                else
                {
                    // On success the price and any server messages are folded into result first,
                    // so sub.Cost can then take the updated cost.
                    SetSubmitResult(result, submitResult);
                    sub.Cost = result.Cost;
                }
            }

            // Returned in every branch; callers have to look at the status recorded during rule
            // processing to know whether it was sent.
            return sub;
        }

        /// <summary>
        /// Derives the spool job id from the file name without its extension, after removing '?'
        /// characters and trimming. For example "C:\spool\00042.SPL" gives "00042", which parses to
        /// 42; int.Parse throws on a name that is not an integer.
        /// </summary>
        private async Task<TrackJobRuleResults> ApplyRuleOnJobAsync(IRulesWebApiService ruleService, DesktopJob job, DesktopClientCommunicator desktopClient)
        {
            //Get spool job id and use it to call client rule api
            int spoolJobId = int.Parse(System.IO.Path.GetFileNameWithoutExtension(job.Path.Replace("?", "").Trim()));
            // Queue and settings are taken from the job itself here, not from the caller's
            // arguments.
            var result = await ApplyRuleOnJobAsync(ruleService, job, desktopClient, job.Queue, job.ClientSettings, spoolJobId).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Asks the rule API for the job's result, copies local job options onto it, runs
        /// interactive checks, then follows cascading reruns. Status stays Cancelled unless the
        /// rule call succeeds, so any API failure yields a cancelled result with a RuleApiCallFail
        /// message.
        /// </summary>
        private async Task<TrackJobRuleResults> ApplyRuleOnJobAsync(IRulesWebApiService ruleService, DesktopJob job, DesktopClientCommunicator desktopClient, Queue queue, ClientSettings settings, int spoolJobId)
        {
            TrackJobRuleResults result = new TrackJobRuleResults();
            // Default outcome when the rule call fails or returns null.
            PAJobProcessingStage status = PAJobProcessingStage.Cancelled;

            //-------------------------------
            // Get full result of rules that apply to this job
            // and queue to which it was sent
            //-------------------------------
            APIResult<ProcessJobResult> jobRulesResult = await ruleService.GetClientJobResultAsync(job, spoolJobId).ConfigureAwait(false);

            // A null response and a non-success code are handled alike, by the else branch below.
            if (jobRulesResult != null && jobRulesResult.Code == StatusCode.Success)
            {
                ProcessJobResult processResult = jobRulesResult.Result;

                // A fresh options object replaces whatever the API sent, so only the values copied
                // below reach the job.
                processResult.Job.Options = new PAJobOptions();

                //-------------------------------
                // Copy DesktopJob properties
                //-------------------------------
                processResult.Job.Options.Secure = (PASecureOption)job.IsSecure;
                processResult.Job.Options.QueueType = queue.QueueType;
                processResult.Job.Options.IsCustom = job.IsCustom;
                processResult.Job.Options.Landscape = job.Landscape;
                processResult.Job.Options.TrackOption = job.Track;
                processResult.Job.Options.PriceOption = job.Price;
                processResult.Job.Options.JobType = job.JobType;
                processResult.Job.Options.Comment = job.Comment;
                processResult.Job.Options.Copies = job.Copies;
                processResult.Job.SpoolFileName = job.SpoolFileName;
                processResult.Job.MachineName = job.Destination;      // job arrived here on this machine, which is now the "destination" for reporting and printing purposes
                processResult.Job.Request = queue.Request;
                processResult.Job.Account = job.Account;
                processResult.Job.JobProcessingSource = PAJobMessageSource.Print;

                //-------------------------------
                // Additional rule processing options sent to client API
                //-------------------------------
                processResult.Options.IncludeDesktopNotifications = settings.ShowDesktopNotifications;
                processResult.Options.IncludeMachineNameInNotifications = settings.IncludeMachineNameInNotifications;

                // Runs while result is still freshly created, before any fields from processResult
                // are copied into it below.
                await ApplyRuleProcessResult(ruleService, job, desktopClient, result).ConfigureAwait(false);

                // These copies are what ProcessJobAsync later reads through result.Job and the
                // file-name and billing fields.
                result.CascadingRuleApplied = processResult.CascadingRuleApplied;
                result.Job = processResult.Job;
                result.SubstitutedQueue = processResult.SubstitutedQueue;
                result.ProxyUserEnabled = processResult.ProxyUserEnabled;
                result.UsedProxyUser = processResult.UsedProxyUser;
                result.ProxyUserId = processResult.ProxyUserId;
                result.ProxyUserCode = processResult.ProxyUserCode;
                result.RuleAdjustedSpoolFilePath = processResult.RuleAdjustedSpoolFilePath;
                result.UsePdfFileCreated = processResult.UsePdfFileCreated;
                result.PrinterPdfFileName = processResult.PrinterPdfFileName;
                result.TrackingPdfFileName = processResult.TrackingPdfFileName;
                result.BillingCodes = processResult.BillingCodes;

                // SubstitutedQueue arrives as a string; a non-empty value must be an integer queue
                // id or int.Parse throws.
                if (!string.IsNullOrEmpty(processResult.SubstitutedQueue))
                {
                    result.QueueOverride = int.Parse(processResult.SubstitutedQueue);
                }

                // A value above zero means the server wants the job re-evaluated; the value
                // chooses how.
                if (processResult.CascadingRuleApplied > 0)
                {
                    Logger.Trace("Job processed, cascading rule applied for rule id : {0}", processResult.CascadingRuleApplied);
                    int count = 0;
                    // At most five reruns. Each pass may switch job.Path to an adjusted spool file
                    // before calling the API again, so the next evaluation sees the new file.
                    while (processResult.CascadingRuleApplied > 0 && count < 5)
                    {
                        Logger.Trace("Processing cascading rule");
                        if (!string.IsNullOrEmpty(processResult.RuleAdjustedSpoolFilePath))
                        {
                            Logger.Trace("Using adjusted spool file '{0}'", processResult.RuleAdjustedSpoolFilePath);
                            // PDF and .pspgbw outputs are used at once; any other adjusted file is
                            // first waited on until it is ready to read.
                            if (System.IO.Path.GetExtension(processResult.RuleAdjustedSpoolFilePath).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase)
                                || System.IO.Path.GetExtension(processResult.RuleAdjustedSpoolFilePath).Equals(".pspgbw", StringComparison.InvariantCultureIgnoreCase))
                            {
                                job.Path = processResult.RuleAdjustedSpoolFilePath
;
                            }
                            else
                            {
                                // wait for file to become ready
                                PAWait.ForFileReady(processResult.RuleAdjustedSpoolFilePath);
                                job.Path = processResult.RuleAdjustedSpoolFilePath;
                            }
                        }
                        // 1 re-fetches the normal client job result and 2 re-fetches it as a print
                        // job. Any other value leaves processResult as it was, so the loop repeats
                        // with the same value until the count limit.
                        switch (processResult.CascadingRuleApplied)
                        {
                            case 1:
                                APIResult<ProcessJobResult> res = await ruleService.GetClientJobResultAsync(job, spoolJobId).ConfigureAwait(false);
                                processResult = res.Result;
                                break;
                            case 2:
                                APIResult<ProcessJobResult> resu = await ruleService.GetClientJobResultAsPrintJobAsync(job, spoolJobId).ConfigureAwait(false);
                                processResult = resu.Result;
                                break;
                        }
                        Logger.Trace("Running cascading rule rerun {0}", count);
                        // Only these fields are refreshed on a rerun; proxy-user fields keep the
                        // values from the first evaluation.
                        result.Job = processResult.Job;
                        result.CascadingRuleApplied = processResult.CascadingRuleApplied;
                        result.RuleAdjustedSpoolFilePath = processResult.RuleAdjustedSpoolFilePath;
                        result.UsePdfFileCreated = processResult.UsePdfFileCreated;
                        result.PrinterPdfFileName = processResult.PrinterPdfFileName;
                        result.TrackingPdfFileName = processResult.TrackingPdfFileName;
                        result.BillingCodes = processResult.BillingCodes;

                        if (!string.IsNullOrEmpty(processResult.SubstitutedQueue))
                        {
                            result.QueueOverride = int.Parse(processResult.SubstitutedQueue);
                        }

                        count++;
                    }

                    // Reached when five reruns ran; the error is logged but the last processResult
                    // is still used.
                    if (count >= 5)
                    {
                        Logger.Error("Cascading rule looped more than 5 times, stopped at {0}", processResult.CascadingRuleApplied);
                    }
                }

                // The final status comes from the last evaluation, first or cascading.
                status = processResult.Status;
            }
            else
            {
                // Rule API failure is recorded as an Architect-sourced rule-processing message,
                // leaving status Cancelled.
                var jobMessage = new JobMessage(PAMessages.RuleApiCallFail, PAJobMessageType.RuleProcessing, PAJobMessageSource.Architect);
                result.Messages.Add(jobMessage);
            }

            // Status is written once at the end, after any cascading reruns.
            result.Status = status;
            return result;
        }

        /// <summary>
        /// Repeats InteractWithApiResult while it asks for another pass, up to five passes. For a
        /// job without an Id, a pass re-queries the rule API only when the rule-adjusted spool file
        /// differs from job.Path; otherwise the loop ends.
        /// </summary>
        private async Task ApplyRuleProcessResult(IRulesWebApiService ruleService, DesktopJob job, DesktopClientCommunicator desktopClient, TrackJobRuleResults result)
        {
            // Counts completed passes; reaching five adds the RuleApiMaxRuleLimit message below.
            int count = 0;
            // InteractWithApiResult runs before the count check, so it is called once more even
            // when count has already reached five.
            while (await InteractWithApiResult(ruleService, job, desktopClient, result).ConfigureAwait(false) && count < 5)
            {
                // if no Job Id, this is a PrintJob
                if (!job.Id.HasValue)
                {
                    // but it may have been altered by sidecar, in which case we need to rerun since there's new spoolJobId
                    if (!string.IsNullOrEmpty(result.RuleAdjustedSpoolFilePath) && result.RuleAdjustedSpoolFilePath != job.Path)
                    {
                        // Re-evaluated with spool job id 0, since the file has been replaced and
                        // its number no longer applies.
                        APIResult<ProcessJobResult> res = await ruleService.GetClientJobResultAsync(job, 0).ConfigureAwait(false);
                        result.Job = res.Result.Job;
                        result.CascadingRuleApplied = res.Result.CascadingRuleApplied;
                        result.RuleAdjustedSpoolFilePath = res.Result.RuleAdjustedSpoolFilePath;
                        result.UsePdfFileCreated = res.Result.UsePdfFileCreated;
                        result.PrinterPdfFileName = res.Result.PrinterPdfFileName;
                        result.TrackingPdfFileName = res.Result.TrackingPdfFileName;
                        result.BillingCodes = res.Result.BillingCodes;

                        if (!string.IsNullOrEmpty(res.Result.SubstitutedQueue))
                        {
                            result.QueueOverride = int.Parse(res.Result.SubstitutedQueue);
                        }
                    }
                    else
                    {
                        // nothing left to do
                        break;
                    }
                }

                count++;
            }

            // Exactly five completed passes, whatever the last InteractWithApiResult returned,
            // adds the limit message for the job record.
            if (count == 5)
            {
                Logger.Error("Loop while cascading rule ran more than 5 consecutive times");

                result.Messages.Add(new JobMessage(PAMessages.RuleApiMaxRuleLimit, PAJobMessageType.RuleProcessing, PAJobMessageSource.Architect));
            }
        }

        /// <summary>
        /// Handles the secure option on the current result and returns true when a further pass is
        /// wanted. Cancelling paths set Status to Cancelled, add a message, show a balloon where
        /// enabled and return false. Accepting paths call ApplyRuleOnJobAsync again; only whether
        /// that call returned non-null is used, and its result is not merged into result.
        /// </summary>
        private async Task<bool> InteractWithApiResult(IRulesWebApiService ruleService, DesktopJob job, DesktopClientCommunicator desktopClient, TrackJobRuleResults result)
        {
            //----------------------------------
            //Did not proceed, return now
            //----------------------------------
            if (result.Status != PAJobProcessingStage.Proceed)
            {
                // Nothing to do for jobs that are not proceeding.
                return false;
            }

            //----------------------------------
            //Nothing else, return now
            //----------------------------------
            if ((!result.Job.Options.IncludeDesktopNotifications.HasValue ||
                 result.Job.Options.IncludeDesktopNotifications.Value == false) &&     //There is a message to display on the desktop client
                result.Job.Options.Secure == PASecureOption.NonSecure)               //not a secure job, and no action needed, return now
            {
                // Proceeding NonSecure jobs with no desktop notification requested need no
                // interaction.
                return false;
            }

            //----------------------------------
            //go through all the secure options
            //----------------------------------
            switch (result.Job.Options.Secure)
            {
                // Billing codes: blocked when disabled on the client, otherwise validated by the
                // rule API when at least one code name was entered.
                case PASecureOption.BillingCode:
                    PATrackOption billingCodeAnswer = PATrackOption.Accept;

                    // Client-side disabling cancels at once, with a BillingCodesClientDisabled
                    // reason.
                    if (job.BillingCodes_ClientDisabled)
                    {
                        await SendBalloonAsync(job, desktopClient, PAMessages.JobCancelledInvalidBillingCode, BalloonIconType.Warning).ConfigureAwait(false);

                        result.Status = PAJobProcessingStage.Cancelled;
                        result.Messages.Add(new JobMessage(PAMessages.JobCancelledInvalidBillingCode, PAJobMessageType.Cancellation, PAJobMessageSource.Desktop, PAJobCancellationReason.BillingCodesClientDisabled));
                        return false;
                    }

                    // Collects up to three name/code pairs, skipping blank names; the list is only
                    // used to decide whether validation is needed, since ValidateBillingCodes
                    // receives the whole job.
                    var billingcodes = new List<BillingCode>();
                    if (!string.IsNullOrWhiteSpace(job.BillingCodes_Name1))
                        billingcodes.Add(new BillingCode
                        {
                            Name = job.BillingCodes_Name1 ?? "",
                            Code = job.BillingCodes_Code1 ?? ""
                        });
                    if (!string.IsNullOrWhiteSpace(job.BillingCodes_Name2))
                        billingcodes.Add(new BillingCode
                        {
                            Name = job.BillingCodes_Name2 ?? "",
                            Code = job.BillingCodes_Code2 ?? ""
                        });
                    if (!string.IsNullOrWhiteSpace(job.BillingCodes_Name3))
                        billingcodes.Add(new BillingCode
                        {
                            Name = job.BillingCodes_Name3 ?? "",
                            Code = job.BillingCodes_Code3 ?? ""
                        });

                    // Default cancellation text, replaced only when validation returns Cancel with
                    // answer code 5 or 6.
                    var answerCode = PAMessages.JobCancelledInvalidBillingCode;
                    // With no codes entered, billingCodeAnswer stays Accept, so the job goes
                    // straight to the accept branch.
                    if (billingcodes.Any())
                    {
                        var codesResult = await ruleService.ValidateBillingCodes(job).ConfigureAwait(false);
                        
                        // A null validation reply is treated as a failed validation and cancels
                        // the job.
                        if (codesResult == null)
                        {
                            await SendBalloonAsync(job, desktopClient, PAMessages.JobCancelledInvalidBillingCode, BalloonIconType.Warning).ConfigureAwait(false);

                            result.Status = PAJobProcessingStage.Cancelled;
                            result.Messages.Add(new JobMessage(PAMessages.JobCancelledInvalidBillingCode, PAJobMessageType.Cancellation, PAJobMessageSource.Desktop, PAJobCancellationReason.BillingCodesValidationFailed));
                            return false;
                        }

                        // Accept from the server falls through to the accept branch; Cancel picks
                        // a specific message below.
                        billingCodeAnswer = codesResult.Accept;

                        if (billingCodeAnswer.Equals(PATrackOption.Cancel))
                        {
                            // 5 selects the NotRequired text, 6 the Required text, anything else
                            // the generic invalid-code text.
                            switch (codesResult.AnswerCode)
                            {
                                case 5:
                                    answerCode = PAMessages.JobCancelledInvalidBillingCodeNotRequired;
                                    break;
                                case 6:
                                    answerCode = PAMessages.JobCancelledInvalidBillingCodeRequired;
                                    break;
                                default:
                                    answerCode = PAMessages.JobCancelledInvalidBillingCode;
                                    break;
                            }
                        }
                    }

                    // The accepted message records only the first code name, joined with "::".
                    if (billingCodeAnswer.Equals(PATrackOption.Accept))
                    { 
                        result.Messages.Add(new JobMessage(PAMessages.BillingCodeValid + "::" + job.BillingCodes_Name1, PAJobMessageType.BillingCode, PAJobMessageSource.Desktop));

                        // Re-evaluates the job with the accepted codes; true asks the caller for
                        // another pass.
                        return await ApplyRuleOnJobAsync(ruleService, job, desktopClient).ConfigureAwait(false) != null;
                    }

                    //it means the code was invalid
                    await SendBalloonAsync(job, desktopClient, answerCode, BalloonIconType.Warning).ConfigureAwait(false);

                    result.Status = PAJobProcessingStage.Cancelled;
                    result.Messages.Add(new JobMessage(answerCode, PAJobMessageType.Cancellation, PAJobMessageSource.Desktop));
                    return false;

                // Ask: the desktop client shows a prompt and reports back through a
                // TaskCompletionSource.
                case PASecureOption.Ask:

                    // The parent/child pair is passed only when the rules supplied billing codes.
                    PAParentChildPair rulePair = result.BillingCodes == null ? null : result.BillingCodes.Pair;
                    // The client completes this source with its answer; the await below does not
                    // return until that happens.
                    var tcsAsk = new TaskCompletionSource<ProcessJobResult>();
                    desktopClient.AskClient(job, result.BillingCodes, job.Settings.IsConfidentialityEnabled, rulePair, result.Messages, tcsAsk);

                    // The answer's Status and CachePasswords replace those on result, and a
                    // Proceed or DontProceed response message is logged.
                    var answer = await tcsAsk.Task.ConfigureAwait(false);
                    result.Status = answer.Status;
                    result.CachePasswords = answer.CachePasswords;
                    result.Messages.Add(
                        answer.Status == PAJobProcessingStage.Proceed
                            ? new JobMessage(PAMessages.ProceedAnswer, PAJobMessageType.Response, PAJobMessageSource.Desktop)
                            : new JobMessage(PAMessages.DontProceedAnswer, PAJobMessageType.Response, PAJobMessageSource.Desktop));

                    if (answer.Status == PAJobProcessingStage.Proceed)
                    {
                        result.Status = PAJobProcessingStage.Proceed;

                        // The chosen code is written to BillingCodes_Name1 as "Parent : Child", or
                        // Child alone when Parent is blank; for example Parent "Legal" and Child
                        // "Case 12" give "Legal : Case 12".
                        if (result.BillingCodes != null)
                        {
                            if (string.IsNullOrWhiteSpace(result.BillingCodes.Parent))
                                job.BillingCodes_Name1 = result.BillingCodes.Child;
                            else
                                job.BillingCodes_Name1 = result.BillingCodes.Parent + " : " + result.BillingCodes.Child;
                        }

                        // Re-runs rules with the updated code name; a non-proceed answer returns
                        // false and leaves the status from the client.
                        return await ApplyRuleOnJobAsync(ruleService, job, desktopClient).ConfigureAwait(false) != null;
                    }
                    return false;

                // Active Directory: the job's user account is checked with Windows authentication.
                case PASecureOption.ActiveDirectory:
                    // Chosen before authentication: the unresolved text when no account is set,
                    // otherwise the failure text with the account in brackets; the same text is
                    // used for both outcomes below.
                    string message;
                    if (string.IsNullOrWhiteSpace(job.UserAccount))
                        message = PAMessages.UserAuthenicationUnresolved400;
                    else
                        message = PAMessages.UserAuthenicationFailed401 + " (" + job.UserAccount + ")";

                    // authenticate
                    if (PAWindowsAuthentication.AuthenticateUsername(job.UserAccount))
                    {
                        // OK continue!
                        result.Status = PAJobProcessingStage.Proceed;
                        result.Messages.Add(new JobMessage(message, PAJobMessageType.Response, PAJobMessageSource.Desktop));
                        // Authenticated jobs proceed and are re-evaluated.
                        return await ApplyRuleOnJobAsync(ruleService, job, desktopClient).ConfigureAwait(false) != null;
                    }
                    else
                    {
                        // not allowed
                        await SendBalloonAsync(job, desktopClient, message, BalloonIconType.Warning).ConfigureAwait(false);

                        // Failed authentication cancels with an ActiveDirectory cancellation
                        // reason.
                        result.Status = PAJobProcessingStage.Cancelled;
                        result.Messages.Add(new JobMessage(message, PAJobMessageType.Cancellation, PAJobMessageSource.Desktop, PAJobCancellationReason.ActiveDirectory));
                        return false;
                    }

                // Any other secure option, including NonSecure with notifications requested, ends
                // the interaction.
                default:
                    return false;
            }
        }

        /// <summary>
        /// For each message on the rule result's job, sends email alerts and net-sends where
        /// required, stores the message, and shows a balloon when desktop notifications are
        /// enabled. Returns the last message in the list, or null when the result, its job or its
        /// message list is null.
        /// </summary>
        private async Task<JobMessage> NotifyJobMessagesAsync(DesktopClientCommunicator desktopClient, ProcessJobResult processResult, DesktopJob job)
        {
            if (processResult != null && processResult.Job != null && processResult.Job.Messages != null)
            {
                // Walks the list from last to first, so the message returned at the end is the
                // first one handled.
                for (int i = processResult.Job.Messages.Count - 1; i >= 0; i--)
                {
                    //do something with the job messages
                    JobMessage jm = processResult.Job.Messages[i];

                    //Email notification Cancel/low balance/ Send email if required
                    await
                        AlertTools.NotifyEmailSubscribersIfRequired(jm, job.UserAccount, job.UserFullName, job.Destination, job.SpoolFileName, job.Comment).ConfigureAwait(false);

                    //Netsend if required
                    await NotifySendIfRequired(jm, job.UserAccount, job.Destination, job.SpoolFileName, job.Comment).ConfigureAwait(false);

                    // The insert returns a number; only a value above zero leads to the message
                    // being traced.
                    var result = _printerService.InsertJobMessage(jm);

                    if (result > 0)
                        Logger.Trace(jm.Message);

                    //display balloon at client
                    if (job.Settings.ShowDesktopNotifications)
                    {
                        if (job.Settings.IncludeMachineNameInNotifications)
                        {
                            await desktopClient.ShowMeBalloonAsync(job.UserAccount, String.Format("{0} - {1}", job.Destination, jm.Message), GetBalloonTypeFromSourceId(jm.SourceId)).ConfigureAwait(false);
                        }
                        else
                        {
                            await desktopClient.ShowMeBalloonAsync(job.UserAccount, jm.Message, GetBalloonTypeFromSourceId(jm.SourceId)).ConfigureAwait(false);
                        }
                    }
                }

                // An empty message list gives null here.
                return processResult.Job.Messages.LastOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Shows a balloon only when desktop notifications are enabled, prefixing "destination - "
        /// when machine names are included, the same format NotifyJobMessagesAsync uses.
        /// </summary>
        private async Task SendBalloonAsync(DesktopJob job, DesktopClientCommunicator desktopClient, string message, BalloonIconType balloonType)
        {
            if (job.Settings.ShowDesktopNotifications)
            {
                if (job.Settings.IncludeMachineNameInNotifications)
                {
                    await desktopClient.ShowMeBalloonAsync(job.UserAccount, String.Format("{0} - {1}", job.Destination, message), balloonType).ConfigureAwait(false);
                }
                else
                {
                    await desktopClient.ShowMeBalloonAsync(job.UserAccount, message, balloonType).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Merges a successful submission into the rule result: price and any job messages.
        /// result.Cost must already exist, since only its Price is assigned.
        /// </summary>
        private void SetSubmitResult(TrackJobRuleResults result, ProcessJobResult submitResult)
        {
            // A null submit result leaves the rule result unchanged.
            if (submitResult == null)
            {
                return;
            }
            if (submitResult.Job != null)
            {
                // Price is copied only when the server returned a cost object; otherwise the
                // existing price stays.
                if (submitResult.Job.Cost != null)
                    result.Cost.Price = submitResult.Job.Cost.Price;

                if (submitResult.Job.Messages != null && submitResult.Job.Messages.Count > 0)
                    result.Messages.AddRange(submitResult.Job.Messages);
            }
        }
    }
}
