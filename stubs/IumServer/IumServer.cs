// Stand-in for a Konica Minolta or Xerox IUM server and the devices it manages (which can't be had): a
// plain HTTP server on this machine for the admin site's KM and Xerox screens. It knows the devices it is given
// (address, serial number, administrator password, whether authentication is already set on them).
// Each call posts ip= and adminPassword= as a form: /serialnumber answers the device's serial number;
// /register installs the authentication application (answers "Success:{app number}", or "AuthPresent"
// when checkExistingAuth=true and the device already has authentication); /unregister removes it;
// /registration (ip= only) answers the app number installed on the device (0: none); /settings answers
// the configuration attributes set on the device (SetSetting), one name=value a line.
// An unknown device is not found (404), a wrong password unauthorized (401).
// It also stands in for a Xerox device reached at its own address (this server's host:port, given to
// AddDevice as the device's address), each call posting adminId=, adminPassword= (or adminPassword9=)
// and token=: /oauth/token answers a new access token; /registration/start registers the app with the
// token (answers transaction code 0); /registration/end removes the registration of that token (answers
// 0; 400 with code 1 when the device has no registration or did not issue the token).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using HttpStandIns;
using System.Linq;

namespace IumServerStandIn
{
    public class IumServer : HttpStandIn
    {
        private class Device
        {
            public string SerialNumber;
            public string AdminPassword;
            public bool AuthPresent;
            public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        }

        private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
        private int _nextAppNumber = 1;

        /// <summary>
        /// The app number installed on each registered device, by its address.
        /// </summary>
        public Dictionary<string, int> Registered { get; } = new Dictionary<string, int>();

        /// <summary>
        /// Serves at the prefix (e.g. http://127.0.0.1:18562/).
        /// </summary>
        public IumServer(string prefix) : base(prefix)
        {
        }

        /// <summary>
        /// A device the server manages.
        /// </summary>
        public void AddDevice(string ip, string serialNumber, string adminPassword, bool authPresent = false)
        {
            lock (Gate) _devices[ip] = new Device { SerialNumber = serialNumber, AdminPassword = adminPassword, AuthPresent = authPresent };
        }

        /// <summary>
        /// A configuration attribute set on a device the server manages.
        /// </summary>
        public void SetSetting(string ip, string name, string value)
        {
            lock (Gate) _devices[ip].Settings[name] = value;
        }

        protected override void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream)) body = reader.ReadToEnd();
            var form = Form(body);
            string ip, adminPassword, checkExistingAuth;
            form.TryGetValue("ip", out ip);
            form.TryGetValue("adminPassword", out adminPassword);
            form.TryGetValue("checkExistingAuth", out checkExistingAuth);
            Device device;
            if (request.Url.AbsolutePath.StartsWith("/oauth/") || request.Url.AbsolutePath.StartsWith("/registration/"))
            {
                AnswerAsDevice(request.Url.Authority, request.Url.AbsolutePath, form, response);
                return;
            }
            if (request.HttpMethod != "POST" || !_devices.TryGetValue(ip ?? "", out device))
            {
                response.StatusCode = 404;
                return;
            }
            if (request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant() == "/registration")
            {
                int appNumber;
                Registered.TryGetValue(ip, out appNumber);
                response.StatusCode = 200;
                Write(response, appNumber.ToString());
                return;
            }
            if (device.AdminPassword != adminPassword)
            {
                response.StatusCode = 401;
                return;
            }
            string answer;
            switch (request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant())
            {
                case "/serialnumber":
                    answer = device.SerialNumber;
                    break;
                case "/register":
                    if (device.AuthPresent && checkExistingAuth == "true")
                    {
                        answer = "AuthPresent";
                        break;
                    }
                    device.AuthPresent = true;
                    Registered[ip] = _nextAppNumber++;
                    answer = "Success:" + Registered[ip];
                    break;
                case "/settings":
                    answer = string.Join("\n", device.Settings.Select(setting => setting.Key + "=" + setting.Value));
                    break;
                case "/unregister":
                    if (!Registered.Remove(ip))
                    {
                        response.StatusCode = 404;
                        return;
                    }
                    device.AuthPresent = false;
                    answer = "";
                    break;
                default:
                    response.StatusCode = 404;
                    return;
            }
            response.StatusCode = 200;
            Write(response, answer);
        }

        /// <summary>
        /// The tokens the devices issued (by the device's address and token).
        /// </summary>
        private readonly HashSet<string> _issuedTokens = new HashSet<string>();

        private void AnswerAsDevice(string address, string path, Dictionary<string, string> form, HttpListenerResponse response)
        {
            Device device;
            if (!_devices.TryGetValue(address, out device))
            {
                response.StatusCode = 404;
                return;
            }
            string password, password9, token;
            form.TryGetValue("adminPassword", out password);
            form.TryGetValue("adminPassword9", out password9);
            form.TryGetValue("token", out token);
            if (device.AdminPassword != password && device.AdminPassword != password9)
            {
                response.StatusCode = 401;
                return;
            }
            response.StatusCode = 200;
            switch (path.TrimEnd('/'))
            {
                case "/oauth/token":
                    token = Guid.NewGuid().ToString("N");
                    _issuedTokens.Add(address + " " + token);
                    Write(response, token);
                    return;
                case "/registration/start":
                    device.AuthPresent = true;
                    Registered[address] = _nextAppNumber++;
                    Write(response, "0");
                    return;
                case "/registration/end":
                    if (!Registered.ContainsKey(address) || !_issuedTokens.Contains(address + " " + token))
                    {
                        response.StatusCode = 400;
                        Write(response, "1");
                        return;
                    }
                    Registered.Remove(address);
                    device.AuthPresent = false;
                    Write(response, "0");
                    return;
                default:
                    response.StatusCode = 404;
                    return;
            }
        }
    }
}
