using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using NLog;

namespace BrareTra.RALNOTEC.Models
{
    public partial class Printer : Device, IModelValidate
    {
        private PrinterMatch _printerMatch;
        private string _assetNumber = "";
        private bool _advancedMatching;
        private PAPrintDeviceType _printerType;
        private PAPrintConnectType _connectionType;
        private bool _colorVerified;
        private bool _duplexVerified;
        private bool _isVirtual;
        private string _manufacturerModel;
        private string _printerName;
        private string _location;
        private string _accountNo;
        private PAPrintBehaviorFlags _behaviorFlags;
        private int _sheetCountBW;
        private int _sheetCountColor;
        private int _impressionCountBW;
        private int _impressionCountColor;
        private DateTime _dateModified;
        private string _userModified;
        private int _printProfileId;

        private static ILogger _logger = LogManager.GetLogger("printer.cs");
        private static Printer _null;

        public Printer()
        {
        }

        public PrintProfile PrintProfile { get; set; }

        /// <summary>When the printer was created (a column the database fills).</summary>
        public DateTime CreatedAt { get; set; }

        public PrinterMatch PrinterMatch
        {
            get { return _printerMatch; }
            set { _printerMatch = value; }
        }

        public string AssetNumber
        {
            get { return _assetNumber; }
            set { _assetNumber = value.EmptyAsNull(); }
        }

        public bool AdvancedMatching
        {
            get { return _advancedMatching; }
            set { _advancedMatching = value; }
        }

        public PAPrintDeviceType PrinterType
        {
            get { return _printerType; }
            set
            {
                if (_printerType == value) return;
                _printerType = value;
            }
        }

        public PAPrintConnectType ConnectionType
        {
            get { return _connectionType; }
            internal set { _connectionType = value; }
        }

        /// <summary>
        /// Setting Port also recomputes ConnectionType, so ConnectionType follows the last port
        /// assigned and is never set separately here.
        /// </summary>
        public override string Port
        {
            get { return base.Port; }
            set
            {
                base.Port = value;
                // A leading double backslash marks a UNC share path, which always counts as Shared
                // regardless of PrinterType.
                if ((Port ?? "").TrimStart().StartsWith("\\\\"))
                {
                    _connectionType = PAPrintConnectType.Shared;
                }
                else
                    _connectionType = !string.IsNullOrWhiteSpace(Port)
                        ? PersistentClientLib.CPortEngine.CalculatePAPrintConnectType(Port, PrinterType)
                        : PAPrintConnectType.Unknown;
            }
        }

        public int Id => DeviceId;

        public int IpPort => CPortEngine.IpPort;
        public string IPAddress => CPortEngine.IpAddress;

        public bool ManuallyCreatedPrinter { get; set; }

        public bool ColorDevice
        {
            // Color is reported only when both the verified flag and the configuration setting are
            // true; the setter stores just the verified flag.
            get { return _colorVerified && ConfigurationSetting.To<bool>(); }
            set { _colorVerified = value; }
        }

        public bool DuplexDevice
        {
            // Duplex follows the same rule as ColorDevice: verified flag and configuration setting
            // must both be true.
            get { return _duplexVerified && ConfigurationSetting.To<bool>(); }
            set { _duplexVerified = value; }
        }

        public string ManufacturerModel
        {
            get { return _manufacturerModel; }
            // The "SAPI " prefix is removed and an empty result is stored as null.
            set { _manufacturerModel = value.RemoveIfExists("SAPI ").EmptyAsNull(); }
        }

        public string DeviceName
        {
            get { return _printerName; }
            set { _printerName = value.RemoveIfExists("SAPI ").EmptyAsNull(); }
        }

        public string MACAddress { get; set; }

        /// <summary>
        /// How well the printer matches colours: 0 not rated, 10 low, 20 high.
        /// </summary>
        public int EnhancedColorMatchingQuality { get; set; }

        public string Location
        {
            get { return _location; }
            set { _location = value.EmptyAsNull(); }
        }

