namespace BrareTra.RALNOTEC.ClientServices
{
    #region Namespaces

    using BrareTra.RALNOTEC.Models;
    using BrareTra.RALNOTEC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;

    #endregion Namespaces

    /// <summary>
    /// Service for interacting with release job endpoints
    /// </summary>
    public abstract class BaseReleaseJobAPIService : BaseAPIService, IReleaseJobWebApiService
    {
        /// <summary>
        /// Holds the singleton instance of the service for use in the session
        /// </summary>
        private static BaseReleaseJobAPIService instance;

        protected BaseReleaseJobAPIService(string uri)
            : base(uri)
        {
        }

        #region Interface methods

        /// <summary>
        /// Gets the count of the jobs releasable to the queue that this pullprint user has access to.
        /// </summary>
        /// <returns>Returns the count of releasable jobs for the current user in the APIResult.</returns>
        public async Task<APIResult<int>> GetReleaseJobCountForUserAsync()
        {
            // string.Format with no arguments still parses the template, so a literal brace in
            // GetJobQueueCount would throw a FormatException.
            var r = new HttpRequestMessage(HttpMethod.Get, string.Format(Endpoints.GetJobQueueCount));
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // Failures leave HadError unset and carry only an ErrorMessage. A null server
                // message falls back to the localized resource text, so callers always get some
                // message to show.
                return new APIResult<int>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.Job_ERROR_GetJobQueueCount
                };
            }

            int count;
            // The count endpoint returns a bare number as text. Any body that does not parse as an
            // Int32, including empty, decimal or out-of-range values, is treated as a failure, not
            // as zero.
            if (!int.TryParse(response.ReturnValue, out count))
            {
                // Unparsable bodies reuse the generic queue-count error text, so the server's raw
                // response is not shown to the user.
                return new APIResult<int>
                {
                    ErrorMessage = Resources.Resources.Job_ERROR_GetJobQueueCount
                };
            }

