/*
 * Pushes the detected printer's IP address, subnet mask and gateway into the device held by an
 * NCAActivity, over TCP or UDP depending on the activity's communication type. ProgramNCAAsync is
 * the public entry point. It validates the device, sets the three values as device properties, and
 * hands off to HandleTCPIPAsync or HandleUDPIPAsync. It then polls a configuration status property
 * until that property changes or a timeout passes. The TCP path confirms the device by its MAC
 * reply, sends three framed BRDCFG commands, may set a UDP port and commits to EEPROM; the UDP
 * path only confirms the MAC, may set a TCP port and commits.
 */
using NLog;
using BrareTra.RALNOTEC.CopyAuditModels;
using BrareTra.RALNOTEC.Models;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.CopyAudit
{
    partial class NCAConfiguration
    {
        /// <summary>
        /// Source of every value used here (device, detected printer settings, port, communication
        /// type); set once by the constructor and only read afterwards.
        /// </summary>
        private NCAActivity _ncaActivity;
        /// <summary>
        /// Shared by all instances and created once in the static constructor, so log entries from
        /// every configuration run appear under this class's name.
        /// </summary>
        private static ILogger _logger;
        private static NCAConfiguration _instance;
        static NCAConfiguration()
        {
            _logger = LogManager.GetLogger(nameof(NCAConfiguration));
        }

        /// <summary>
        /// The activity must already carry a device and detected printer settings, because
        /// ProgramNCAAsync dereferences both without null checks.
        /// </summary>
        public NCAConfiguration(NCAActivity toConfigure)
        {
            this._ncaActivity = toConfigure;
        }

        /// <summary>
        /// We use the following bytes
        /// 0x78 0x78 - Start of Communication
        /// 0x0d 0x0a - End of communication
        /// 0x59 - Length Byte - 1 + Content(Data)
        /// 0x31 - TCP IP Configuration Instruction
        /// </summary>
        public async Task<ValidateResult> ProgramNCAAsync(bool changeIPAddress)
        {
            // Starts as Success so that it is only replaced by a handler result or a caught
            // exception.
            var validateResult = new ValidateResult { ValidationResult = ValidationResult.Success };
            // Device validation runs outside the try block, so an exception here or in the
            // property calls below reaches the caller instead of becoming a Failed result.
            if (!await _ncaActivity.ValidateNCADeviceAsync())
            {
                validateResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Messages = "Invalid Device" };
                return validateResult;
            }
            await _ncaActivity.Device.CheckScannerStatusAsync();
            // Snapshot of the status taken before anything is changed; the polling loop after the
            // handler compares against it to detect that the device applied a new configuration.
            var lastUpdate = await _ncaActivity.Device.GetPropertyValueAsync(DeviceProperties.CONFIG_UPDATE_STATUS);
            // All three property writes run even if an earlier one returns false; their results
            // are only checked together below.
            var ipSettingOne = await _ncaActivity.Device.SetPropertyAsync
                    (DeviceProperties.IP_ADDRESS_SET, _ncaActivity.I3DetectedDevice.PrinterIPAddress);
            var ipSettingTwo = await _ncaActivity.Device.SetPropertyAsync
                    (DeviceProperties.SUBNET_MASK_SET, _ncaActivity.I3DetectedDevice.PrinterSubNet);
            var ipSettingThree = await _ncaActivity.Device.SetPropertyAsync
                    (DeviceProperties.DEFAULT_GATEWAY_SET, _ncaActivity.I3DetectedDevice.PrinterGateWay);
            // If any property write was rejected, the transport handler is never reached and the
            // failure carries an exception rather than a message.
            if (!ipSettingOne || !ipSettingTwo || !ipSettingThree)
            {
                return new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = new Exception($"Configure network error") };
            }

            try
            {
                // Any value other than TCPIP, not only UDPIP, takes the UDP path.
                if (_ncaActivity.CommunicationType == CommunicationTypeEnum.TCPIP)
                {
                    validateResult = await HandleTCPIPAsync();
                }
                else
                {
                    validateResult = await HandleUDPIPAsync();
                }
                // The wait runs whatever the handler returned, so a failed handler result is still
                // delayed by up to the full wait before being returned.
                var timeWait = 0;
                // Each pass re-reads the status property and stops as soon as it differs from the
                // snapshot; the handler's result is returned either way, even if the status never
                // changed.
                while (lastUpdate == await _ncaActivity.Device.GetPropertyValueAsync(DeviceProperties.CONFIG_UPDATE_STATUS))
                {
                    // Counter check comes before the delay, so the longest wait is 14 delays of
                    // 2000 ms, about 28 seconds plus the time of 15 status reads.
                    if (timeWait == 14)
                    {
                        break;//sometime nca switch ip too slown during previous setup
                    }
                    await Task.Delay(2000);
                    timeWait++;
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by either handler or by a status read replaces any result
                // already obtained.
                validateResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = ex };
            }

            return validateResult;
        }

        /// <summary>
        /// Returns Failed with a message if the MAC check fails, Failed with an exception if a
        /// BRDCFG or EEPROM step fails, otherwise Success. Steps run strictly in order on one open
        /// stream, and the first failure stops the rest.
        /// </summary>
        async private Task<ValidateResult> HandleTCPIPAsync()
        {
            Exception exceptionWriter;
            ValidateResult validationResult;
            // The client and its stream are disposed when the method returns, including on each
            // early failure return.
            using (var client = await GetConnectedClient(_ncaActivity.Port))
            using (var stream = client.GetStream())
            {
                var response = await Write(stream, "MAC?");
                var hostMacAddress = _ncaActivity.Device.SecondaryMacAddress;
                // The device counts as the right one only if the reply succeeded and its text
                // contains the device's secondary MAC address as an exact substring; case or
                // separator differences make it fail.
                if (!response.IsSuccess || !response.ResponseString.Contains(hostMacAddress))
                {
                    _logger.Warn($"Check NCA reset configuration with MAC {_ncaActivity.Device.SecondaryMacAddress} and response {response.ResponseString}");
                    return new ValidateResult { ValidationResult = ValidationResult.Failed, Messages = "Device not Valid" };
                }
                else
                {
                    var ipAddress = _ncaActivity.I3DetectedDevice.PrinterIPAddress;
                    var subNet = _ncaActivity.I3DetectedDevice.PrinterSubNet;
                    var gateway = _ncaActivity.I3DetectedDevice.PrinterGateWay;
                    // Shared header for all three frames below; the doc comment on ProgramNCAAsync
                    // describes the individual bytes.
                    var dataStoBeSent1 = new byte[] { 0x78, 0x78, 0x59, 0x31, 0x49, 0x50, 0x3D };
                    var dataStoBeSent2 = new byte[] { 0x0D, 0x0A };

                    string[] ipAddressStringArr = Array.ConvertAll(ipAddress.Split('.'), s => s.PadLeft(3, '0'));
                    string[] subnetStringArr = Array.ConvertAll(subNet.Split('.'), s => s.PadLeft(3, '0'));
                    string[] gatewayStringArr = Array.ConvertAll(gateway.Split('.'), s => s.PadLeft(3, '0'));

                    //Makes four calls to write three digits under each group seperated with full stops at a time
                    //Under each call write digits to byte array
                    #region IP Address
                    //Second Group
                    byte[] ipBytes11 = new byte[3];
                    // Convert.ToByte on a char gives its character code, so the digit '0' becomes
                    // 0x30; the three bytes are decoded back into the same three digit characters
                    // when appended below.
                    ipBytes11[0] = Convert.ToByte(ipAddressStringArr[0][0]);
                    ipBytes11[1] = Convert.ToByte(ipAddressStringArr[0][1]);
                    ipBytes11[2] = Convert.ToByte(ipAddressStringArr[0][2]);

                    //Third Group
                    byte[] ipBytes12 = new byte[3];
                    ipBytes12[0] = Convert.ToByte(ipAddressStringArr[1][0]);
                    ipBytes12[1] = Convert.ToByte(ipAddressStringArr[1][1]);
                    ipBytes12[2] = Convert.ToByte(ipAddressStringArr[1][2]);

                    //Fourth Group
                    byte[] ipBytes13 = new byte[3];
                    ipBytes13[0] = Convert.ToByte(ipAddressStringArr[2][0]);
                    ipBytes13[1] = Convert.ToByte(ipAddressStringArr[2][1]);
                    ipBytes13[2] = Convert.ToByte(ipAddressStringArr[2][2]);

                    //Fifth Group
                    byte[] ipBytes14 = new byte[3];
                    ipBytes14[0] = Convert.ToByte(ipAddressStringArr[3][0]);
                    ipBytes14[1] = Convert.ToByte(ipAddressStringArr[3][1]);
                    ipBytes14[2] = Convert.ToByte(ipAddressStringArr[3][2]);
                    #endregion

                    #region SubNet Mask
                    //Second Group
                    byte[] mskBytes21 = new byte[3];
                    mskBytes21[0] = Convert.ToByte(subnetStringArr[0][0]);
                    mskBytes21[1] = Convert.ToByte(subnetStringArr[0][1]);
                    mskBytes21[2] = Convert.ToByte(subnetStringArr[0][2]);

                    //Third Group
                    byte[] mskBytes22 = new byte[3];
                    mskBytes22[0] = Convert.ToByte(subnetStringArr[1][0]);
                    mskBytes22[1] = Convert.ToByte(subnetStringArr[1][1]);
                    mskBytes22[2] = Convert.ToByte(subnetStringArr[1][2]);

                    //Fourth Group
                    byte[] mskBytes23 = new byte[3];
                    mskBytes23[0] = Convert.ToByte(subnetStringArr[2][0]);
                    mskBytes23[1] = Convert.ToByte(subnetStringArr[2][1]);
                    mskBytes23[2] = Convert.ToByte(subnetStringArr[2][2]);

                    //Fifth Group
                    byte[] mskBytes24 = new byte[3];
                    mskBytes24[0] = Convert.ToByte(subnetStringArr[3][0]);
                    mskBytes24[1] = Convert.ToByte(subnetStringArr[3][1]);
                    mskBytes24[2] = Convert.ToByte(subnetStringArr[3][2]);
                    #endregion

                    #region Gateway IP Address
                    //Second Group
                    byte[] gatBytes31 = new byte[3];
                    gatBytes31[0] = Convert.ToByte(gatewayStringArr[0][0]);
                    gatBytes31[1] = Convert.ToByte(gatewayStringArr[0][1]);
                    gatBytes31[2] = Convert.ToByte(gatewayStringArr[0][2]);

                    //Third Group
                    byte[] gatBytes32 = new byte[3];
                    gatBytes32[0] = Convert.ToByte(gatewayStringArr[1][0]);
                    gatBytes32[1] = Convert.ToByte(gatewayStringArr[1][1]);
                    gatBytes32[2] = Convert.ToByte(gatewayStringArr[1][2]);

                    //Fourth Group
                    byte[] gatBytes33 = new byte[3];
                    gatBytes33[0] = Convert.ToByte(gatewayStringArr[2][0]);
                    gatBytes33[1] = Convert.ToByte(gatewayStringArr[2][1]);
                    gatBytes33[2] = Convert.ToByte(gatewayStringArr[2][2]);

                    //Fifth Group
                    byte[] gatBytes34 = new byte[3];
                    gatBytes34[0] = Convert.ToByte(gatewayStringArr[3][0]);
                    gatBytes34[1] = Convert.ToByte(gatewayStringArr[3][1]);
                    gatBytes34[2] = Convert.ToByte(gatewayStringArr[3][2]);
                    #endregion

                    //Using String Builder to construct the byte array stream
                    StringBuilder ipAddressStreamBuilder = new StringBuilder();
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent1));
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(ipBytes11));
                    ipAddressStreamBuilder.Append(".");
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(ipBytes12));
                    ipAddressStreamBuilder.Append(".");
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(ipBytes13));
                    ipAddressStreamBuilder.Append(".");
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(ipBytes14));
                    ipAddressStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent2));

                    StringBuilder subnetMaskStreamBuilder = new StringBuilder();
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent1));
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(mskBytes21));
                    subnetMaskStreamBuilder.Append(".");
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(mskBytes22));
                    subnetMaskStreamBuilder.Append(".");
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(mskBytes23));
                    subnetMaskStreamBuilder.Append(".");
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(mskBytes24));
                    subnetMaskStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent2));

                    StringBuilder gatewayIPAddressStreamBuilder = new StringBuilder();
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent1));
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(gatBytes31));
                    gatewayIPAddressStreamBuilder.Append(".");
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(gatBytes32));
                    gatewayIPAddressStreamBuilder.Append(".");
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(gatBytes33));
                    gatewayIPAddressStreamBuilder.Append(".");
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(gatBytes34));
                    gatewayIPAddressStreamBuilder.Append(Encoding.UTF8.GetString(dataStoBeSent2));

                    //Write the stream as Bytes for the first set of IP, Subnetmask and Gateway
                    var byteUpdatedStreams = ipAddressStreamBuilder.ToString().GetByteForSelectedEncoding(CharacterSetEnum.UTF8);

                    // The frame text is prefixed with "BRDCFG=" and written on the same stream; an
                    // IsFailed reply here is taken to mean the device does not accept that
                    // command.
                    var uploadcfgResponse = await Write(stream, $"BRDCFG={Encoding.UTF8.GetString(byteUpdatedStreams)}");

                    if (uploadcfgResponse.IsFailed)
                    {
                        exceptionWriter = new Exception("Do not support BRDCFG");
                        validationResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = exceptionWriter };
                        return validationResult;
                    }

                    // The subnet frame uses the same header as the IP frame; only the dotted
                    // digits differ.
                    byteUpdatedStreams = subnetMaskStreamBuilder.ToString().GetByteForSelectedEncoding(CharacterSetEnum.UTF8);

                    var updateSubnetResponse = await Write(stream, $"BRDCFG={Encoding.UTF8.GetString(byteUpdatedStreams)}");

                    if (updateSubnetResponse.IsFailed)
                    {
                        exceptionWriter = new Exception("Subnet is failing");
                        validationResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = exceptionWriter };
                        return validationResult;
                    }

                    //Write the stream as Bytes for the second set of IP, Subnetmask and Gateway
                    byteUpdatedStreams = gatewayIPAddressStreamBuilder.ToString().GetByteForSelectedEncoding(CharacterSetEnum.UTF8);

                    // Sent only after both earlier frames were accepted, so a gateway failure
                    // leaves the IP and subnet frames already sent.
                    var updateGatewayResponse = await Write(stream, $"BRDCFG={Encoding.UTF8.GetString(byteUpdatedStreams)}");

                    if (updateGatewayResponse.IsFailed)
                    {
                        exceptionWriter = new Exception("Gateway failure");
                        validationResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = exceptionWriter };
                        return validationResult;
                    }

                    // The TCP path sets the UDP port only when the detected printer mode is UDPIP;
                    // the reply to this NWKY write is not checked.
                    if (_ncaActivity.I3DetectedDevice.PrinterMode == CommunicationTypeEnum.UDPIP)
                    {
                        byteUpdatedStreams = (HardCodedProperties.DefaultUDPPort.ToString().GetByteForSelectedEncoding(CharacterSetEnum.UTF8));
                        await Write(stream, $"NWKY={Encoding.UTF8.GetString(byteUpdatedStreams)}");
                    }

                    //Write to EEPROM
                    byteUpdatedStreams = HardCodedProperties.WordWriteToEEPROM.GetByteForSelectedEncoding(CharacterSetEnum.UTF8);

                    // The commit goes through the device object rather than this stream; a false
                    // result means the earlier writes are not reported as saved.
                    if (!await _ncaActivity.Device.WriteToDeviceEEPROMAsync(Encoding.UTF8.GetString(byteUpdatedStreams)))
                    {
                        exceptionWriter = new Exception("Nothing to write");
                        validationResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = exceptionWriter };
                        return validationResult;
                    }
                }

                validationResult = new ValidateResult { ValidationResult = ValidationResult.Success };
                return validationResult;
            }
        }

        /// <summary>
        /// Checks the device's MAC over a UDP client, sets the TCP port when the printer mode is
        /// TCPIP, and then commits to EEPROM. No BRDCFG frames are sent on this path, so the
        /// network values reach the device only through the property writes in ProgramNCAAsync.
        /// </summary>
        async private Task<ValidateResult> HandleUDPIPAsync()
        {
            Exception exceptionWriter;
            ValidateResult validationResult;
            using (var client = await GetUDPClientAsync())
            {
                // The returned int is kept only to check it against zero below; the MAC text
                // itself comes from the separate receive that follows.
                var response = await Write(client, "MAC?");
                var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                // Receive is a blocking synchronous call that accepts a datagram from any sender,
                // because the endpoint starts as IPAddress.Any with port 0; it is filled in with
                // the sender's address afterwards.
                var receiveBytes = client.Receive(ref remoteEndPoint);

                var hostMacAddress = _ncaActivity.Device.SecondaryMacAddress;

                // Fails when Write returned zero or when the received bytes, read as ASCII, do not
                // contain the secondary MAC address.
                if (response == default(int) || !Encoding.ASCII.GetString(receiveBytes).Contains(hostMacAddress))
                {
                    _logger.Warn($"Check NCA reset configuration with MAC {_ncaActivity.Device.SecondaryMacAddress} and response {response}");
                    return new ValidateResult { ValidationResult = ValidationResult.Failed, Messages = "Device not Valid" };
                }
                else
                {
                    // Mirror of the TCP path: here the TCP port is written when the printer
                    // expects TCP, and the NWKY reply is ignored.
                    if (_ncaActivity.I3DetectedDevice.PrinterMode == CommunicationTypeEnum.TCPIP)
                    {
                        var byteUpdatedStreams = (HardCodedProperties.DefaultTCPPort.ToString().GetByteForSelectedEncoding(CharacterSetEnum.UTF8));
                        await Write(client, $"NWKY={Encoding.UTF8.GetString(byteUpdatedStreams)}");
                    }

                    //Write to EEPROM
                    var byteUpdatedStreams3 = HardCodedProperties.WordWriteToEEPROM.GetByteForSelectedEncoding(CharacterSetEnum.UTF8);

                    // The same EEPROM commit as the TCP path, and the same "Nothing to write"
                    // failure when it returns false.
                    if (!await _ncaActivity.Device.WriteToDeviceEEPROMAsync(Encoding.UTF8.GetString(byteUpdatedStreams3)))
                    {
                        exceptionWriter = new Exception("Nothing to write");
                        validationResult = new ValidateResult { ValidationResult = ValidationResult.Failed, Exception = exceptionWriter };
                        return validationResult;
                    }
                }

                validationResult = new ValidateResult { ValidationResult = ValidationResult.Success };
                return validationResult;
            }
        }

        /// <summary>
        /// Connects to the device's IP on the requested port if that port is listed in NCAPorts,
        /// otherwise on the first listed port. An empty NCAPorts list makes ports[0] throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        async private Task<TcpClient> GetConnectedClient(int port)
        {
            var ports = HardCodedProperties.NCAPorts;
            // List.Find returns default(int), zero, when nothing matches, so "not found" and a
            // listed port of zero look the same.
            int currentPort = ports.Find(x => x.Equals(port));
            // An unlisted port falls back to the first entry; with ports [A, B] and a request for
            // A the result is A, and for any other value it is A too.
            if (currentPort == default(int))
            {
                currentPort = ports[0];
            }

            var tcpClient = new TcpClient();


            // ConnectAsync normally throws when the connection is refused or times out, so in
            // ProgramNCAAsync such a failure surfaces as a caught exception and a Failed result.
            await tcpClient.ConnectAsync(_ncaActivity.Device.IP, currentPort);

            // If the client is still not connected, only a warning is logged; the client is
            // returned anyway and the caller's GetStream call is where the problem would show.
            if (!tcpClient.Connected)
            {
                _logger.Warn($"Could not connect to the IP {_ncaActivity.Device.IP} with Port {_ncaActivity.Port} During setup.");
            }

            // Ownership passes to the caller, whose using block disposes the client.
            return tcpClient;
        }
    }
}
