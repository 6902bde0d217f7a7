/*
 * Talks to the remote print server about spool jobs. It lists pending jobs by posting a payload
 * that carries a token, downloads a job's blob into a local file, and deletes a finished job first
 * from blob storage and then from the server queue. Each method reports failure through its return
 * value instead of throwing: null for the list, false for the download, and an ApiResponse with
 * Success false for the delete. The blob manager is fetched again from the inherited
 * AzureBlobManager factory on each call.
 */
using Newtonsoft.Json;
using NLog;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Responses;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class SpoolRequest : BaseRequest
    {
        #region Variables

        string _organizationKey;
        /// <summary>
        /// Static, so one logger is shared by every instance of this class.
        /// </summary>
        static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Properties

        public string OrganizationKey
        {
            get
            {
                return _organizationKey;
            }
            set { _organizationKey = value; }
        }

        #endregion

        #region Public methods

        public async Task<List<SpoolEntry>> GetJobsAsync(string token)
        {
            // Domain is joined to the path as it stands, with no slash added or removed, so Domain
            // must not end with a slash.
            string url = String.Concat(this.Domain, "/spool/list");

            Payload<List<SpoolEntry>> result = new Payload<List<SpoolEntry>>();
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The request payload carries only the header token; its body is left at whatever
                // the new Payload holds.
                result.Header.Token = token;

                var isSuccessStatusCode = false;
                try
                {
                    log.Info("Sending 'spool' request to the server.");
                    if (token == null)
                    {
                        log.Warn("No valid security token");
                    }
                    // The payload is sent as JSON by POST, and the reply is read back as the same
                    // Payload shape.
                    HttpResponseMessage response = await client.PostAsJsonAsync(url, result);
                    isSuccessStatusCode = response.IsSuccessStatusCode;
                    if (isSuccessStatusCode)
                    {
                        log.Info($"Request status returned Success:[{isSuccessStatusCode}]. Continue to process reply.");
                    }
                    else
                    {
                        string message;
                        if (!String.IsNullOrEmpty(response.ReasonPhrase))
                        {
                            message = $"Request to server isn't success. ReasonPhrase = {response.ReasonPhrase}.";
                        }
                        else
                        {
                            message = $"Request to server isn't success.";
                        }
                        log.Error(message);
                        if (response.ReasonPhrase.Contains("token"))
                        {
                            log.Warn($"Security token error:[{response.ReasonPhrase}]");
                        }
                        // A non-success status returns null, and so does any exception below, so
                        // callers get the same result for both.
                        return null;
                    }

                    Payload<List<SpoolEntry>> res_pr = await response.Content.ReadAsAsync<Payload<List<SpoolEntry>>>();
                    // The token in the returned header is replaced by fixed text; only the Body
                    // list reaches the caller.
                    if (res_pr != null) { res_pr.Header.Token = "user header token hidden"; }
                    return res_pr.Body;
                }
                catch (Exception ex)
                {
                    log.Error($"Unable to send spool request to server. Error = {ex.Message}");
                }
                return null;
            }
        }

        public async Task<bool> LoadJobPayloadAsync(string token, string blobName, bool isCompressed, string jobPath)
        {
            // Clearing first means ErrorMessages holds only what this call adds.
            ErrorMessages.ClearInfo();
            try
            {
                SpoolRequest lr = this;
                IAzureBlobManager blobManager = await (lr.AzureBlobManager());
                var blobData = await blobManager.Download(blobName);//run the download!
                byte[] unzipedBytes;
                // When isCompressed is true, the downloaded bytes go through
                // SpoolUtils.DecompressBytes; otherwise the written file is byte for byte the
                // blob.
                if (isCompressed)
                {
                    unzipedBytes = SpoolUtils.DecompressBytes(blobData);
                }
                else
                {
                    unzipedBytes = blobData; //Bytes are just passed straight through, no need to decompress
                }
                // File.WriteAllBytes creates the file at jobPath or replaces an existing one; the
                // directory must already exist, or the call throws and the method returns false.
                File.WriteAllBytes(jobPath, unzipedBytes);
                return true;
            }
            catch (Exception ex)
            {
                string message = $"Reading azure blob for spool job has failed. Error = {ex.Message}";
                ErrorMessages.AddInfo(message);
                log.Error(message);
            }
            return false;
        }

        public async Task<ApiResponse<string[]>> DeleteSpoolJobAsync(string token, string blobName, string spoolId, string popReceipt)
        {
            string[] reply = { $"Failed to delete spool job with ID = {spoolId}" };
            var fileDeletedFromBlob = false;
            try
            {
                SpoolRequest bmg = this;
                IAzureBlobManager blobManager = await bmg.AzureBlobManager();
                // The blob is deleted before the queue entry, and the queue is only touched when
                // the blob delete succeeds, so a failed blob delete leaves the queue entry in
                // place.
                fileDeletedFromBlob = await blobManager.Delete(blobName);
                if (fileDeletedFromBlob)
                {
                    var boxDeletedFromQueue = await bmg.tems.DeleteSpoolJobAsync(token, spoolId, popReceipt);
                    if (boxDeletedFromQueue.Success)
                    {
                        // On success Response is not set, so it stays null; only the failure
                        // results carry the reply text with the spool ID.
                        return new ApiResponse<string[]>
                        {
                            Success = true,
                            ErrorMessages = boxDeletedFromQueue.ErrorMessages
                        };
                    }
                    else
                    {
                        return new ApiResponse<string[]>
                        {
                            Response = reply,
                            Success = false,
                            ErrorMessages = boxDeletedFromQueue.ErrorMessages
                        };
                    }
                }
                else
                {
                    return new ApiResponse<string[]>
                    {
                        Success = false,
                        Response = reply,
                        ErrorMessages = new string[] { "Failed to delete file from azure blob storage." }
                    };
                }
            }
            catch (Exception ex)
            {
                string message = $"Unable to delete spool job on server. Error = {ex.Message}.";
                log.Error(message);
                return new ApiResponse<string[]>
                {
                    Response = reply,
                    Success = false,
                    ErrorMessages = new string[] { $"{message}" }
                };
            }
        }

        #endregion
    }
}