            // HadError is set to false explicitly on every success path, so callers can branch on
            // it without inspecting ReturnValue.
            return new APIResult<int>
            {
                HadError = false,
                ReturnValue = count
            };
        }

        /// <summary>
        /// Gets a single job releasable to the queue for the current logged on user.
        /// </summary>
        /// <returns>Returns the releasable job in the APIResult.</returns>
        public async Task<APIResult<SecureQueueJob>> GetReleasableJobForUserAndQueueAsync(int releaseToQueueId, int secureJobId)
        {
            // The GetJobById template takes the queue ID as argument {0} and the job ID as {1},
            // which is the reverse of the parameter order in this method.
            var r = new HttpRequestMessage(HttpMethod.Get, string.Format(Endpoints.GetJobById, releaseToQueueId, secureJobId));
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                return new APIResult<SecureQueueJob>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.Job_ERROR_GetReleasableJob
                };
            }

            // With NullValueHandling.Ignore, JSON nulls leave model properties at their
            // constructor or default values instead of overwriting them with null.
            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            // Neither the reader nor the StringReader is disposed. A null ReturnValue makes the
            // StringReader constructor throw, and an empty body deserializes to null, which is
            // still reported as a success.
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // deserialize the result to the model to return
            return new APIResult<SecureQueueJob>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<SecureQueueJob>(reader)
            };
        }

        /// <summary>
        /// Gets the list of jobs releasable to the specified queue for the current logged on user.
        /// </summary>
        /// <param name="releaseToQueueId">ID of the queue to get releasable jobs for, - 1 for all</param>
        /// <param name="pageSize">The amount of jobs to return, 0 for all</param>
        /// <param name="pageIndex">The page of job results to return</param>
        /// <param name="sortAsc">
        /// Sort order specifier
        /// true - sort in ascending order
        /// false - sort in descending order
        /// </param>
        /// <returns>APIResult containing releasable job list for the queue</returns>
        public async Task<APIResult<ReleaseJobList>> GetReleasableJobsForUserAndQueueAsync(int releaseToQueueId, int pageSize = 0, int pageIndex = 0, bool sortAsc = false)
        {
            // Build the request
            var r = new HttpRequestMessage(HttpMethod.Get, string.Format(Endpoints.GetReleasableJobList, releaseToQueueId.ToString(), pageSize.ToString(), pageIndex.ToString(), sortAsc.ToString()));

            // Send it
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // Paging and sort values are formatted with ToString(), so sortAsc is sent as
                // "True" or "False". The server must accept those casings.
                return new APIResult<ReleaseJobList>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.Job_ERROR_GetReleasableJobs
                };
            }

            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // deserialize the result to the model to return
            return new APIResult<ReleaseJobList>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<ReleaseJobList>(reader)
            };
        }

        /// <summary>
        /// Releases a single job to a queue for the current logged on user.
        /// </summary>
        /// <param name="secureJobId">ID of job to release</param>
        /// <param name="releaseToQueueId">ID of the queue to release job to</param>
        /// <returns>ReleaseJobResult APIResult containing the sequeceguid and result</returns>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobForUserAsync(int secureJobId, int releaseToQueueId, bool ignoreCompatibility = false, bool sendReleaseNotification = false)
        {
            // Build the request
            var uri = string.Format(Endpoints.ReleaseJob, secureJobId.ToString(), releaseToQueueId.ToString(), ignoreCompatibility.ToString());
            // The notification flag is appended after formatting, to the query the ReleaseJob
            // endpoint template already starts.
            if (sendReleaseNotification)
            {
                uri = string.Concat(uri, '&', "sendNotification=true");
            }
            else
            {
                uri = string.Concat(uri, '&', "sendNotification=false");
            }
            var r = new HttpRequestMessage(HttpMethod.Post, uri);

            // Send it
            var response = await this.SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // Release failures are logged before being returned, unlike the query and delete
                // methods, which return failures silently.
                this.logger.Error("Release job error: {0}", response.ErrorMessage);

                // Release errors fall back to the generic ApplicationError text, not to a
                // job-specific message.
                return new APIResult<ReleaseJobResult>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            // A null ReturnValue on a successful response makes the StringReader constructor throw
            // an ArgumentNullException, which escapes this method instead of being returned as an
            // APIResult error.
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // Return the parsed response data
            return new APIResult<ReleaseJobResult>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<ReleaseJobResult>(reader)
            };
        }

        /// <summary>
        /// Releases multiple jobs to a queue for the current logged on user.
        /// </summary>
        /// <param name="secureJobIds">ID of jobs to release</param>
        /// <param name="releaseToQueueId">ID of the queue to release job to</param>
        /// <returns>ReleaseJobResult APIResult containing the sequenceguid and result</returns>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobsForUserAsync(System.Collections.Generic.List<int> secureJobIds, int releaseToQueueId)
        {
            // Build the request
            var r = new HttpRequestMessage(HttpMethod.Post, string.Format(Endpoints.ReleaseJobs, releaseToQueueId.ToString()))
            {
                // The job IDs are sent as a JSON array body such as [12,15,20]. A null list
                // serializes to the literal null, and an empty list is sent as [] without any
                // local check.
                Content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(secureJobIds), System.Text.Encoding.UTF8, "application/json")
            };

            // Send it
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // The error is logged even when ErrorMessage is null, in which case NLog writes an
                // empty value into the message.
                this.logger.Error("Releasing multiple jobs error: {0}", response.ErrorMessage);
                return new APIResult<ReleaseJobResult>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            // JsonConvert is used here with default settings, so unlike the other release methods,
            // JSON nulls do overwrite property values.
            var parsedResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<ReleaseJobResult>(response.ReturnValue);
            // Return the parsed response data
            return new APIResult<ReleaseJobResult>
            {
                HadError = false,
                ReturnValue = parsedResponse
            };
        }

        /// <summary>
        /// Releases all available jobs for the user
        /// </summary>
        /// <param name="releaseToQueueId">ID of the queue to release jobs to</param>
        public async Task<APIResult<ReleaseJobResult>> ReleaseAllJobsForUserAsync(int releaseToQueueId)
        {
            // This uses GET for an operation that releases jobs, so intermediaries that retry or
            // prefetch GET requests could repeat the release.
            var r = new HttpRequestMessage(HttpMethod.Post, string.Format(Endpoints.ReleaseAllJobsForUserAsync, releaseToQueueId.ToString()));

            var response = await SendAsync(r).ConfigureAwait(false);

            if (!response.Success)
            {
                this.logger.Error("Release all job error: {0}", response.ErrorMessage);
                return new APIResult<ReleaseJobResult>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // Return the parsed response data
            return new APIResult<ReleaseJobResult>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<ReleaseJobResult>(reader)
            };
        }

        /// <summary>
        /// Given a release code, will get a SecureQueue and then attempt to release the job.
        /// </summary>
        /// <param name="releaseToQueueId">ID of the release queue to send a job to</param>
        /// <param name="releaseCode">Release code for the job to release</param>
        public async Task<APIResult<ReleaseJobResult>> ReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode)
        {
            // The release code is inserted into the URL unescaped. A code containing '/', '?', '#'
            // or '&' would change the path or the query string.
            var r = new HttpRequestMessage(HttpMethod.Post, string.Format(Endpoints.ReleaseJobForCode, releaseCode, releaseToQueueId.ToString()));
            var response = await SendAsync(r).ConfigureAwait(false);

            if (!response.Success)
            {
                // The log line holds only the server message, not the release code, so codes are
                // not written to the log.
                this.logger.Error("Release job for code error: {0}", response.ErrorMessage);
                return new APIResult<ReleaseJobResult>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // Return the parsed response data
            return new APIResult<ReleaseJobResult>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<ReleaseJobResult>(reader)
            };
        }

        /// <summary>
        /// Given a release code, release the job to the anonymous release queue
        /// </summary>
        /// <param name="releaseToQueueId">ID of the release queue to release to</param>
        /// <param name="releaseCode">Release code valid for the release queue</param>
        /// <returns>APIResult containing the release job result</returns>
        public async Task<APIResult<ReleaseJobResult>> AnonymousReleaseJobForCodeAsync(int releaseToQueueId, string releaseCode)
        {
            // The anonymous endpoint uses the same argument order as ReleaseJobForCode: code
            // first, queue ID second.
            var r = new HttpRequestMessage(HttpMethod.Post, string.Format(Endpoints.AnonymousReleaseJobForCode, releaseCode, releaseToQueueId.ToString()));
            var response = await SendAsync(r).ConfigureAwait(false);

            if (!response.Success)
            {
                // Anonymous failures are logged under their own message so they can be told apart
                // from signed-in code releases.
                this.logger.Error("Release anonymous job for code error: {0}", response.ErrorMessage);
                return new APIResult<ReleaseJobResult>
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            var serializer = new Newtonsoft.Json.JsonSerializer
            {
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
            };
            var reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(response.ReturnValue));

            // Return the parsed response data
            return new APIResult<ReleaseJobResult>
            {
                HadError = false,
                ReturnValue = serializer.Deserialize<ReleaseJobResult>(reader)
            };
        }

        /// <summary>
        /// Deletes a job pending release
        /// </summary>
        /// <param name="jobId">ID of the job to delete</param>
        /// <returns>APIResult indicating success of the operation</returns>
        public async Task<APIResult> DeleteJobAsync(int jobId)
        {
            // Build the request
            var r = new HttpRequestMessage(HttpMethod.Delete, string.Format(Endpoints.DeleteJob, jobId.ToString()));

            // Send it
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // Delete results carry no payload. Callers should check only HadError and
                // ErrorMessage.
                return new APIResult
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            return new APIResult
            {
                HadError = false
            };
        }

        /// <summary>
        /// Deletes a list of jobs pending release
        /// </summary>
        /// <param name="jobIds">List of job ids to delete jobs for</param>
        public async Task<APIResult> DeleteJobsAsync(System.Collections.Generic.List<int> jobIds)
        {
            // Build the request
            var r = new HttpRequestMessage(HttpMethod.Post, string.Format(Endpoints.DeleteJobs))
            {
                Content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jobIds), System.Text.Encoding.UTF8, "application/json")
            };

            // Send it
            var response = await SendAsync(r).ConfigureAwait(false);

            // An explicit error was returned
            if (!response.Success)
            {
                // The bulk delete is sent as a POST with a JSON array body, because the body of a
                // DELETE request is not reliably carried.
                return new APIResult
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            return new APIResult
            {
                HadError = false
            };
        }


        /// <summary>
        /// Deletes all pending jobs for the user
        /// </summary>
        public async Task<APIResult> DeleteAllJobsForUserAsync()
        {
            // Build the request
            var r = new HttpRequestMessage(HttpMethod.Delete, Endpoints.DeleteAllJobsForUser);

            // Send it
            var response = await SendAsync(r).ConfigureAwait(false);

            // Some error condition was reached
            if (!response.Success)
            {
                // A failure to delete all jobs falls back to the generic application error text.
                return new APIResult
                {
                    ErrorMessage = response.ErrorMessage ?? Resources.Resources.ApplicationError
                };
            }

            // A successful result does not confirm that any job actually existed to be deleted.
            return new APIResult()
            {
                HadError = false
            };
        }

        #endregion Interface methods
    }
}
