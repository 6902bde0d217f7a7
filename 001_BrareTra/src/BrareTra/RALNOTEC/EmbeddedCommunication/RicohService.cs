/*
 * Installs, verifies and removes two embedded SmartSDK packages, HD and SC, on a networked
 * multifunction device. Package metadata comes from nested cab archives under a redistributable
 * folder: GetPackageInfo extracts the outer cab, then each inner cab, and deserializes its Package
 * XML to get the version and the start and stop orders. Register and Unregister each resolve both
 * packages first. They then open one DeviceService and run it through package loads, a
 * service-program write and read-back checks against the device's services XML. After each package
 * load, WaitForSmartSdk polls SSDK LIST over telnet until the device stops reporting busy. Most
 * steps copy their validation errors into the caller's result and return at once.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using System.IO;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.EmbeddedCommunication.Models;
using BrareTra.RALNOTEC.RicohRegistration.Models;
using System.Threading;
using System.IO.Compression;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrareTra.RALNOTEC.EmbeddedCommunication {
  public partial class RicohService : IRicohService {

    #region Static
    private static readonly NLog.ILogger _logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Static slot that Register fills with the instance doing the registration, once the initial
    /// report settings have been read.
    /// </summary>
    private static RicohService _instance;
    #endregion

    #region Helpers
    /// <summary>
    /// Pulls serial from device current package file
    /// </summary>
    /// <param name="regInfo">MFP device info</param>
    /// <returns></returns>
    public async Task<RicohInfoResult> GetSerialNumber(RicohRegInfo regInfo) {
      // Starts in its default state and leaves along exactly one path: copied validation errors, a
      // failure mark, or success with the device serial.
      var result = new RicohInfoResult();

      if (regInfo == null) throw new ArgumentNullException("Registration info is required.");

      // The device service is disposed when the block ends, after the package overview call has
      // completed.
      using (var service = new RicohRegistration.DeviceService(regInfo)) {
        // A default CancellationToken can never be cancelled, so this call runs until the device
        // service itself completes or fails.
        var response = await service.GetSmartSDKPackageOverview(new CancellationToken());
        // Validation errors from the device call are copied into the result, and no serial is
        // returned.
        if (response.HasValidationErrors) response.AddToResults(ref result);
        else {
          // An empty expected serial skips the comparison and accepts whatever the device reports.
          // Otherwise both sides are lowercased, so "ab12" and "AB12" count as a match.
          if (!string.IsNullOrEmpty(regInfo.SerialNumber) && regInfo.SerialNumber.ToLower() != response.Data.SerialNumber.ToLower()) {
            //bah! Serial didn't match!
            result.MarkAsFailed($"Package serial number [{response.Data.SerialNumber}] on device does not match expected serial number [{regInfo.SerialNumber}]");
          } else {
            // The device's serial is returned rather than the expected one, so the device's own
            // casing is kept.
            result.MarkAsSuccess();
            result.SerialNumber = response.Data.SerialNumber;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Discovers connected werver package info
    /// </summary>
    /// <param name="redistributablePath">Physical location of cab file</param>
    /// <param name="packageName">MFP package name</param>
    /// <returns></returns>
    public RicohPackageInfo GetPackageInfo(string redistributablePath, string packageName) {
      // Replaced outright when a package XML deserializes, so the returned object is whatever the
      // last inner cab produced.
      var result = new RicohPackageInfo();

      //Extract zip files
      var cabPath = Path.Combine(redistributablePath, $"{packageName}.cab");
      // Only <packageName>.cab directly under the redistributable folder is looked for; subfolders
      // are not searched.
      if (!File.Exists(cabPath)) result.MarkAsFailed($"Package {cabPath} is missing, please correct and restart this process.");
      else {
        // Extract is an extension that yields a directory path, and the next line checks that the
        // path exists before it is used.
        var cabTempDir = cabPath.Extract();
        if (!Directory.Exists(cabTempDir)) result.MarkAsFailed($"Package {cabTempDir} is missing, please correct and restart this process.");
        else {
          var tempDir = new DirectoryInfo(cabTempDir);
          // Clearing only the Hidden bit with AND-NOT keeps every other attribute the folder
          // already had.
          tempDir.Attributes &= ~FileAttributes.Hidden;

          // Inner archives are taken only from the top of the extracted folder, because GetFiles
          // without a search option does not recurse.
          var cabFiles = tempDir.GetFiles("*.cab");
          if (cabFiles == null || cabFiles.Any() == false) result.MarkAsFailed($"Invalid archive in {cabTempDir}, please correct and restart this process.");
          else {
            // Each inner cab is processed in turn. A failure is marked on the current result
            // object, but a later successful deserialize replaces that object, so with several
            // inner cabs the last one decides the outcome.
            foreach (var cabFile in cabFiles) {
              var cabTempDir2 = cabFile.FullName.Extract();
              if (!Directory.Exists(cabTempDir2)) result.MarkAsFailed($"Path {cabTempDir2} not found, please resolve this issue and restart the process.");
              else {
                var tempDir2 = new DirectoryInfo(cabTempDir2);
                tempDir2.Attributes &= ~FileAttributes.Hidden;

                // Matches names starting with "Package." and keeps the first whose extension
                // lowercases to .xml, so Package.XML is found too. Other Package.* files are
                // ignored.
                var packageMeta = tempDir2.GetFiles("Package.*", SearchOption.TopDirectoryOnly).FirstOrDefault(f => f.Extension.ToLower() == ".xml");
                if (packageMeta == null) result.MarkAsFailed($"Unable to find extracted package definition file in path {cabTempDir2}, please correct and restart this process.");
                else {
                  // Deserialize returns either the parsed package or null. Null is turned into a
                  // fresh failed object, so callers always receive a non-null result.
                  result = RicohPackageInfo.Deserialize(packageMeta.FullName);
                  if (result == null) {
                    result = new RicohPackageInfo();
                    result.MarkAsFailed($"Couldn't load package file at path {packageMeta}, please correct and restart this process.");
                  } else {
                    result.MarkAsSuccess();

                    // FileName, FileInfo and FilePath all point at the inner cab. Register and
                    // Unregister later hand that file to the device.
                    result.FileName = cabFile.Name;
                    result.FileInfo = cabFile;
                    result.FilePath = Path.GetDirectoryName(cabFile.FullName);

                    // The device-side name is built only when the XML carries a version: version
                    // 2.1 turns packageName into packageName_2.1. Without a version,
                    // DevicePackageName keeps its default.
                    if (!string.IsNullOrEmpty(result.Version)) result.DevicePackageName = $"{packageName}_{result.Version}";
                  };
                };
              };
            };
          };
        };
      };
      return result;
    }
    #endregion

    #region Registration
    /// <summary>
    /// Register connected device
    /// </summary>
    /// <param name="regInfo"></param>
    /// <param name="clientServicesUrl">Client services url</param>
    /// <returns></returns>
    public async Task<RicohRegResult> Register(RicohRegInfo regInfo, string clientServicesUrl, string redistributablePath) {
      // Collects the failures of each step; the method returns it as soon as a step reports
      // errors.
      var valid = new RicohRegResult();
      if (regInfo == null) throw new ArgumentNullException("Registration info is required.");

      //See that payload items are in order 
      var hdPkgInfo = this.GetPackageInfo(redistributablePath, RicohPackageName.HD.ToName());
      // The HD package is resolved first, and SC is looked at only once HD has resolved without
      // errors.
      if(hdPkgInfo.HasValidationErrors) {
        hdPkgInfo.AddToResults(ref valid);
        return valid;
      }
      var scPkgInfo = this.GetPackageInfo(redistributablePath, RicohPackageName.SC.ToName());
      if (scPkgInfo.HasValidationErrors) {
        scPkgInfo.AddToResults(ref valid);
        return valid;
      }

      //Get actual device package name(s)
      var hdPkgName = hdPkgInfo.DevicePackageName;
      var hdPkgPath = Path.Combine(hdPkgInfo.FilePath, hdPkgInfo.FileName);
      var scPkgName = scPkgInfo.DevicePackageName;
      var scPkgPath = Path.Combine(scPkgInfo.FilePath, scPkgInfo.FileName);
      // Both file checks run before the single return below, so one call can report two missing
      // files.
      if (File.Exists(hdPkgPath) == false) valid.MarkAsFailed($"Package file ({hdPkgPath}) is missing, please correct this and try again.");
      if (File.Exists(scPkgPath) == false) valid.MarkAsFailed($"Package file ({scPkgPath}) is missing, please correct this and try again.");
      if (valid.HasValidationErrors) return valid;

      using (var deviceService = new RicohRegistration.DeviceService(regInfo)) {

        //Get device information
        if (string.IsNullOrEmpty(clientServicesUrl)) clientServicesUrl = deviceService.Settings.ClientServicesURL;
        var deviceOverview = new APIResult<DeviceInformation>();
        // The overview taken here, before any package is deleted or loaded, is the one
        // ValidateDeviceSettings inspects near the end.
        deviceOverview = await deviceService.GetDeviceOverview();
        if (deviceOverview.HasValidationErrors) {
          deviceOverview.AddToResults(ref valid);
          return valid;
        }

        //Get current report setting
        LogEvent(regInfo.MfpGuid.Value, $"Getting embedded logging settings.");
        // This first read captures the report settings as they were before the service program is
        // written.
        var reportSetting = await deviceService.GetReportSetting();
        if (reportSetting.HasValidationErrors) {
          reportSetting.AddToResults(ref valid);
          return valid;
        } else {
          LogEvent(regInfo.MfpGuid.Value, $"Successfully retrieved embedded logging settings...\r\nEnabled: [{reportSetting.Data.IsEnabled}]\r\nService Url: [{reportSetting.Data.ServiceUrl}]\r\nLog level: [{reportSetting.Data.Level}]\r\nDebounce: [{reportSetting.Data.Debounce}]");
        }

        _instance = this;
        // Kept in its own variable because reportSetting is reassigned by the verification read
        // further down. The level and debounce written back to the device come from this earlier
        // snapshot.
        ReportSetting thisReportSetting = reportSetting.Data;

        //Using Telnet 1. SSDK > Delete (hd_pkg_name)
        LogEvent(regInfo.MfpGuid.Value, $"Clearing existing {hdPkgName} package payload.");
        // Old copies of both packages are removed by name over telnet before loading, HD first and
        // then SC. Any telnet error stops registration.
        var commandResponse = await deviceService.SendTelnetCommand($"SSDK DELETE \"{hdPkgName}\"");
        if (commandResponse.HasValidationErrors) {
          commandResponse.AddToResults(ref valid);
          return valid;
        }

        //Using Telnet 2. SSDK > Delete (Redist SC Name)
        LogEvent(regInfo.MfpGuid.Value, $"Clearing existing {scPkgName} package payload.");
        var deleteResponse = await deviceService.SendTelnetCommand($"SSDK DELETE \"{scPkgName}\"");
        if (deleteResponse.HasValidationErrors) {
          deleteResponse.AddToResults(ref valid);
          return valid;
        }

        //Load SSDK package hd
        LogEvent(regInfo.MfpGuid.Value, $"Loading {hdPkgName} package payload.");
        // The HD load and its wait finish before SC is loaded. WaitForSmartSdk blocks for up to
        // about four minutes while the device reports busy.
        var hdResponse = await deviceService.SmartSDK(hdPkgPath);
        var hdResult = new ValidateResult();
        // Load and wait failures are recorded in hdResult, which is separate from valid, so they
        // do not end the registration here.
        if (hdResponse.HasValidationErrors) hdResponse.AddToResults(ref hdResult);
        else {
          var request = await this.WaitForSmartSdk(deviceService);
          if (request == false) hdResult.MarkAsFailed($"Timed out waiting for SmartSDK load query process.");
        };

        //Load SSDK package sc
        LogEvent(regInfo.MfpGuid.Value, $"Loading {scPkgName} package payload.");
        var scResponse = await deviceService.SmartSDK(scPkgPath);
        var scResult = new ValidateResult();
        if (scResponse.HasValidationErrors) scResponse.AddToResults(ref scResult);
        else { 
          var request = await this.WaitForSmartSdk(deviceService);
          if (request == false) scResult.MarkAsFailed($"Timed out waiting for SmartSDK load query process.");
        };

        LogEvent(regInfo.MfpGuid.Value, $"Writing service program entries.");
        // All entries go to the device in one call under program code 854201. Device - Enable
        // follows regInfo.Enabled, so true writes "1" and false writes "0"; every other value is
        // fixed.
        var serviceProgramResult = await deviceService.SetServiceProgram("854201", new System.Collections.Generic.List<RicohRegistration.Models.ServiceProgramWriteInfo>() {
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "0", Enable = true,  IsSystemOnly = false,  Name = "Report Setting", ProgramValue = "Download"},

          //Object Properties > Device
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "1", Enable = true,  IsSystemOnly = false,  Name = "Device - Enable", ProgramValue = regInfo.Enabled? "1": "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "02-03", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Time of Life", ProgramValue = "7" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "04-08", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Ordinary Color",  ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "09-10", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Ordinary Color Rate",  ProgramValue = "1" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "11-15", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Ordinary Black & White",  ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "16-17", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Ordinary Black & White Rate", ProgramValue = "1" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "18-22", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Fine Color", ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "23-24", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Fine Color Rate", ProgramValue = "3" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "25-29", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Fine Black & White", ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "30-31", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Image Size Fine Black & White Rate", ProgramValue = "3" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "32-33", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Size Conversion",  ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "34-39", Enable = true,  IsSystemOnly = false,  Name = "Device - Used Size Conversion Color", ProgramValue = "16" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "40", Enable = true,  IsSystemOnly = false,  Name = "Device - Maximum Number of Awakenings",  ProgramValue = "40" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "41-64", Enable = true,  IsSystemOnly = false,  Name = "Device - Network Error Retry Time", ProgramValue = "3" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "65", Enable = true,  IsSystemOnly = false,  Name = "Device - Always Request Feedback",  ProgramValue = "0" },
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "66-98", Enable = true,  IsSystemOnly = false,  Name = "Device - Always Request Feedback Date/Time", ProgramValue = "0" },

          //Object Properties > Service
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "1", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 1", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "2", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 2", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "3", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 3", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "4", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 4", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "5", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 5", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "6", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 6", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "7", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 7", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "8", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 8", ProgramValue = "1"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "55", Enable = true,  IsSystemOnly = false,  Name = "Service - Maximum Data Size", ProgramValue = "160"}
        });
        // A failed write stops here. Otherwise the report settings are read again to confirm what
        // the device now holds.
        if (serviceProgramResult.HasValidationErrors) {
          serviceProgramResult.AddToResults(ref valid);
          return valid;
        } else {
          LogEvent(regInfo.MfpGuid.Value, $"Verifying current settings.");
          reportSetting = await deviceService.GetReportSetting();

          if (reportSetting.HasValidationErrors) {
            reportSetting.AddToResults(ref valid);
            return valid;
          }

          // Required to parse down the settings to actual values
          var apiResult = new ValidateResult();
          // All four checks run and collect their errors before any return. IsEnabled must equal
          // regInfo.Enabled, ServiceUrl must equal the resolved clientServicesUrl, Level must
          // print as Normal and Debounce as 0.
          if (reportSetting.Data.IsEnabled != regInfo.Enabled) apiResult.AddError("Status setting doesn't match expected state.", ValidationErrorType.DataInvalid);
          if (reportSetting.Data.ServiceUrl != clientServicesUrl) apiResult.AddError("ClientServicesUrl setting doesn't match expected state.", ValidationErrorType.DataInvalid);
          if (reportSetting.Data.Level.ToString() != "Normal") apiResult.AddError("Level setting doesn't match expected state.", ValidationErrorType.DataInvalid);
          if (reportSetting.Data.Debounce.ToString() != "0") apiResult.AddError("NumberValue of Fetch Attempts setting doesn't match expected state.", ValidationErrorType.DataInvalid);

          if (apiResult.HasValidationErrors) {
            apiResult.AddToResults(ref valid);
            return valid;
          }

          //Validate services file in "entitlements.xml"
          LogEvent(regInfo.MfpGuid.Value, $"Verifying service registration.");

          // The services XML fetched here feeds both start/stop order checks below.
          var servicesResponse = await deviceService.GetServiceDetails();
          if (servicesResponse.HasValidationErrors) {
            servicesResponse.AddToResults(ref valid);
            return valid;
          } else {
            var xml = servicesResponse.Data;
            // When the initial device overview fails the legacy-log or report checks, the level
            // and debounce from the pre-write snapshot are written back, level first. If either
            // write fails, registration ends.
            if (this.ValidateDeviceSettings(deviceOverview.Data, hdPkgName, scPkgName, thisReportSetting.Level, thisReportSetting.Debounce) == false) {
              var servicesEventLogLevelResponse = await deviceService.SetServiceEventLogLevel(thisReportSetting.Level);
              if (servicesEventLogLevelResponse.HasValidationErrors) {
                servicesEventLogLevelResponse.AddToResults(ref valid);
                return valid;
              }

              var servicesEventLogDebounceResponse = await deviceService.SetServiceEventLogDebounce(thisReportSetting.Debounce);
              if (servicesEventLogDebounceResponse.HasValidationErrors) {
                servicesEventLogDebounceResponse.AddToResults(ref valid);
                return valid;
              }
            }
            // HD is located with the index lookup and SC with the start/stop lookup. Each is
            // compared against the start and stop orders from its own package XML.
            if (this.ValidateServiceIndex(xml, hdPkgName, hdPkgInfo.IntStartOrder, hdPkgInfo.IntStopOrder) == false) {
              valid.MarkAsFailed($"Couldn't decipher the services schema, correct then try again");
              return valid;
            }
            if (this.ValidateServiceStartStop(xml, scPkgName, scPkgInfo.IntStartOrder, scPkgInfo.IntStopOrder) == false) {
              valid.MarkAsFailed($"Couldn't decipher the services schema, correct then try again");
              return valid;
            }
          };
        }
      };

      // Reached only when every step that returns early has passed.
      valid.MarkAsSuccess();
      return valid;
    }

    /// <summary>
    /// Unregister from all services
    /// </summary>
    /// <param name="regInfo"></param>
    /// <param name="installedProductId">AID extracted from services.xml file (previous uninstallation guid)</param>
    /// <returns></returns>
    public async Task<ValidateResult> Unregister(RicohRegInfo regInfo, string installedProductId, string redistributablePath) {
      // Gathers failures in the same way as Register, returning at the first step that reports
      // errors.
      var result = new ValidateResult();
      if (regInfo == null) throw new ArgumentNullException("Registration info is required.");

      //See that payload items are in order 
      var hdPkgInfo = this.GetPackageInfo(redistributablePath, RicohPackageName.HD.ToName());
      if (hdPkgInfo.HasValidationErrors) {
        hdPkgInfo.AddToResults(ref result);
        return result;
      }
      var scPkgInfo = this.GetPackageInfo(redistributablePath, RicohPackageName.SC.ToName());
      if (scPkgInfo.HasValidationErrors) {
        scPkgInfo.AddToResults(ref result);
        return result;
      }

      //Get actual device package name(s)
      var hdPkgName = hdPkgInfo.DevicePackageName;
      // The cab files are passed to the device through FileInfo.FullName rather than through a
      // rebuilt path.
      var scPkgName = scPkgInfo.DevicePackageName;

      using (var deviceService = new RicohRegistration.DeviceService(regInfo)) {
        //Unregister service
        LogEvent(regInfo.MfpGuid.Value, $"Clearing out existing SS services information.");

        //Load SSDK package hd
        LogEvent(regInfo.MfpGuid.Value, $"Loading {hdPkgName} package payload.");
        // Both packages are loaded again before removal, each followed by the same busy-wait. Load
        // outcomes land in hdResult and scResult rather than in result.
        var hdResponse = await deviceService.SmartSDK(hdPkgInfo.FileInfo.FullName);
        var hdResult = new ValidateResult();
        if (hdResponse.HasValidationErrors) hdResponse.AddToResults(ref hdResult);
        else {
          var query = await this.WaitForSmartSdk(deviceService);
          if (query == false) hdResult.MarkAsFailed($"Timed out waiting for SmartSDK load query process.");
        };

        //Load SSDK package sc
        LogEvent(regInfo.MfpGuid.Value, $"Loading {scPkgName} package payload.");
        var scResponse = await deviceService.SmartSDK(scPkgInfo.FileInfo.FullName);
        var scResult = new ValidateResult();
        if (scResponse.HasValidationErrors) scResponse.AddToResults(ref scResult);
        else {
          var request = await this.WaitForSmartSdk(deviceService);
          if (request == false) scResult.MarkAsFailed($"Timed out waiting for SmartSDK load query process.");
        };

        LogEvent(regInfo.MfpGuid.Value, $"Writing service program entries.");
        // This shorter list writes "0" to Device - Enable and to the eight Support Convert
        // entries. The remaining Device entries and Maximum Data Size are not part of this call.
        var serviceProgramResult = await deviceService.SetServiceProgram("854201", new System.Collections.Generic.List<RicohRegistration.Models.ServiceProgramWriteInfo>() {
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "0", Enable = true,  IsSystemOnly = false,  Name = "Report Setting", ProgramValue = "Download"},
          
          //Object Properties > Device
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "1", Enable = true,  IsSystemOnly = false,  Name = "Device - Enable", ProgramValue = "0" },

          //Object Properties > Service
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "1", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 1", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "2", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 2", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "3", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 3", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "4", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 4", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "5", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 5", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "6", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 6", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "7", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 7", ProgramValue = "0"},
          new RicohRegistration.Models.ServiceProgramWriteInfo{ BitValue = "8", Enable = true,  IsSystemOnly = false,  Name = "Service - Support Convert 8", ProgramValue = "0"}
        });
        if (serviceProgramResult.HasValidationErrors) {
          serviceProgramResult.AddToResults(ref result);
          return result;
        }

        //Validate services file in "entitlements.xml"
        LogEvent(regInfo.MfpGuid.Value, $"Verifying service registration.");
        var servicesResponse = await deviceService.GetServiceDetails();
        if (servicesResponse.HasValidationErrors) {
          servicesResponse.AddToResults(ref result);
          return result;
        } else {
          var xml = servicesResponse.Data;

          //SC
          if (this.ValidateServiceIndex(xml, scPkgName, scPkgInfo.IntStartOrder, scPkgInfo.IntStopOrder) == false) {
            result.MarkAsFailed($"Couldn't decipher the services schema, correct then try again");
            return result;
          }

          //HD
          if (this.ValidateServiceStartStop(xml, hdPkgName, hdPkgInfo.IntStartOrder, hdPkgInfo.IntStopOrder) == false) {
            result.MarkAsFailed($"Couldn't decipher the services schema, correct then try again");
            return result;
          }

          // Applications are deleted only after both order checks pass, HD before SC. A failed HD
          // delete returns before the SC delete is attempted.
          var deleteResultHD = await deviceService.DeleteApplication(hdPkgName);
          if (deleteResultHD.HasValidationErrors) {
            deleteResultHD.AddToResults(ref result);
            return result;
          }

          var deleteResultSC = await deviceService.DeleteApplication(scPkgName);
          if (deleteResultSC.HasValidationErrors) {
            deleteResultSC.AddToResults(ref result);
            return result;
          }
        }

        //Remove certificate
        LogEvent(regInfo.MfpGuid.Value, $"Clearing MFP client certificates.");
        // Certificate update is the final device step, reached only after both deletes succeed.
        await deviceService.UpdateCertificates();
      };

      result.MarkAsSuccess();
      return result;
    }
    #endregion

    #region Convenience methods
    /// <summary>
    /// Returns the HD package's base name, without the version suffix that DevicePackageName adds.
    /// </summary>
    private string GetHdPackageName() {
      return RicohPackageName.HD.ToName();
    }

    /// <summary>
    /// Returns true only when both legacy log strings on the device are non-empty and, if both
    /// package names appear among the embedded packages, the device's report level and debounce
    /// equal the supplied values. If either package is absent, the report comparison is skipped.
    /// Error messages stay in the local result, and only the bool is returned.
    /// </summary>
    private bool ValidateDeviceSettings(BrareTra.RALNOTEC.RicohRegistration.Models.DeviceInformation deviceOverview, string hdPkgName, string scPkgName, RicohEmbeddedLogLevel ReportLevel, int ReportDebounce) {
      var valid = new ValidateResult();

      if (string.IsNullOrEmpty(deviceOverview.DeviceSetting.LegacyLogLevel)) {
        valid.AddError("Legacy log level not set, manually enable and try again.", ValidationErrorType.DataInvalid);
      }
      if (string.IsNullOrEmpty(deviceOverview.DeviceSetting.LegacyLogDebounce)) {
        valid.AddError($"Legacy log debounce not set, manually enable and try again.", ValidationErrorType.DataInvalid);
      }

      if (deviceOverview.EmbeddedPackages.Select(x => x.Name).Contains(hdPkgName) && deviceOverview.EmbeddedPackages.Select(x => x.Name).Contains(scPkgName)) {
        //Must be the same as set in the reporting feature profile set in registration
        var registeredReportLevel = deviceOverview.ReportSetting.Level;
        if (registeredReportLevel != ReportLevel) valid.AddError($"Registered report level [{registeredReportLevel}] did not match configured value [{ReportLevel}], please correct this on the device and restart this process.", ValidationErrorType.DataInvalid);

        var registeredReportDebounce = deviceOverview.ReportSetting.Debounce;
        if (registeredReportDebounce != ReportDebounce) valid.AddError($"Registered report debounce [{registeredReportDebounce}] did not match configured value [{ReportDebounce}], please correct this on the device and restart this process.", ValidationErrorType.DataInvalid);
      }
      return valid.HasValidationErrors == false;
    }

    /// <summary>
    /// Finds the package's service entry through FindServiceIndex. A missing entry, or a StartOrder
    /// or StopOrder that differs from the package XML, gives false. Both orders are compared, so
    /// one call can find two mismatches, but only the bool reaches the caller.
    /// </summary>
    private bool ValidateServiceIndex(XDocument xml, string packageName, int expectedStart, int expectedStop) {
      var service = xml.FindServiceIndex(packageName);
      var valid = new ValidateResult();
      if (service == null) valid.AddError($"Service definition [{packageName}], registration validation failed, please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
      else {
        if (service.StartOrder != expectedStart) valid.AddError($"Service definition [{packageName}] StartOrder expected [{expectedStart}] value found [{service.StartOrder}], please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
        if (service.StopOrder != expectedStop) valid.AddError($"Service definition [{packageName}] StopOrder expected [{expectedStop}] value found [{service.StopOrder}], please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
      }

      return valid.HasValidationErrors == false;
    }

    /// <summary>
    /// Same comparison as ValidateServiceIndex, except the entry is found through
    /// FindServiceByStartStop.
    /// </summary>
    private bool ValidateServiceStartStop(XDocument xml, string packageName, int expectedStart, int expectedStop) {
      var service = xml.FindServiceByStartStop(packageName);
      var valid = new ValidateResult();
      if (service == null) valid.AddError($"Service definition [{packageName}], registration validation failed, please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
      else {
        if (service.StartOrder != expectedStart) valid.AddError($"Service definition {packageName} (StartOrder expected [{expectedStart}] value found [ {service.StartOrder}] ), please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
        if (service.StopOrder != expectedStop) valid.AddError($"Service definition {packageName} (StopOrder expected [{expectedStop}] value found [ {service.StopOrder}] ), please resolve this issue then restart this process.", ValidationErrorType.DataInvalid);
      }
      return valid.HasValidationErrors == false;
    }

    /// <summary>
    /// Giving this about 4 minutes to run
    /// </summary>
    /// <param name="service"></param>
    /// <returns></returns>
    private async Task<bool> WaitForSmartSdk(RicohRegistration.DeviceService service) {
      // Loop flag: stays true while the device is busy and turns false once a usable SSDK LIST
      // reply arrives, which is also what the method returns.
      var query = true;
      var processStarted = DateTime.Now;
      var retry = this.GetHdPackageName();
      // The reply is expected to echo this command, which is how a finished listing is told apart
      // from other output.
      var command = $"SSDK LIST";
      while (query) {
        //Check for busy status
        var busy = false;
        // A failed send, a null reply, a busy banner or a reply without the echoed command each
        // count as busy.
        var reply = await service.SendTelnetCommand(command);
        // Each pass re-checks the new reply.
        if (reply.Success) {
          if (reply.Data != null) {
            // Lowercasing before the split makes the busy check case-insensitive. Only the first
            // line is compared with the busy text, and it must match exactly.
            var llines = reply.Data.ToLower().Split('\n');

            if (llines[0] == "sdk is busy") busy = true;
            else if (reply.Data?.ToLower().Contains(command.ToLower()) == false) busy = true;
            else query = false;
          } else busy = true;
        } else busy = true;

        // A busy reply pauses 60000 ms, one minute, before the next poll; a finished listing skips
        // the pause. After four such pauses the elapsed time reaches four minutes, and the check
        // after this delay returns false.
        if (busy) await Task.Delay(1000 * 60);

        //Break if the command is taking too long to run
        if (query && DateTime.Now.Subtract(processStarted).Minutes >= 4) return false;
      }

      // Always true at this point, since the loop exits normally only once query turns false; a
      // timeout returns false from inside the loop.
      return query == false;
    }
    #endregion
  }
}