        public string AccountNo
        {
            get { return _accountNo; }
            set { _accountNo = value.EmptyAsNull(); }
        }

        public PAPrintBehaviorFlags BehaviorFlags
        {
            get { return _behaviorFlags; }
            set { _behaviorFlags = value; }
        }

        public int SheetCountBW
        {
            get { return _sheetCountBW; }
            set { _sheetCountBW = value; }
        }

        public int SheetCountColor
        {
            get { return _sheetCountColor; }
            set { _sheetCountColor = value; }
        }

        public int ImpressionCountBW
        {
            get { return _impressionCountBW; }
            set { _impressionCountBW = value; }
        }

        public int ImpressionCountColor
        {
            get { return _impressionCountColor; }
            set { _impressionCountColor = value; }
        }

        public DateTime DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; }
        }

        public string UserModified
        {
            get { return _userModified; }
            set { _userModified = value.EmptyAsNull(); }
        }

        protected internal int PrintProfileId
        {
            get { return _printProfileId; }
            set { _printProfileId = value; }
        }

        /// <summary>
        /// True only for a path such as "\\server\queue", where both server and share parts are
        /// non-blank after the backslashes are stripped.
        /// </summary>
        public bool PortIsUnc()
        {
            if (!(Port ?? "").TrimStart().StartsWith("\\\\"))
                return false;

            // Removing every double backslash and then splitting on single backslashes gives, for
            // "\\srv\q", the parts ["srv", "q"].
            var machineInf = Port.Replace("\\\\", "").Split('\\');
            return machineInf.Length > 1 && !string.IsNullOrWhiteSpace(machineInf[0]) &&
                   !string.IsNullOrWhiteSpace(machineInf[1]);
        }

        public bool PortIsUSB()
        {
            return Port.ToUpper().StartsWith("USB");
        }

        /// <summary>
        /// Any one match counts: port, model, device name, IP with port, or the port engine's own
        /// address comparison. Two printers of the same model therefore compare as the same.
        /// </summary>
        public bool IsSameIPPrinter(Printer compareTo)
        {
            return compareTo != null
                   && (Port.EqualsIgnoreCase(compareTo.Port)
                       || ManufacturerModel.EqualsIgnoreCase(compareTo.ManufacturerModel)
                       || DeviceName.EqualsIgnoreCase(compareTo.DeviceName)
                       || (IPAddress.EqualsIgnoreCase(compareTo.IPAddress) && IpPort == compareTo.IpPort)
                       || CPortEngine.IsSameIpAddress(compareTo.IPAddress, compareTo.IpPort
                       ));
        }

        /// <summary>
        /// Local-only connections (USB, file, LPT, parallel, serial), virtual model or name, or the
        /// filter mark the printer virtual and set the cached flag. Otherwise the stored device
        /// type decides, and the cached flag is left unchanged.
        /// </summary>
        public bool DetectIsVirtual(string virtualFilter = "")
        {
            if (CPortEngine.IsUsb ||
                CPortEngine.IsFile ||
                CPortEngine.IsLpt ||
                CPortEngine.IsParallelPort ||
                CPortEngine.IsSerialPort ||
                DeviceHelper.IsPAVirtual(ManufacturerModel) ||
                DeviceHelper.IsPAVirtual(DeviceName) ||
                CPortEngine.GetIsVirtual(virtualFilter))
            {
                _isVirtual = true;
                return true;
            }
            return Printer.CheckPAPrintDeviceType(UniqueDeviceID) == PAPrintDeviceType.Virtual;
        }

