/*
 * Wraps the job-release web API in async methods that share the Client, logger and NET_ERROR
 * members inherited from BaseAPIService. Each method builds a relative URL under api/releasejob
 * and sends one GET, PUT, POST or DELETE request. A 2xx response has its body read as an APIResult
 * envelope and returned as is. Any other status returns a new APIResult whose Error is the
 * response's reason phrase. Any exception is logged, shown in a message box when test mode is on,
 * and turned into an APIResult with Error set to NET_ERROR, so callers inspect Error instead of
 * catching.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ClientServices
{

    /// <summary>
    /// Declared abstract, so only a subclass can be instantiated; every method here is already
    /// implemented and follows the same three outcomes of parsed body, reason phrase or NET_ERROR.
    /// </summary>
    public abstract class BaseReleaseJobAPIService : BaseAPIService, IReleaseJobWebApiService
    {

        /// <summary>
        /// Sets nothing itself, so Client and logger must already be usable once the base
        /// constructor has run.
        /// </summary>
        public BaseReleaseJobAPIService() : base()
        {
        }


        /// <summary>
        /// Get count of jobs yet to be released by the user
        /// </summary>
        public async Task<APIResult<int>> GetReleaseJobCountForUserAsync()
        {
            // Of the methods here, only this one writes a debug entry before sending its request.
            logger.Debug("GetReleaseJobCountForUserAsync");
            try
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                HttpResponseMessage response = await Client.GetAsync("api/releasejob/count").ConfigureAwait(false);


                // Only 2xx statuses reach deserialization; the server's own Error field inside the
                // envelope is passed through unchanged.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<int>>();
                }

                // The body is not read on failure; a 404, for example, yields Error "Not Found"
                // and a default Result of 0.
                return new APIResult<int>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("GetReleaseJobCountForUserAsync : {0}", ex.Message);

                // In test mode a modal box shows the same message as the log and blocks this
                // method until it is dismissed.
                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("GetReleaseJobCountForUserAsync:" + ex.Message);

                // A separate NET_ERROR value lets callers tell transport or parsing failures apart
                // from HTTP status failures, which carry the reason phrase instead.
                return new APIResult<int>()
                {
                    Error = NET_ERROR
                };
            }
        }


        /// <summary>
        /// Get details of a job that a user can release to a queue
        /// </summary>
        public async Task<APIResult<SecureQueueJob>> GetReleasableJobForUserAndQueueAsync(int releaseToQueueId, int secureJobId)
        {
            try
            {
                // The path puts the queue before the job, so queue 5 and job 42 give
                // "api/releasejob/5/42"; the release PUT below uses the opposite order.
                HttpResponseMessage response = await Client.GetAsync("api/releasejob/" + releaseToQueueId + "/" + secureJobId).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<SecureQueueJob>>();
                }

                return new APIResult<SecureQueueJob>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("GetReleasableJobForUserAndQueueAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("GetReleasableJobForUserAndQueueAsync:" + ex.Message);

                return new APIResult<SecureQueueJob>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Get list of jobs yet to be released by the user
        /// </summary>
        public async Task<APIResult<ReleaseJobList>> GetReleasableJobsForUserAndQueueAsync(int releaseToQueueId, int pageSize = 0,
            int pageIndex = 0, bool sortAsc = false)
        {
            try
            {
                // The method has to add all three query parameters, because none of them is
                // appended conditionally.
                string url = "api/releasejob/list/" + releaseToQueueId;


                // A pageSize of zero or less sends an empty value, so the defaults on queue 3 give
                // "api/releasejob/list/3?pageSize=&pageIndex=0&sort=desc".
                url += "?pageSize=" + (pageSize > 0 ? pageSize.ToString() : "");
                // pageIndex is sent unchecked, so a negative value reaches the server as given;
                // pageSize 20, pageIndex 2 and sortAsc true give
                // "?pageSize=20&pageIndex=2&sort=asc".
                url += "&pageIndex=" + pageIndex;
                url += "&sort=" + (sortAsc ? "asc" : "desc");


                HttpResponseMessage response = await Client.GetAsync(url).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobList>>();
                }

                return new APIResult<ReleaseJobList>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("GetReleasableJobsForUserAndQueueAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("GetReleasableJobsForUserAndQueueAsync:" + ex.Message);

                return new APIResult<ReleaseJobList>()
                {
                    Error = NET_ERROR
                };
            }

        }

        /// <summary>
        /// Release a job to a queue
        /// </summary>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobForUserAsync(int secureJobId, int releaseToQueueId, bool ignoreCompatibility = false, bool sendReleaseNotification = false)
        {

            try
            {
                // bool.ToString gives "True" or "False", lowered to "true" or "false". Job 42 to
                // queue 5 with ignoreCompatibility set gives
                // "api/releasejob/42/5?ignoreCompatibility=true&sendReleaseNotification=false".
                // Here the job id comes first, and the PUT carries no body.
                HttpResponseMessage response = await Client.PutAsync("api/releasejob/" + secureJobId + "/" + releaseToQueueId +
                    "?ignoreCompatibility=" + ignoreCompatibility.ToString().ToLower() +
                    "&sendReleaseNotification=" + sendReleaseNotification.ToString().ToLower(),
                    null).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobResult>>();
                }

                return new APIResult<ReleaseJobResult>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("ReleaseJobForUserAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("ReleaseJobForUserAsync:" + ex.Message);

                return new APIResult<ReleaseJobResult>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Release jobs to a queue
        /// </summary>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobsForUserAsync(List<int> secureJobIds, int releaseToQueueId)
        {

            try
            {
                // The id list is serialized as the JSON request body, so [1, 2, 3] is sent as an
                // array and an empty list sends []. The queue is the only value in the path.
                HttpResponseMessage response = await Client.PostAsJsonAsync("api/releasejob/multiple/" + releaseToQueueId, secureJobIds).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobResult>>();
                }

                return new APIResult<ReleaseJobResult>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("ReleaseJobsForUserAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("ReleaseJobsForUserAsync:" + ex.Message);

                return new APIResult<ReleaseJobResult>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Release all jobs to a queue
        /// </summary>       
        public async Task<APIResult<ReleaseJobResult>> ReleaseAllJobsForUserAsync(int releaseToQueueId)
        {

            try
            {

                // The same PUT verb as the single-job release, but with just one path segment, the
                // queue id, and no body, so the server sees no job selection.
                HttpResponseMessage response = await Client.PutAsync($"api/releasejob/{releaseToQueueId}", null).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobResult>>();
                }

                return new APIResult<ReleaseJobResult>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("ReleaseAllJobsForUserAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("ReleaseAllJobsForUserAsync:" + ex.Message);

                return new APIResult<ReleaseJobResult>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Releases whatever the given release code identifies to the queue, through the "code"
        /// endpoint rather than the anonymous one used below.
        /// </summary>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobForCodeAsync(int releaseToQueueId,
            string releaseCode)
        {

            try
            {
                // The code travels inside ReleaseJobRequestObject in the JSON body instead of the
                // URL, so no escaping of the code string is needed here.
                var requestObj = new ReleaseJobRequestObject()
                {
                    ReleaseCodeValue = releaseCode
                };

                // The var response is the same HttpResponseMessage as in the other methods and is
                // checked the same way.
                var response = await Client.PostAsJsonAsync($"api/releasejob/code/{releaseToQueueId}", requestObj).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobResult>>();
                }

                return new APIResult<ReleaseJobResult>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("ReleaseJobForCodeAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("ReleaseJobForCodeAsync:" + ex.Message);

                return new APIResult<ReleaseJobResult>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Release anonymous service user job to a queue using a release code
        /// </summary>
        public async Task<APIResult<ReleaseJobResult>> AnonymousReleaseJobForCodeAsync(int releaseToQueueId,
            string releaseCode)
        {
            try
            {
                // The request body is built exactly as in ReleaseJobForCodeAsync; only the
                // endpoint path differs.
                var requestObj = new ReleaseJobRequestObject()
                {
                    ReleaseCodeValue = releaseCode
                };

                // The "anonymous" path segment is the sole difference from the code release above,
                // and the response handling is identical.
                var response = await Client.PostAsJsonAsync($"api/releasejob/anonymous/{releaseToQueueId}", requestObj).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult<ReleaseJobResult>>();
                }

                return new APIResult<ReleaseJobResult>()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("AnonymousReleaseJobForCodeAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("AnonymousReleaseJobForCodeAsync:" + ex.Message);

                return new APIResult<ReleaseJobResult>()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Delete a job by Id
        /// </summary>
        public async Task<APIResult> DeleteJobAsync(int jobId)
        {

            try
            {
                // Non-generic APIResult because no payload is expected back; the route shape
                // "api/releasejob/{id}" matches the single-job GET but uses DELETE.
                HttpResponseMessage response = await Client.DeleteAsync("api/releasejob/" + jobId).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    // A success body is still parsed, so a 2xx reply with a server-side Error is
                    // reported through that field.
                    return await response.Content.ReadAsAsync<APIResult>();
                }

                return new APIResult()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("DeleteJobAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("DeleteJobAsync:" + ex.Message);

                return new APIResult()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Delete jobs by list of Ids
        /// </summary>
        public async Task<APIResult> DeleteJobsAsync(List<int> jobIds)
        {

            try
            {
                // Bulk deletion uses POST to a "delete" path with the id list as a JSON array
                // body, not an HTTP DELETE.
                HttpResponseMessage response = await Client.PostAsJsonAsync("api/releasejob/delete", jobIds).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsAsync<APIResult>();
                }

                return new APIResult()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("DeleteJobsAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("DeleteJobsAsync:" + ex.Message);

                return new APIResult()
                {
                    Error = NET_ERROR
                };
            }
        }

        /// <summary>
        /// Delete all jobs of a user
        /// </summary>
        public async Task<APIResult> DeleteAllJobsForUserAsync()
        {

            try
            {

                // The literal "all" segment selects every job of the current user and takes no id
                // or body.
                HttpResponseMessage response = await Client.DeleteAsync("api/releasejob/all").ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    // As with the other deletes, success depends on both a 2xx status and an empty
                    // Error in the parsed envelope.
                    return await response.Content.ReadAsAsync<APIResult>();
                }

                return new APIResult()
                {
                    Error = response.ReasonPhrase
                };
            }
            catch (Exception ex)
            {
                logger.Error("DeleteAllJobsForUserAsync : {0}", ex.Message);

                if (App.IS_SERVICE_IN_TEST_MODE)
                    System.Windows.Forms.MessageBox.Show("DeleteAllJobsForUserAsync:" + ex.Message);

                // Returns the same NET_ERROR marker as every other method here, so callers can
                // handle all of them alike.
                return new APIResult()
                {
                    Error = NET_ERROR
                };
            }
        }
    }
}
