/*
 * Carries the state of the embedded-copier edit form and fills it from a stored copier.
 * EditViewModel adds device, type, profile, serial-number, report-as and release-queue properties
 * to EmbeddedViewModel, whose inherited members are also set here. EmbeddedMapper keeps the five
 * services passed to its second constructor and uses them in MapToModel to load choice lists and
 * the queue name. MapToModel therefore needs that constructor, because with the parameterless one
 * the service fields stay null. Data flows from the EmbeddedCopier and its Profile, HardwareInfo,
 * AddressInfo and DeleteInfo into the view model.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Common.Helper;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Embedded.Resources;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using BrareTra.RALNOTEC.Common;
using System.Web;

using AutoMapper;
using BrareTra.RALNOTEC.Web.ViewModels.Reports;
using System.Transactions;

using BrareTra.RALNOTEC.Embedded.Managers;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Integration.Config;
using BrareTra.RALNOTEC.Web.Helpers;
using System.Net.NetworkInformation;
using BrareTra.RALNOTEC.Common.Helper.Xml;

using LanguageId = PrintManager.Administration.Embedded.Resources.Enumeration.EmbeddedConfigurationLanguage;
using AuthType = PrintManager.Administration.Embedded.Resources.Enumeration.EmbeddedConfigurationAuthenticationType;

#endregion

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    public class EditViewModel : EmbeddedViewModel
    {
        private int _deviceId;

        private PACopierType _type;
        private int _profileId;
        private List<SelectListItem> _profileList;
        private String _name;
        /// <summary>
        /// When true, MapToModel takes SerialNumber from the copier's hardware info instead of the
        /// stored serial number.
        /// </summary>
        private bool _autoSerialNumber;
        private String _serialNumber;
        /// <summary>
        /// Selected id for the ReportAsPrinter list. MapToModel sets it from MapToPrinterId and may
        /// replace it with the first hosted device.
        /// </summary>
        private int _reportAsPrinter;
        private List<SelectListItem> _reportAsPrinters;

        /// <summary>
        /// Selected id for the ReportAsUser list, which MapToModel sets from MapToUserId.
        /// </summary>
        private int _reportAsUser;
        private List<SelectListItem> _reportAsUsers;

        public EditViewModel()
        {
        }
        #region Public Properties

        /// <summary>
        ///     Gets or sets the device id.
        /// </summary>
        /// <value>
        ///     The device id.
        /// </value>
        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        public PACopierType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int ProfileId
        {
            get { return _profileId; }
            set { _profileId = value; }
        }

        public List<SelectListItem> ProfileList
        {
            get { return _profileList; }
            set { _profileList = value; }
        }

        /// <summary>
        /// Returns true for every instance and has no setter, so the profile fields above are
        /// always reported as present.
        /// </summary>
        public override bool HasProfile
        {
            get { return true; }

        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool AutoSerialNumber
        {
            get { return _autoSerialNumber; }
            set { _autoSerialNumber = value; }
        }
        public String SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public int ReportAsPrinterId
        {
            get { return _reportAsPrinter; }
            set { _reportAsPrinter = value; }
        }

        public List<SelectListItem> ReportAsPrinter
        {
            get { return _reportAsPrinters; }
            set { _reportAsPrinters = value; }
        }

        public int ReportAsUserId
        {
            get { return _reportAsUser; }
            set { _reportAsUser = value; }
        }

        public List<SelectListItem> ReportAsUser
        {
            get { return _reportAsUsers; }
            set { _reportAsUsers = value; }
        }

        /// <summary>
        /// Release-queue state copied from the profile. The name is only looked up when the queue
        /// id is positive.
        /// </summary>
        private bool _releaseQueuesDefined;
        private int _releaseToQueue;
        private string _releace_Queue_Name;

        public bool ReleaseQueuesDefined
        {
            get { return _releaseQueuesDefined; }
            set { _releaseQueuesDefined = value; }
        }

        public int ReleaseToQueueId
        {
            get { return _releaseToQueue; }
            set { _releaseToQueue = value; }
        }

        public string ReleaseToQueueName
        {
            get { return _releace_Queue_Name; }
            set { _releace_Queue_Name = value; }
        }

        /// <summary>
        /// MapToModel fills this from the copier's PostRegistrationMessages.
        /// </summary>
        private List<String> _postRegMsg;
        public List<String> PostRegistrationMessages
        {
            get { return _postRegMsg; }
            set { _postRegMsg = value; }
        }

        #endregion
    }

    /// <summary>
    /// Fills an EditViewModel from an EmbeddedCopier. MapToModel does all the work and reads the
    /// stored profile, hardware and address data.
    /// </summary>
    public class EmbeddedMapper : BaseAbstractDomainModelMapper<EditViewModel, EmbeddedCopier>
    {
        private IPrinterService _printerService;
        private IGroupService _groupService;
        private IUserService _userService;
        private IPaperSizeService _paperSizeService;
        private IQueueService _queueService;
        public EmbeddedMapper()
        {
        }

        static private EmbeddedMapper _instance = null;



        /// <summary>
        /// Stores the services that MapToModel later calls for profile, group, printer, user and
        /// queue data.
        /// </summary>
        public EmbeddedMapper(IPrinterService printerService, IGroupService groupService, IUserService userService, IPaperSizeService paperSizeService, IQueueService queueService)
        {
            _printerService = printerService;
            _groupService = groupService;
            _userService = userService;
            _paperSizeService = paperSizeService;
            _queueService = queueService;
        }

        #region Public Methods

        /// <summary>
        ///     Maps view model object to domain model.
        /// </summary>
        /// <param name="existingDomain">Exisitng domain object.</param>
        /// <param name="model">View model object.</param>
        public override void MapToDomain(EmbeddedCopier existingDomain, EditViewModel model)
        {
            return;
        }

        /// <summary>
        ///     Maps domain model to view model.
        /// </summary>
        /// <param name="existingModel">Existing view model object.</param>
        /// <param name="domainModel">Domain object.</param>
        public override void MapToModel(EditViewModel existingModel, EmbeddedCopier domainModel)
        {
            // These two locals are reused by all three MapAllowed calls. Each call replaces them,
            // so each pair is assigned to the model before the next call.
            List<SelectListItem> allow;
            List<SelectListItem> reject;

            existingModel.DeviceId = domainModel.CopierId;
            existingModel.Name = domainModel.Name;
            existingModel.AutoSerialNumber = domainModel.AutoSerialNumber;

            // The auto branch reads HardwareInfo, so HardwareInfo must be non-null when
            // AutoSerialNumber is true.
            if (domainModel.AutoSerialNumber)
            {
                existingModel.SerialNumber = domainModel.HardwareInfo.SerialNumber;
            }
            else
            {
                existingModel.SerialNumber = domainModel.SerialNumber;
            }

            // Copies the report-as and unmapped-value settings as stored. The block further down
            // may then override the printer id.
            existingModel.MapNoValue = domainModel.MapToNoValue;
            existingModel.MapNoValueUserId = domainModel.MapToNoValueUserId;
            existingModel.ReportAsPrinterId = domainModel.MapToPrinterId;
            existingModel.ReportAsUserId = domainModel.MapToUserId;

            existingModel.Type = domainModel.Type;
            // Profile is dereferenced throughout the rest of this method, so a copier without a
            // profile throws here.
            existingModel.ProfileId = domainModel.Profile.ProfileId;
            existingModel.ProfileAuthenticationType = domainModel.Profile.ProfileAuthenticationType;
            existingModel.ProfileAuthenticationMethod = domainModel.Profile.ProfileAuthenticationMethod;

            existingModel.LogInButton = domainModel.Profile.CustomLogInButtonText;
            existingModel.EnableProxyCounters = domainModel.Profile.EnableProxyCounters;
            existingModel.ShowJobResult = domainModel.Profile.ShowJobResult;
            // Only DeleteInfo.ForceReset is read from DeleteInfo.
            existingModel.ReSetUnknownDevice = domainModel.DeleteInfo.ForceReset;

            // Turns the profile's enum into the numeric code the form uses: MatchingJob gives 1,
            // LastUser gives 2, and any other value gives 0.
            switch (domainModel.Profile.EnableUserInfoCache)
            {
                case PAUserInfoGetMethod.MatchingJob:
                    existingModel.EnableUserInfoCache = 1;
                    break;
                case PAUserInfoGetMethod.LastUser:
                    existingModel.EnableUserInfoCache = 2;
                    break;
                default:
                    existingModel.EnableUserInfoCache = 0;
                    break;
            }
            // Loads the profile, group and report-type choices so the form's drop-downs have
            // options beside the ids set above.
            existingModel.LoadProfiles(_printerService.GetCopierProfileList());
            existingModel.LoadGroupList(_groupService.GetGroupList());
            existingModel.LoadReportType();

            // Turns the display location into a form code: Bottom gives 1, Panel gives 2, and
            // every other value gives 3 rather than 0.
            switch (domainModel.HardwareInfo.LocalCounterDisplayLocation)
            {
                case PACopierCounterDisplayLocation.Bottom:
                    existingModel.CounterLocationValue = 1;
                    break;
                case PACopierCounterDisplayLocation.Panel:
                    existingModel.CounterLocationValue = 2;
                    break;
                default:
                    existingModel.CounterLocationValue = 3;
                    break;
            }

            existingModel.ShowAccountNumber = domainModel.Profile.ShowAccountInput;
            existingModel.AccountNumberInput = domainModel.Profile.AccountNumberInputMethod;
            existingModel.CopierGroupId = domainModel.CopierGroupId;
            existingModel.IsEnforceSecureRelease = domainModel.IsEnforceSecureRelease;
            // AddressInfo is dereferenced here, so it must be present.
            existingModel.IsTinySNMP = domainModel.AddressInfo.IsTinySNMP;
            existingModel.IsCheckOutdatedTask = domainModel.IsCheckOutdatedTask;

            // When unmapped values are in use, both report-as lists are loaded from the services,
            // and the printer id set above is overridden. The printer id becomes the first
            // hosted device; if that list is empty the id set above is kept,
            // and Convert.ToInt32 throws on a non-numeric Value.
            if (domainModel.MapToNoValue)
            {
                existingModel.ReportAsPrinter = _printerService.GetPrinterList(_printerService.Criteria.Filter(PrinterObject.HostedDevices));
                var firstPrinter = existingModel.ReportAsPrinter.FirstOrDefault();
                if (firstPrinter != null)
                {
                    // For example, a first hosted device with Value "12" sets ReportAsPrinterId to
                    // 12.
                    existingModel.ReportAsPrinterId = Convert.ToInt32(firstPrinter.Value);
                }

                existingModel.ReportAsUser = _userService.GetUserList(_userService.Criteria.Filter(UserObject.System));
                // The user id is set from MapToUserId.
                existingModel.ReportAsUserId = domainModel.MapToUserId;
            }
            // Copies the default color mode without converting it.
            existingModel.DefaultColorMode = domainModel.DefaultColorMode;

            // Splits the profile's paper-size setting into allowed and rejected list items. Media
            // attributes and constraint groups below are split the same way.
            MapAllowed(domainModel.Profile.AllowedPaperSize, out allow, out reject);
            existingModel.AllowedSizes = allow;
            existingModel.RejectedSizes = reject;

            MapAllowed(domainModel.Profile.AllowedMediaAttributeName, out allow, out reject);
            existingModel.AllowedMedia = allow;
            existingModel.RejectedMedia = reject;

            MapAllowed(domainModel.Profile.AllowedConstraintGroup, out allow, out reject);
            existingModel.AllowedConstraintGroup = allow;
            existingModel.RejectedConstraintGroup = reject;

            // Turns the two tray flags into the strings "Yes" or "No" for display.
            existingModel.InputTray = domainModel.InputTopTrayAvailable ? "Yes" : "No";
            existingModel.OutputTray = domainModel.OutputTrayAvailable ? "Yes" : "No";
            existingModel.ShowSwitchUser = domainModel.Profile.AllowSwitchUser;

            // Gets the sorting configuration for this profile, then builds edit options that match
            // the copier's OptionsVersion.
            SortingConfigurationSetting sortingSetting = SortingSettingsManager.GetSortingSetting(domainModel.Profile);

            existingModel.Sorting = sortingSetting.PopulateSortingForEditOptions(domainModel.OptionsVersion);

            //attach which copier belongs to which queue
            existingModel.ReleaseQueuesDefined = domainModel.Profile.ReleaseQueuesDefined;
            existingModel.ReleaseToQueueId = domainModel.Profile.ReleaseToQueueId;

            // A queue id of 0 or below skips the lookup and leaves ReleaseToQueueName as it was on
            // the model.
            if (domainModel.Profile.ReleaseToQueueId > 0)
            {
                var queue = _queueService.Get(domainModel.Profile.ReleaseToQueueId);
                existingModel.ReleaseToQueueName = queue.Name;
            }

            // Passes the copier's list of post-registration messages straight to the model.
            existingModel.PostRegistrationMessages = domainModel.PostRegistrationMessages;
        }

        #endregion Public Methods
    }
}