#if PRINTER_IDENTITY
        public bool UpdateIPInfo(Printer updateFrom)
        {
            bool sameDevice;
            return UpdateIPInfo(updateFrom, out sameDevice);
        }

        /// <summary>
        /// Merges identity and network data from a newly found printer into this one. It returns
        /// false only when updateFrom is null; sameDevice reports whether the identity table was
        /// considered for merging.
        /// </summary>
        public bool UpdateIPInfo(Printer updateFrom, out bool sameDevice)
        {
            sameDevice = false;

            if (updateFrom == null)
                return false;

            // A blank model on this record is treated as a match, so a bare record can take on any
            // discovered device's identity.
            sameDevice = string.IsNullOrWhiteSpace(ManufacturerModel)
                         || ManufacturerModel.EqualsIgnoreCase(updateFrom.ManufacturerModel);

            // These two flags on updateFrom are changed for the merge and restored before
            // returning. An exception between here and the restore leaves them changed.
            var previousForceCheck = updateFrom.ForceIdentityCheck;
            var overWriteIfSameName = updateFrom.OverWriteIfSameName;

            try
            {
                updateFrom.ForceIdentityCheck = true;
            }
            catch (Exception error)
            {
            }
            try
            {
                updateFrom.OverWriteIfSameName = false;
            }
            catch(Exception error)
            {
            }


            if (sameDevice)
            {
                var baseRead = IdentityRead;
                var baseLastModified = IdentityTable.LastModified;
                var tableLastModified = updateFrom.IdentityTable.LastModified;
                // Same device requires this name to be blank or to sort at or after the other
                // name. It also requires either equal names or this identity to be unread, newer
                // than the database, or read as false.
                sameDevice = ((string.IsNullOrWhiteSpace(DeviceName)
                               || DeviceName.To<SqlString>().CompareTo(updateFrom.DeviceName.To<SqlString>()) >= 0)
                              &&
                              (DeviceName.To<SqlString>().CompareTo(updateFrom.DeviceName.To<SqlString>()) == 0
                               || IdentityRead == null
                               || IdentityNewerThanDatabase || !baseRead.Value));

                if (sameDevice && (IdentityRead == null || IdentityNewerThanDatabase || !baseRead.Value))
                {
                    // Rows are imported only when the incoming table is newer. Otherwise the other
                    // printer takes this table, so both end up sharing the newest read.
                    if (baseLastModified == null || baseLastModified < tableLastModified)
                    {
                        IdentityTable.LastModified = tableLastModified;
                        foreach (DataRow row in updateFrom.IdentityTable.Rows)
                        {
                            IdentityTable.ImportRow(row);
                        }
                        // Both tables now carry the same LastModified, so a repeat merge will not
                        // import the same rows again.
                        updateFrom.IdentityTable.LastModified = IdentityTable.LastModified;

                        foreach (DataRow row in IdentityTable.Rows)
                        {
                            var key = "";
                            // The key is built by joining the key columns with "_", so it always
                            // begins with "_". That leading "_" is trimmed before the prefix test.
                            for (var i = 0; i < IdentityTable.Columns.Count; i++)
                            {
                                var column = IdentityTable.Columns[i];
                                if (column.IsKey)
                                {
                                    key = key + "_" + row[i];
                                }
                            }
                            if (!key.TrimStart('_').StartsWith("MACADDR"))
                                continue;

                            MACAddress = row["FDBVALUE"].To<string>();
                            break;
                        }
                    }
                    else
                    {
                        //this device has the newest read
                        updateFrom.IdentityTable = IdentityTable;
                    }
                }
            }
            // The model is always replaced by the cleaned model from updateFrom, even when
            // sameDevice is false.
            ManufacturerModel = SAPI.CleanModelName(updateFrom.ManufacturerModel).EmptyAsNull();

            if (updateFrom.PortIsIP())
                Port = updateFrom.Port;
            else
            {
                // The incoming physical info wins when it has any entries. Fewer than two entries
                // makes the code try to pull the IP and port from Port and add them as identity
                // rows.
                var physicalInfo = GetPhysicalInfo();
                if (updateFrom.GetPhysicalInfo().Length > 0)
                    physicalInfo = updateFrom.GetPhysicalInfo();
                if (physicalInfo.Length < 2)
                {
                    int port;
                    string address;
                    var result = TryExtractIPAddressandPort(out address, out port);

                    if (result)
                    {
                        IdentityTable.Add((int) PersistentClientLib.CPJLBuilder.ElementTypes.TCPPort,
                            PersistentClientLib.CJobBuilder.HclPorts.RemovePortName(Port), port, 0);

                        IdentityTable.Add((int) PersistentClientLib.CPJLBuilder.ElementTypes.TCPAddress, "",
                            PersistentClientLib.CJobBuilder.HclCircuit.RemoveIpName(Port), 0);
                    }
                }
                // The printer type is recomputed only for non-IP ports; IP ports keep their
                // current type.
                ValidatePrinterType();
            }

            IdentityTable.Matches = updateFrom.IdentityTable.GetChangedMatches(IDMatchMask, FormatAddress, out _matchType);

            // Port is assigned again here even on the IP branch, which re-derives ConnectionType
            // from the final PrinterType.
            Port = updateFrom.Port;

            updateFrom.ForceIdentityCheck = previousForceCheck;
            updateFrom.OverWriteIfSameName = overWriteIfSameName;

            _colorVerified = updateFrom._colorVerified;
            _duplexVerified = updateFrom._duplexVerified;

            return true;
        }
