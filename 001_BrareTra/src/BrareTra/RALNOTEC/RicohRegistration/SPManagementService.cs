/*
 * Talks to a device's service-program management endpoint over HTTP: it pings the endpoint, reads
 * a batch of service-program values and writes a batch back. Each read and write posts a multipart
 * form that starts with the configured device ID. A command, a count and per-item fields keyed by
 * a zero-based index follow. A write first reads the same items and copies each item's data type
 * and endianness from that read into its own form. Response fields are looked up by name and
 * turned into read or write result objects. HTTP and interpretation failures are logged in detail
 * but returned to the caller as error results carrying a generic resource message.
 */
using Newtonsoft.Json;
using Ninject;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.RicohRegistration.Models;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    /// <summary>
    /// Provides an interface for using the SP management interface of a device.
    /// This class uses singleton design pattern.
    /// </summary>
    internal class SPManagementService : BaseService
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Each object gets its own random identifier when it is constructed.
        /// </summary>
        private readonly string _instanceId = Guid.NewGuid().ToString();
        internal static SPManagementService Instance;
        #region Singleton implementation

        /// <summary>
        /// Pings the SP management service.
        /// </summary>
        /// <returns>A task of the API result of the call.</returns>
        public async Task<APIResult> Ping()
        {
            // Log calls throughout are guarded by level checks, so message strings, including
            // interpolated ones, are only built when that level is enabled.
            if (Logger.IsDebugEnabled) { Logger.Debug(nameof(Ping) + " called"); }
            // Only a 204 No Content status counts as reaching the service, so even a 200 OK from
            // this GET is treated as a failure.
            using (var request = new HttpRequestMessage(HttpMethod.Get, Settings.SPManagementURL))
            using (var response = await HttpClient.SendAsync(request))
            {
                if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    if (Logger.IsDebugEnabled) { Logger.Debug(nameof(Ping) + ": reached service"); }
                    return APIResult.CreateSuccessResult;
                }
                // Any other status, including other 2xx codes, is logged and turned into an error
                // result with the ping-failed message.
                Logger.Error("SP management service returned error while pinging: {0}", response.StatusCode);
                return APIResult
                    .CreateErrorResult(RALNOTEC.Resources.Controls.RicohRegistration.Service.PingFailedErrorMessagePartial);
            }
        }

        /// <summary>
        /// Reads the collection of service programs from the device.
        /// </summary>
        /// <param name="readCollection">The collection of service programs to read.</param>
        /// <returns>The result of the read.</returns>
        public async Task<APIResult<ServiceProgramReadResult>> Read(ServiceProgramReadCollection readCollection)
        {
            if (Logger.IsTraceEnabled) { Logger.Trace(nameof(Read) + " called"); }
            // The using block disposes the form and all parts added to it once the request has
            // completed.
            using (var content = CreateStandardMultipartContent())
            {
                content.Add(CreateStringContent(ParameterValues.COMMAND_READ), ParameterNames.COMMAND);
                content.Add(CreateStringContent(readCollection.Count.ToString()), ParameterNames.COUNT);
                // For a collection of two items, the form carries sp-command=read, sp-count=2, sp0
                // and sp1, each holding that item's ToString text.
                for (int i = 0; i < readCollection.Count; ++i)
                {
                    content.Add(CreateStringContent(readCollection[i].ToString()), string.Format(ParameterNames.MAIN_IDENTIFIER_FORMAT, i));
                }
                using (var request = new HttpRequestMessage(HttpMethod.Post, Settings.SPManagementURL) { Content = content })
                using (var response = await HttpClient.SendAsync(request))
                {
                    // Only 200 OK is accepted, and the response body is not read when the status
                    // differs.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            Logger.Error(
                                "SP management service returned error while reading: {0}",
                                response.StatusCode);
                        }

                        return
                            APIResult<ServiceProgramReadResult>.CreateErrorResult(
                                RALNOTEC.Resources.Controls.RicohRegistration.Service
                                    .ReadRequestFailedErrorMessagePartial);
                    }
                    // The read collection tells the interpretation how many data and endian fields
                    // to look up and which data type each item has.
                    var result = await InterpretResponse(response.Content, readCollection);
                    if (!result.WasSuccessful)
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            Logger.Error(
                                $"{nameof(SPManagementService)} has encountered an error: {result.GeneralError}");
                        }

                        // The caller receives only the generic message, while the specific
                        // GeneralError goes to the log.
                        return APIResult<ServiceProgramReadResult>
                            .CreateErrorResult(RALNOTEC.Resources.Controls.RicohRegistration.Service.GenericErrorMessagePartial);
                    }
                    return APIResult<ServiceProgramReadResult>.CreateSuccessResult(result);
                }
            }
        }
        /// <summary>
        /// Writes the collection of service programs to the device.
        /// </summary>
        /// <param name="writeCollection">The collection of service programs to write.</param>
        /// <returns>The result of the write.</returns>
        public async Task<APIResult<ServiceProgramWriteResult>> Write(ServiceProgramWriteCollection writeCollection)
        {
            if (Logger.IsTraceEnabled) { Logger.Trace(nameof(Write) + " called"); }
            // The write begins with a read of the same items, whose result supplies each item's
            // data type and endianness. If that read fails, no write form is posted at all.
            var readRequestResult = await Read(ServiceProgramReadCollection.FromWriteCollection(writeCollection));
            if (!readRequestResult.WasSuccessful)
            {
                if (Logger.IsErrorEnabled)
                {
                    Logger.Error(
                        $"{nameof(SPManagementService)} has encountered an error in write-read-part: {readRequestResult.GeneralError}");
                }

                return APIResult<ServiceProgramWriteResult>.CreateErrorResult(RALNOTEC.Resources.Controls.RicohRegistration.Service.GenericErrorMessagePartial);
            }
            using (var content = CreateStandardMultipartContent())
            {
                content.Add(CreateStringContent(ParameterValues.COMMAND_WRITE), ParameterNames.COMMAND);
                content.Add(CreateStringContent(writeCollection.Count.ToString()), ParameterNames.COUNT);
                // This is built the same way as the collection given to the earlier read. As a
                // result, index i here, in the read result and in writeCollection all refer to the
                // same item.
                var readCollection = ServiceProgramReadCollection.FromWriteCollection(writeCollection);
                for (int i = 0; i < writeCollection.Count; ++i)
                {
                    content.Add(CreateStringContent(readCollection[i].ToString()), string.Format(ParameterNames.MAIN_IDENTIFIER_FORMAT, i));
                    content.Add(CreateStringContent(writeCollection[i].ToString()), string.Format(ParameterNames.DATA_FORMAT, i));
                    // Type and endianness come from the read response rather than from the write
                    // collection. For example, an item that read back as big-endian is sent with
                    // endian0=big.
                    content.Add(CreateStringContent(readRequestResult.Result[i].DataType.ToString()), string.Format(ParameterNames.TYPE_FORMAT, i));
                    content.Add(CreateStringContent(readRequestResult.Result[i].IsBigEndian ? ParameterValues.ENDIAN_BIG : ParameterValues.ENDIAN_LITTLE), string.Format(ParameterNames.ENDIAN_FORMAT, i));
                }
                using (var request = new HttpRequestMessage(HttpMethod.Post, Settings.SPManagementURL) { Content = content })
                using (var response = await HttpClient.SendAsync(request))
                {
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            Logger.Error(
                                "SP management service returned error while writing: {0}",
                                response.StatusCode);
                        }

                        return
                            APIResult<ServiceProgramWriteResult>.CreateErrorResult(
                                RALNOTEC.Resources.Controls.RicohRegistration.Service
                                    .WriteRequestFailedErrorMessagePartial);
                    }
                    // The read result is passed along so that each confirmed item can be paired
                    // with the read-result entry at the same index.
                    var result = await InterpretWriteResponse(response.Content, readRequestResult.Result, writeCollection);

                    if (!result.WasSuccessful)
                    {
                        if (Logger.IsErrorEnabled)
                        {
                            Logger.Error(
                                $"{nameof(SPManagementService)} has encountered an error: {result.GeneralError}");
                        }

                        return APIResult<ServiceProgramWriteResult>
                            .CreateErrorResult(RALNOTEC.Resources.Controls.RicohRegistration.Service.GenericErrorMessagePartial);
                    }
                    return APIResult<ServiceProgramWriteResult>.CreateSuccessResult(result);
                }
            }
        }

        /// <summary>
        /// Creates the standard multipart form data content that is included
        /// in all calls to the device.
        /// </summary>
        /// <returns>The content container.</returns>
        private MultipartFormDataContent CreateStandardMultipartContent()
        {
            // Every request form starts with the device ID part, and callers add their command
            // fields after it.
            var content = new MultipartFormDataContent();
            content.Add(CreateStringContent(Settings.DeviceId), ParameterNames.DEVICE_ID);
            return content;
        }

        /// <summary>
        /// Creates string content with the default encoding.
        /// </summary>
        /// <param name="value">The string value to use.</param>
        /// <returns>The content container.</returns>
        private StringContent CreateStringContent(string value)
        {
            // Encoding.ASCII replaces any character outside ASCII with '?', so values are sent as
            // plain ASCII text.
            return new StringContent(value, Encoding.ASCII);
        }

        /// <summary>
        /// Interprets the response from the read command.
        /// </summary>
        /// <param name="response">The response to interpret.</param>
        /// <param name="readCollection">The collection of service programs read.</param>
        /// <returns>An object containing the values the service programs were set to.</returns>
        private async Task<ServiceProgramReadResult> InterpretResponse(HttpContent response, ServiceProgramReadCollection readCollection)
        {
            // The parsed values are then looked up by field name, such as data0 or endian0.
            var values = await ParseResponse(response);

            var result = new ServiceProgramReadResult();
            for (var i = 0; i < readCollection.Count; ++i)
            {
                var dataValue = values[string.Format(ParameterNames.DATA_FORMAT, i)];
                // The data type is taken from the requested item, not from the response.
                var type = readCollection[i].DataType;
                // A case-insensitive match with "big" gives true; any other value, including
                // "little", is treated as little-endian.
                var isBigEndian = values[string.Format(ParameterNames.ENDIAN_FORMAT, i)]
                                    .Equals(ParameterValues.ENDIAN_BIG, StringComparison.OrdinalIgnoreCase);
                // Entries are added in index order, so result entry i matches readCollection[i],
                // and Write depends on this alignment.
                result.AddDataValue(dataValue, type, isBigEndian);
            }
            return result;
        }

        /// <summary>
        /// Interprets the response from the write command.
        /// </summary>
        /// <param name="response">The response to interpret.</param>
        /// <param name="readResult">The result of the read call.</param>
        /// <param name="writeCollection">The collection of objects to write.</param>
        /// <returns>An object containing the values the service programs were set to.</returns>
        private async Task<ServiceProgramWriteResult> InterpretWriteResponse(
            HttpContent response,
            ServiceProgramReadResult readResult,
            ServiceProgramWriteCollection writeCollection)
        {
            var values = await ParseResponse(response);
            var result = new ServiceProgramWriteResult();
            for (var i = 0; i < writeCollection.Count; ++i)
            {
                // In a write response the data{i} field holds each item's status, which is
                // compared case-insensitively with "success".
                var successValue = values[string.Format(ParameterNames.DATA_FORMAT, i)];
                if (!successValue.Equals(ParameterValues.DATA_WRITE_RESULT_SUCCESS, StringComparison.OrdinalIgnoreCase))
                {
                    if (Logger.IsInfoEnabled)
                        Logger.Info($"write confirmation failed for {writeCollection[i]}");
                    // A failed item is recorded as a WriteConfirmationFailed error along with the
                    // full set of response values. The loop then continues, so every item gets
                    // either an error or a success entry.
                    result.AddError(new ServiceProgramWriteError(writeCollection[i], ValidationErrorType.WriteConfirmationFailed, string.Empty, values));
                }
                else
                {
                    if (Logger.IsTraceEnabled)
                        Logger.Trace($"write confirmation succeeded for {writeCollection[i]}");
                    // A success pairs the written item with the read-result entry at the same
                    // index and with the response values.
                    result.AddResult(new ServiceProgramWriteSuccess(writeCollection[i],
                                                                    readResult[i],
                                                                    values));
                }
            }
            return result;
        }
        #endregion

        #region Helper classes
        /// <summary>
        /// Defines parameters names for the endpoint.
        /// </summary>
        internal static class ParameterNames
        {
            public const string ACL = "acl";
            public const string COMMAND = "sp-command";
            public const string COUNT = "sp-count";
            public const string DEVICE_ID = "deviceID";
            /// <summary>
            /// {0} is replaced by the zero-based item index through string.Format, so item 3 uses
            /// sp3, data3, type3 and endian3.
            /// </summary>
            public const string MAIN_IDENTIFIER_FORMAT = "sp{0}";
            public const string SUB_IDENTIFIER_FORMAT = "spsub{0}";
            public const string DATA_FORMAT = "data{0}";
            public const string TYPE_FORMAT = "type{0}";
            public const string ENDIAN_FORMAT = "endian{0}";
            public const string ENDIAN = "endian";
        }
        /// <summary>
        /// Defines paramater values for the endpoint.
        /// </summary>
        internal static class ParameterValues
        {
            /// <summary>
            /// These are the values of the sp-command field, and they select between the read and
            /// write operations.
            /// </summary>
            public const string COMMAND_READ = "read";
            public const string COMMAND_WRITE = "write";
            public const string DATA_WRITE_RESPONSE_TAG = "response";
            /// <summary>
            /// This is compared case-insensitively against each data{i} field of a write response.
            /// </summary>
            public const string DATA_WRITE_RESULT_SUCCESS = "success";
            public const string DATA_WRITE_RESPONSE_OK = "OK";
            /// <summary>
            /// These endianness strings are sent in write forms, while reads only test for
            /// ENDIAN_BIG.
            /// </summary>
            public const string ENDIAN_BIG = "big";
            public const string ENDIAN_LITTLE = "little";
        }
        #endregion
    }
}
