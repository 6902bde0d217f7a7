/*
 * Describes a rule that matches a printer by device name, host address, port number and model, and
 * scores how specific the rule is. CalculateScores rates the patterns themselves, treating any
 * pattern containing "*" as not exact. Matches instead compares each pattern with a given
 * printer's values. Both feed AddFieldMatch, which builds ExactMatches, TotalMatches and a
 * FieldPriority bit string. Matches never resets these counters, so its result also reflects
 * whatever ran earlier on the same instance, while Validate reads ConnectionTypes as bit flags
 * naming the fields that must hold a real pattern.
 */
using System;
using System.Text.RegularExpressions;

using BrareTra.PSC;
using BrareTra.PACT;
using BrareTra.PCommon;
using BrareTra.PSC.Utilities;

using BrareTra.Resources.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Models
{
    public class PrinterMatch
        : IModelValidate
    {
        private string _DeviceMatch;
        private string _HostMatch;
        private string _PortMatch;
        private string _ModelMatch;
        /// <summary>
        /// Validate reads bits 0 to 3 as device, host, port and model; Matches and CalculateScores
        /// add one for each device, host or port pattern they test.
        /// </summary>
        private int _ConnectionTypes;
        private int _ExactMatches;
        private int _TotalMatches;
        /// <summary>
        /// One bit per tested field, appended in the order device, host, port, model, so earlier
        /// fields end up in higher bits and a larger value favours the earlier fields that matched.
        /// </summary>
        private int _FieldPriority;
        private int _NonWildcardCharCount;
        private int _DeviceId;
        private Printer _Printer;

        public string DeviceMatch { get { return _DeviceMatch; } set { _DeviceMatch = value; } }
        public string HostMatch { get { return _HostMatch; } set { _HostMatch = value; } }
        public string PortMatch { get { return _PortMatch; } set { _PortMatch = value; } }
        public string ModelMatch { get { return _ModelMatch; } set { _ModelMatch = value; } }
        public int ConnectionTypes { get { return _ConnectionTypes; } set { _ConnectionTypes = value; } }

        public int ExactMatches { get { return _ExactMatches; } set { _ExactMatches = value; } }
        public int TotalMatches { get { return _TotalMatches; } set { _TotalMatches = value; } }
        public int FieldPriority { get { return _FieldPriority; } set { _FieldPriority = value; } }
        public int NonWildcardCharCount { get { return _NonWildcardCharCount; } set { _NonWildcardCharCount = value; } }

        public Printer Printer { get { return _Printer; } set { _Printer = value; } }

        protected internal int DeviceId { get { return _DeviceId; } set { _DeviceId = value; } }

        public bool Matches(Printer toMatch)
        {
            // Trim throws when a host, port or model pattern is null, so those must be set before
            // this runs.
            if (_DeviceMatch != null && _DeviceMatch.Trim() != "")
            {
                // Device, host and model comparisons ignore case under the current culture.
                bool match = _DeviceMatch.Equals(toMatch.DeviceName, StringComparison.CurrentCultureIgnoreCase);
                AddFieldMatch(PrinterRuleResources.DeviceExactMatchField, match ? 1 : 0);

                // Adds the length of the printer's value only when it equals the pattern.
                _NonWildcardCharCount += match ? 
                    toMatch.DeviceName.Length : 0;
                // The model branch below does not add to ConnectionTypes; only device, host and
                // port do.
                _ConnectionTypes++;
            }

            if (_HostMatch.Trim() != "")
            {
                bool match = _HostMatch.Equals(toMatch.HostAddress, StringComparison.CurrentCultureIgnoreCase);
                AddFieldMatch(PrinterRuleResources.HostExactMatchField, match ? 1 : 0);
                _NonWildcardCharCount += match ? 
                    toMatch.HostAddress.Length : 0; _ConnectionTypes++;
            }

            if (_PortMatch.Trim() != "")
            {
                // Compared ordinally with the port number's text, and the pattern itself is not
                // trimmed, so " 9100" passes the blank test but does not equal port 9100.
                bool match = _PortMatch.Equals(toMatch.PrinterPortNumber.ToString());
                AddFieldMatch(PrinterRuleResources.PortExactMatchField, match ? 1 : 0);
                _NonWildcardCharCount += match ? 
                    toMatch.PrinterPortNumber.ToString().Length : 0;
                _ConnectionTypes++;
            }

            if (_ModelMatch.Trim() != "")
            {
                bool match = _ModelMatch.Equals(toMatch.PrinterModel, StringComparison.CurrentCultureIgnoreCase);
                AddFieldMatch(PrinterRuleResources.ModelExactMatchField, match ? 1 : 0);
                _NonWildcardCharCount += match ? 
                    toMatch.PrinterModel.Length : 0;
            }

            // True when at least one tested field equalled its pattern.
            return _ExactMatches > 0;
        }

        /// <summary>
        /// exact must be 0 or 1, since it is ORed straight into the low bit. Example: FieldPriority
        /// 2 (binary 10) with exact 1 becomes 5 (binary 101). TotalMatches counts every tested
        /// field, whether or not it matched.
        /// </summary>
        private void AddFieldMatch(string field, int exact)
        {
            _ExactMatches += exact;
            _TotalMatches++;
            _FieldPriority = (_FieldPriority << 1) | exact;
        }

        public void CalculateScores()
        {
            // reset values incase this was calculated allready
            _FieldPriority = 0;
            _TotalMatches = 0;
            _NonWildcardCharCount = 0;
            _ExactMatches = 0;

            // Test for exact matches
            if (_DeviceMatch != null && _DeviceMatch.Trim() != "")
            {
                // Device is counted only when non-blank, but the host, port and model checks below
                // need only a non-null pattern, so an empty one counts as an exact match because
                // it holds no "*".
                AddFieldMatch(PrinterRuleResources.DeviceExactMatchField, _DeviceMatch.Contains("*") ? 0 : 1);
                _ConnectionTypes++;
            }

            if (_HostMatch != null)
            {
                AddFieldMatch(PrinterRuleResources.HostExactMatchField, _HostMatch.Contains("*") ? 0 : 1);
                _ConnectionTypes++;
            }

            if (_PortMatch != null)
            {
                AddFieldMatch(PrinterRuleResources.PortExactMatchField, _PortMatch.Contains("*") ? 0 : 1);
                _ConnectionTypes++;
            }

            if (_ModelMatch != null)
            {
                AddFieldMatch(PrinterRuleResources.ModelExactMatchField, _ModelMatch.Contains("*") ? 0 : 1);
            }

            // Non-Wildcard character counting
            _NonWildcardCharCount +=
                // Device Match if not supplied with all wildcards
                _DeviceMatch != null
                    && !_DeviceMatch.Equals("")
                    && !_DeviceMatch.Equals("*")
                    ? _DeviceMatch.Length : 0;

            _NonWildcardCharCount +=
                // Host Match if not supplied with all wildcards
                _HostMatch != null
                    && !_HostMatch.Equals("")
                    && !_HostMatch.Equals("*")
                ? _HostMatch.Length : 0;

            _NonWildcardCharCount +=
                // Port Match if not supplied with all wildcards
                _PortMatch != null
                                    && !_PortMatch.Equals("")
                    && !_PortMatch.Equals("*")
                ? _PortMatch.Length : 0;

            _NonWildcardCharCount +=
                // Model Match if not supplied with all wildcards
                _ModelMatch != null
                                    && !_ModelMatch.Equals("")
                    && !_ModelMatch.Equals("*")
                ? _ModelMatch.Length : 0;
        }

        /// <summary>
        /// Each set bit of ConnectionTypes requires its field to hold something other than null,
        /// empty or a lone "*". Example: ConnectionTypes 6 (binary 110) checks host and port only.
        /// Bit 3 is model.
        /// </summary>
        public ValidateResult Validate()
        {
            ValidateResult vRes = new ValidateResult();

            int ruleType = ConnectionTypes;

            if ((ruleType & 1) == 1
                && (_DeviceMatch == null
                    || _DeviceMatch.Equals("")
                    || _DeviceMatch.Equals("*")))
            {
                vRes.Err("DeviceMatch", PrinterRuleResources.DeviceCannotBeBlank);
            }

            if ((ruleType & (1 << 1)) == (1 << 1)
                && (_HostMatch == null
                    || _HostMatch.Equals("")
                    || _HostMatch.Equals("*")))
            {
                vRes.Err("HostMatch", PrinterRuleResources.HostCannotBeBlank);
            }

            if ((ruleType & (1 << 2)) == (1 << 2)
                && (_PortMatch == null
                    || _PortMatch.Equals("")
                    || _PortMatch.Equals("*")))
            {
                vRes.Err("PortMatch", PrinterRuleResources.PortCannotBeBlank);
            }

            // ConnectionTypes is built by adding one per device, host or port pattern, not by
            // setting bits, so bit 3 is set only when it is assigned or counted up to 8 or more.
            if ((ruleType & (1 << 3)) == (1 << 3)
                && (_ModelMatch == null
                    || _ModelMatch.Equals("")
                    || _ModelMatch.Equals("*")))
            {
                vRes.Err("ModelMatch", PrinterRuleResources.ModelCannotBeBlank);
            }

            return vRes;
        }
    }
}
