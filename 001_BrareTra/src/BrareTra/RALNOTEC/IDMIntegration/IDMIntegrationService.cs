/*
 * Manages the link between local printers and the IDM web API: it stores upload settings,
 * registers the device, and uploads the local printer list. Registration checks the credentials,
 * calls the web API, and stores the returned token and client details. Uploading depends on that
 * stored registration, which becomes the web API client's connection info. The printers are
 * converted and serialized as gzip-compressed JSON into memory, optionally copied as a .gz file,
 * and then sent with the device list. Settings, the token, schedules and status are read and
 * written through base-class helpers and repositories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Tasks;
using BrareTra.Common.Exceptions;

namespace BrareTra.RALNOTEC.IDMIntegration
{
    public class IDMIntegrationService : BasePATaskService, IIDMIntegrationService
    {
        #region services

        /// <summary>
        /// Web API client, either supplied by the internal constructor or created lazily by
        /// GetWebApiService; it is kept so that connection info set on it stays in place for later
        /// calls.
        /// </summary>
        private IIDMIntegrationWebApiService call;

        #endregion

        #region constructors
        public IDMIntegrationService()
            : base(null, null)
        {
            
        }

        public IDMIntegrationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            
        }
        internal IDMIntegrationService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, IIDMIntegrationWebApiService webApiService)
            : base(unitOfWorkFactory, repositoryFactory)
        {
            this.call = webApiService;
        }


        #endregion

        #region IIDMIntegrationService Implementation
        public LocalDeviceUpload GetLocalDeviceSettings()
        {
            return this.FillRegistration
                (new LocalDeviceUpload
                {
                    UploadPath = this.GetUploadPath(),
                    UploadCompressedPath = this.GetUploadCompressedPath(),
                    UploadFilePrefix = this.GetUploadFilePrefix(),
                });
        }
        
        public PATaskStatus GetLastStatus()
        {
            return this.GetLastTaskStatus();
        }

        /// <summary>
        /// Errors collected in res stop the save, so a blank UploadPath stores nothing. On success
        /// a fresh, error-free result is returned, and a null prefix falls back to
        /// BaseFilenamePrefix.
        /// </summary>
        public ValidateResult UpdateLocalDeviceSettings(LocalDeviceUpload settings)
        {
            //- Validate settings
            var res = new ValidateResult();
            if (settings.UploadPath.IsNullOrWhiteSpace())
            {
                res.AddError(nameof(settings.UploadPath), "Upload Path can't be empty");
            }
            this.ValidateUploadPath(settings.UploadPath);
            this.ValidateUploadCompressedPath(settings.UploadCompressedPath);
            if (!res.Validated)
            {
                return res;
            }
            this.SetUploadPath(settings.UploadPath);
            this.SetUploadCompressedPath(settings.UploadCompressedPath);
            this.SetUploadFilePrefix(settings.UploadFilePrefix ?? BaseFilenamePrefix);
            return new ValidateResult();
        }

        public PATaskSchedule GetLocalDeviceSchedule()
        {
            // Prefers a schedule in the Scheduled state for this task system, then the newest by
            // DtAdded, and otherwise a new one with Normal repeat.
            var schedule = base.Repository<PATaskSchedule>().FirstOrDefault(t => t.State == TaskState.Scheduled && t.TaskSystem == this.GetTaskSystem());
            if(schedule == null)
            {
                schedule = base.Repository<PATaskSchedule>().Where(t => t.TaskSystem == this.GetTaskSystem()).OrderByDescending(t => t.DtAdded).FirstOrDefault() ?? new PATaskSchedule { RepeatType = PADateTimeRepeatType.Normal };
            }

            // Maps the stored repeat types back to their editable forms: Scheduled becomes Normal
            // and ScheduledMonthly becomes Monthly; any other value is kept.
            schedule.RepeatType = schedule.RepeatType == PADateTimeRepeatType.Scheduled ? PADateTimeRepeatType.Normal :
                                    schedule.RepeatType == PADateTimeRepeatType.ScheduledMonthly ? PADateTimeRepeatType.Monthly : schedule.RepeatType;
            return schedule;
        }

        public async Task<ValidateResult> RegisterAsync(string idmLogin, string idmPassword, string idmActivationKey, string clientLocation)
        {
            var result = new ValidateResult();
            // Each field is checked before returning, so the caller sees every missing field at
            // once; clientLocation is not checked and is stored as given.
            if (idmLogin.IsNullOrWhiteSpace())
            {
                result.AddError(nameof(idmLogin), "Login is required", ValidationErrorType.Error);
            }
            if (idmPassword.IsNullOrWhiteSpace())
            {
                result.AddError(nameof(idmPassword), "Password is required", ValidationErrorType.Error);
            }
            if (idmActivationKey.IsNullOrWhiteSpace())
            {
                result.AddError(nameof(idmActivationKey), "Activation Key is required", ValidationErrorType.Error);
            }
            if (!result.Validated)
            {
                return result;
            }

            var callResult = await this.GetWebApiService().RegisterAsync(new RegisterRequest
            {
                Login = idmLogin.Trim(),
                Password = idmPassword.Trim(),
                Key = idmActivationKey.Trim()
            }).ConfigureAwait(false);
            // On a failed call nothing is saved, so any earlier registration and token stay as
            // they were.
            if (callResult.Failed)
            {
                result.AddError(nameof(RegisterRequest), callResult.ErrorMessage);
                return result;
            }
            this.SaveToken(callResult.Value.Token);
            this.SaveRegistration(new LocalDeviceUpload
            {
                FullName = callResult.Value.Client,
                Source = callResult.Value.Source,
                ClientLocation = clientLocation
            });

            return result;
        }

        public ValidateResult UnRegister()
        {
            this.ClearRegistration();
            return new ValidateResult();
        }

        /// <summary>
        /// The checks run in order (registration, printers, upload directory) and the first failure
        /// returns with TotalUploaded still 0. The count is set only after the web API accepts the
        /// upload.
        /// </summary>
        public async Task<UploadDeviceResult> UploadLocalDevicesAsync()
        {
            var result = new UploadDeviceResult();
            var taskId = Guid.NewGuid();
            result.TotalUploaded = 0;

            var settings = this.GetRegistration();
            if (settings == null)
            {
                result.AddError(nameof(IDMIntegrationService), "Registration required");
                return result;
            }
            // Passes the saved registration to the client before any web API call in this method.
            this.GetWebApiService().ConnectionInfo = settings;
             
            List<IDMLocalPrinter> printers = this.ConvertPrinters(this.GetLocalPrinters().Printers);
            if(printers.IsNullOrEmpty())
            {
                result.AddError(nameof(UploadDevicesRequest.Devices), "No devices found");
                return result;
            }

            var uploadPathDir = this.GetUploadDirectory();
            if (!uploadPathDir.Exists)
            {
                result.AddError(nameof(LocalDeviceUpload.UploadPath), $"Directory does not exist : {uploadPathDir.FullName}");
                return result;
            }
            
            // Only the file name is used later, to name the .gz copy: the prefix is followed by a
            // minute-resolution timestamp, with .json swapped for .gz.
            var filename = Path.Combine(uploadPathDir.FullName, $"{settings.UploadFilePrefix}{DateTime.Now.ToString("yyMMddHHmm")}.json");

            using (var stream = new MemoryStream())
            using (var writer = new GZipStream(stream, CompressionMode.Compress, true))
            using (var swriter = new StreamWriter(writer))
            using (var textWriter = new JsonTextWriter(swriter))
            {
                this.SerializeDevices(textWriter, printers);
                // Closing here rather than at the end of the using block finishes the compressed
                // payload before it is read.
                textWriter.Close();

                // The upload source defaults to the same timestamp text and is replaced only when
                // a compressed copy is written.
                var uploadSource = DateTime.Now.ToString("yyMMddHHmm");
                if (settings.UploadCompressedPath.IsNotNullOrWhiteSpace())
                {
                    using (var stream1 = File.OpenWrite(Path.Combine(settings.UploadCompressedPath, Path.GetFileName(filename).Replace(".json", ".gz"))))
                    {
                        // The writers and GZip were closed above, so the memory stream already
                        // holds the full compressed payload.
                        // Rewinds so the copy starts at the first compressed byte; the stream is
                        // left at its end after the copy.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.CopyTo(stream1);
                        await stream.FlushAsync().ConfigureAwait(false);
                    }

                    uploadSource = @"Channel\Automation"; //- Set Automation to process compressed file
                }

                // Rewinds again because the copy above, if it ran, left the position at the end;
                // the upload must read from the first byte.
                stream.Seek(0, SeekOrigin.Begin);
                var uploadRes = await this.GetWebApiService().UploadDevicesAsync(new UploadDevicesRequest
                {
                    TaskId = taskId,
                    Devices = printers,
                    Source = uploadSource
                }, stream).ConfigureAwait(false);
                if (uploadRes.Failed)
                {
                    result.AddError(nameof(UploadDevicesRequest.Devices), uploadRes.ErrorMessage);
                    return result;
                }
                result.TotalUploaded = printers.Count;
                return result;
            }
        }
        #endregion

        #region helpers

        /// <summary>
        /// Creates the default client only once, so public constructors get a real client on first
        /// use and tests can inject one.
        /// </summary>
        private IIDMIntegrationWebApiService GetWebApiService()
        {
            return this.call ?? (this.call = new IDMIntegrationWebApi());
        }


        /// <summary>
        /// A null or empty source yields an empty list, which the caller reports as "No devices
        /// found".
        /// </summary>
        private List<IDMLocalPrinter> ConvertPrinters(List<Printer> sourcePrinters)
        {
            var printers = new List<IDMLocalPrinter>();
            if(sourcePrinters.IsNullOrEmpty())
            {
                return printers;
            }
            foreach (var item in sourcePrinters)
            {
                // The source Model value fills ModelName and also both FullName and Model of the
                // nested IDMModel.
                printers.Add(new IDMLocalPrinter
                {
                    Name = item.Name,
                    Location = item.Location,
                    PortName = item.Port,
                    Hostname = item.MachineName,
                    ComputerDN = item.ComputerDN,
                    ModelName = item.Model,
                    Model = new IDMModel
                    {
                        Manufacturer = item.Vendor,
                        FullName = item.Model,
                        Model = item.Model
                    },
                    Network = item.Network,
                    ShareName = item.ShareName,
                    OriginId = item.OriginId
                });
            }
            return printers;
        }
        #endregion
    }
}
