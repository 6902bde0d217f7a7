// Stand-in for the WiX Burn engine (the native bundle host), which cannot run here. It keeps the
// bundle variables, and on Detect, Plan and Apply it calls the bootstrapper application back the
// way Burn does, for the packages and MSI features it is given. It installs nothing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BrareTra.Stubs.Burn
{
    public class BurnEngine : IBootstrapperEngine
    {
        const int E_NOTFOUND = unchecked((int)0x80070490);
        const int E_MOREDATA = unchecked((int)0x800700EA);

        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>();
        private IBootstrapperApplication _application;

        /// <summary>MSI packages of the bundle and the features of each.</summary>
        public Dictionary<string, string[]> Packages { get; } = new Dictionary<string, string[]>();

        /// <summary>Feature states the application asked for in the last Plan, by "package/feature".</summary>
        public Dictionary<string, FeatureState> PlannedFeatures { get; } = new Dictionary<string, FeatureState>();

        public LaunchAction? PlannedAction { get; private set; }
        public bool Applied { get; private set; }
        public int? ExitCode { get; private set; }
        public List<string> LogLines { get; } = new List<string>();

        /// <summary>
        /// Hands this engine to the application, as the Burn host does when it loads the bundle's
        /// bootstrapper application.
        /// </summary>
        public Engine Attach(BootstrapperApplication application)
        {
            _application = application;
            var engine = (Engine)Activator.CreateInstance(typeof(Engine), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { this }, null);
            typeof(BootstrapperApplication).GetProperty("Engine").SetValue(application, engine);
            return engine;
        }

        public object this[string name]
        {
            get { object value; return _variables.TryGetValue(name, out value) ? value : null; }
            set { _variables[name] = value; }
        }

        /// <summary>
        /// Only OnDetectBegin and OnDetectComplete are raised, synchronously on the caller's
        /// thread, with no per-package detect callbacks. Burn returns at once and raises them,
        /// package by package, on its own engine thread.
        /// </summary>
        public void Detect(IntPtr hwndParent)
        {
            _application.OnDetectBegin(false, Packages.Count);
            _application.OnDetectComplete(0);
        }

        public void Plan(LaunchAction action)
        {
            PlannedAction = action;
            PlannedFeatures.Clear();
            _application.OnPlanBegin(Packages.Count);
            foreach (var package in Packages)
            {
                var requested = action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.Present;
                _application.OnPlanPackageBegin(package.Key, ref requested);
                foreach (string feature in package.Value)
                {
                    var state = action == LaunchAction.Uninstall ? FeatureState.Absent : FeatureState.Local;
                    _application.OnPlanMsiFeature(package.Key, feature, ref state);
                    PlannedFeatures[package.Key + "/" + feature] = state;
                }
            }
            _application.OnPlanComplete(0);
        }

        public void Apply(IntPtr hwndParent)
        {
            Applied = true;
            _application.OnApplyBegin();
            _application.OnApplyComplete(0, ApplyRestart.None);
        }

        public void Quit(int dwExitCode) { ExitCode = dwExitCode; }

        public void Log(LogLevel level, string wzMessage) { LogLines.Add(wzMessage); }

        public void CloseSplashScreen() { }

        public int Elevate(IntPtr hwndParent) { return 0; }

        public void GetPackageCount(out int pcPackages) { pcPackages = Packages.Count; }

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            pllValue = 0;
            object value;
            if (!_variables.TryGetValue(wzVariable, out value))
                return E_NOTFOUND;
            pllValue = Convert.ToInt64(value);
            return 0;
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            object value;
            if (!_variables.TryGetValue(wzVariable, out value))
                return E_NOTFOUND;
            string text = Convert.ToString(value);
            if (wzValue == IntPtr.Zero || pcchValue < text.Length + 1)
            {
                pcchValue = text.Length + 1;
                return E_MOREDATA;
            }
            Marshal.Copy((text + "\0").ToCharArray(), 0, wzValue, text.Length + 1);
            pcchValue = text.Length;
            return 0;
        }

        public int GetVariableVersion(string wzVariable, out long pqwValue)
        {
            pqwValue = 0;
            object value;
            if (!_variables.TryGetValue(wzVariable, out value))
                return E_NOTFOUND;
            pqwValue = value is Version ? Engine.VersionToLong((Version)value) : Convert.ToInt64(value);
            return 0;
        }

        public void SetVariableNumeric(string wzVariable, long llValue) { _variables[wzVariable] = llValue; }

        public void SetVariableString(string wzVariable, IntPtr wzValue) { _variables[wzVariable] = Marshal.PtrToStringUni(wzValue); }

        public void SetVariableVersion(string wzVariable, long qwValue) { _variables[wzVariable] = Engine.LongToVersion(qwValue); }

        /// <summary>
        /// Returns the input unchanged, unlike Burn, which replaces [Variable] references with
        /// their values.
        /// </summary>
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            wzOut.Append(wzIn);
            pcchOut = wzIn.Length;
            return 0;
        }

        /// <summary>
        /// Does the same as FormatString here; Burn escapes the bracket characters instead.
        /// </summary>
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { return FormatString(wzIn, wzOut, ref pcchOut); }

        /// <summary>
        /// Only looks up the whole condition as a variable name, true when it is present and not
        /// "0"; Burn parses and evaluates the condition as an expression.
        /// </summary>
        public void EvaluateCondition(string wzCondition, out bool pf)
        {
            object value;
            pf = _variables.TryGetValue(wzCondition, out value) && Convert.ToString(value) != "0";
        }

        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { }
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { }
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { pnResult = 0; }
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { pnResult = 0; }
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { }
    }
}