#endif

        /// <summary>
        /// Edit checks run in order: change conflicts, identity ownership, UNC machine, then the
        /// device port for remote non-virtual parents. The first failing check ends validation.
        /// </summary>
        public ValidateResult Validate()
        {
            var returnValue = new ValidateResult();
            returnValue.Append(new ValidateResult(ValidateChanges()));

            // When removal is not allowed, only the change checks apply.
            if (!OkToRemove)
                return returnValue;

            var printer = Printer.GetByIdentity(UniqueDeviceID);
            if (printer != null)
            {
                // The identity belongs to a different record, so saving would create a duplicate.
                if (printer.Id != Id)
                    return new ValidateResult("A printer with this information exists in the database. Consider updating that printer's information");
            }
            else if(Id > 0)
            {
                // An existing record (Id above zero) whose identity is no longer found cannot be
                // updated.
                return new ValidateResult("A printer with this information no longer is in the database. The printer cannot be updated. Consider creating a new printer");
            }

            var port = Port;
            if (PortIsUnc())
            {
                var machineInf = Printer.GetMachine(port.Replace("\\\\", ""));
                returnValue.Append(machineInf.Validate());
                if (!returnValue.Success)
                    return returnValue;
            }

            if (GetDeviceParentName().EmptyIfNull().StartsWith("\\\\"))
            {
                if (!GetIsVirtual())
                {
                    var validatePort = ValidateDevicePort();
                    if (!validatePort.Success)
                        return validatePort;
                }
            }

            return returnValue;
        }

        private bool GetPrinterMatch()
        {
            if (PrinterMatch == null)
            {
                PrinterMatch = GetMatchType();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the edit does not clash with other devices. Before checking, it may
        /// rewrite PrinterName and ManufacturerModel as a side effect.
        /// </summary>
        private bool ValidateChanges()
        {
            if (PrinterMatch == null) 
                GetPrinterMatch();

            if (PrinterName == null) PrinterName = "";

            //If same exact printer return
            if (!HasChanges)
            {
                if (!string.IsNullOrEmpty(ManufacturerModel))
                {
                    var mdl = ManufacturerModel;
                    // Hyphens are replaced by spaces; the length check only compares lengths,
                    // since a one-for-one replace keeps the length the same.
                    mdl = mdl.Replace("-", " ");

                    if (mdl.EmptyIfNull().Length != ManufacturerModel.Length)
                        ManufacturerModel = mdl;
                }
                return true;
            }

            if (PrinterMatch.Validate() == null)
                return true;

            var devicesWithChanges = GetDevicesWithMatchingIdentity(true);
            var printerNameLength = PrinterName.EmptyIfNull().Length;
            var modelLength = ManufacturerModel.EmptyIfNull().Length;

            // Names and models shorter than 8 characters are too short to compare, so they never
            // clash. If only one is short, it is copied from the other.
            if (printerNameLength < 8 && modelLength < 8)
                return true;

            if (printerNameLength < 8)
                PrinterName = ManufacturerModel;

            if (modelLength < 8)
                ManufacturerModel = PrinterName;


            if (GetIsVirtual())
            {
                var mdl = ManufacturerModel;
                mdl = mdl.Replace("-", " ");

                if (mdl.EmptyIfNull().Length != ManufacturerModel.Length)
                    ManufacturerModel = mdl;

                mdl = PrinterName;
                mdl = mdl.Replace("-", " ");

                if (mdl.EmptyIfNull().Length != PrinterName.Length)
                    PrinterName = mdl;
            }

            var count = 0;
            // For non-"sapi" models, any other record with a matching identity is a clash. For
            // "sapi" models, only records with the same model and name clash, including this
            // record.
            if (!ManufacturerModel.ToLower().StartsWith("sapi"))
            {
                foreach (var p in devicesWithChanges)
                {
                    if (p.Id != Id)
                        count++;
                }

                if (count == 0)
                    return true;
            }
            else
            {
                foreach (var deviceWithChanges in devicesWithChanges)
                {
                    if (deviceWithChanges.ManufacturerModel == ManufacturerModel &&
                        deviceWithChanges.DeviceName == PrinterName)
                        count++;
                }

                if (count == 0)
                    return true;
            }
            return false;
        }

#if PRINTER_IDENTITY
        /// <summary>
        /// Decides physical or virtual from the VirtualMode setting, where -1 means unset and
        /// values 4 and above are reduced by 4 before the check for 2. Any manual match overrides
        /// the stored type.
        /// </summary>
        private void ValidatePrinterType()
        {
            var virtualMode = ConfigurationSetting.Get(ConfigurationSetting.Setting.VirtualMode, -1);
            var printers = PAPrinters.Lookup;
            var printerType = printers.CheckPAPrintDeviceType(UniqueDeviceID);
            var parentIsRemote = GetDeviceParentName().TrimStart().StartsWith("\\\\");
            var virtualActive = virtualMode >= 0;
            var setToVirtual = false;

            if (DeviceHelper.IsPAPrintPhysicalDevice(ManufacturerModel))
            {
                var printerManualMatch = printers.FindByManualMatchIdentity(UniqueDeviceID);

                if (printerManualMatch != null)
                {
                    // With a manual match, virtualActive and setToVirtual are worked out but not
                    // used afterwards. printerType keeps its stored value.
                    virtualActive = virtualMode != 2;
                    setToVirtual = printerManualMatch.IsVirtual;
                }
                else
                {
                    if (printerType == PAPrintDeviceType.PhysicalPrinter
                        || printerType == PAPrintDeviceType.Unknown)
                        printerType = CPortEngine.IsLocal || PersistentClientLib.CPortEngine.IsTcpIp(Port)
                            ? PAPrintDeviceType.PhysicalPrinter
                            : PAPrintDeviceType.VirtualPrinter;

                    if (printerType == PAPrintDeviceType.VirtualPrinter && !virtualActive)
                        printerType = PAPrintDeviceType.PhysicalPrinter;
                }
            }
            else
            {
                var setToVirtualCheck = printerType == PAPrintDeviceType.PhysicalPrinter;
                if (setToVirtualCheck)
                {
                    // Modes 0 and 3 force virtual. Otherwise a remote parent makes the printer
                    // virtual only when the mode is unset.
                    setToVirtual = virtualMode == 0 || virtualMode == 3;

                    if (!setToVirtual)
                        setToVirtual = parentIsRemote && !virtualActive;

                    if (virtualMode >= 4)
                        virtualMode -= 4;

                    // Mode 2, or 6 after reduction, forces a real printer and also sets the host
                    // bit flag in the identity table.
                    if (virtualMode == 2)
                    {
                        setToVirtual = false;
                        //force real printer
                        vAPI2.SetHostBitFlagValues(DeviceType.Printer, IdentityTable, BitFlags.MakeVirtualPrinter,
                            true);
                    }
                }

                if (setToVirtual)
                {
                    printerType = PAPrintDeviceType.VirtualPrinter;
                }
                else
                {
                    printerType = PAPrintDeviceType.PhysicalPrinter;
                }
            }

            PrinterType = printerType;
        }
#endif
    }

}
