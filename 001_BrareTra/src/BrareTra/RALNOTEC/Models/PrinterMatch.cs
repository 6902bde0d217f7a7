namespace BrareTra.RALNOTEC.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A printer-selection rule. Its four text patterns use asterisk wildcards and are checked by
    /// Validate so that at least one is defined. The score properties are plain stored values with
    /// no logic of their own here.
    /// </summary>
    public class PrinterMatch : IModelValidate
    {
        private string _DeviceMatch;

        private string _HostMatch;

        private string _PortMatch;

        private string _ModelMatch;

        /// <summary>
        /// Held as a plain integer with no range check in this class.
        /// </summary>
        private int _ConnectionTypes;

        private int _ExactMatches;

        private int _TotalMatches;

        private int _FieldPriority;

        private int _NonWildcardCharCount;

        private int _DeviceId;

        private Printer _Printer;

        /// <summary>
        /// String to match against the Device (name) of the printer.
        /// Wildcard character is asterisk (*).
        /// </summary>
        public string DeviceMatch
        {
            get
            {
                return this._DeviceMatch;
            }

            set
            {
                this._DeviceMatch = value;
            }
        }

        /// <summary>
        /// String to match against the Host (server) of the printer.
        /// Wildcard character is asterisk (*).
        /// </summary>
        public string HostMatch
        {
            get
            {
                return this._HostMatch;
            }

            set
            {
                this._HostMatch = value;
            }
        }

        /// <summary>
        /// String to match against the Port of the printer.
        /// Wildcard character is asterisk (*).
        /// </summary>
        public string PortMatch
        {
            get
            {
                return this._PortMatch;
            }

            set
            {
                this._PortMatch = value;
            }
        }

        /// <summary>
        /// String to match against the Model of the printer.
        /// Wildcard character is asterisk (*).
        /// </summary>
        public string ModelMatch
        {
            get
            {
                return this._ModelMatch;
            }

            set
            {
                this._ModelMatch = value;
            }
        }

        /// <summary>
        /// A value representing the type of connection of the printer.
        /// If the connection type of a printer does not match one selected,
        /// the Printer Match will not match.
        /// </summary>
        public int ConnectionTypes
        {
            get
            {
                return this._ConnectionTypes;
            }

            set
            {
                this._ConnectionTypes = value;
            }
        }

        /// <summary>
        /// A count of how many exact matches between the matching printers
        /// printer and this printer. case insensitive.
        /// </summary>
        public int ExactMatches
        {
            get
            {
                return this._ExactMatches;
            }

            set
            {
                this._ExactMatches = value;
            }
        }

        /// <summary>
        /// A count of how many total exact and wildcard matches between the matching printers
        /// printer and this printer, case insensitive.
        /// </summary>
        public int TotalMatches
        {
            get
            {
                return this._TotalMatches;
            }

            set
            {
                this._TotalMatches = value;
            }
        }

        /// <summary>
        /// A value representing the total fields defined in the rule.
        /// </summary>
        public int FieldPriority
        {
            get
            {
                return this._FieldPriority;
            }

            set
            {
                this._FieldPriority = value;
            }
        }

        /// <summary>
        /// The count of how many non-wildcard fields are defined in the rule.
        /// </summary>
        public int NonWildcardCharCount
        {
            get
            {
                return this._NonWildcardCharCount;
            }

            set
            {
                this._NonWildcardCharCount = value;
            }
        }

        public Printer Printer
        {
            get
            {
                return this._Printer;
            }

            set
            {
                this._Printer = value;
            }
        }

        /// <summary>
        /// Checks to see if another printer passed as a parameter matches the filters of the
        /// calling printer.
        /// </summary>
        /// <param name="toMatch">
        /// The definition of the printer to evaluate.
        /// </param>
        /// <returns>
        /// True if toMatch satisfies the filters of the object performing the match,
        /// false otherwise.
        /// </returns>
        public bool Matches(Printer toMatch)
        {
            return Like(toMatch.Name, _DeviceMatch) && Like(toMatch.Host, _HostMatch) && Like(toMatch.Port, _PortMatch) && Like(toMatch.ManufacturerModel, _ModelMatch);
        }

        /// <summary>
        /// An empty pattern matches anything; otherwise the whole value, case ignored, * any text.
        /// </summary>
        private static bool Like(string value, string pattern)
        {
            return string.IsNullOrEmpty(pattern) || System.Text.RegularExpressions.Regex.IsMatch(value ?? "",
                "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Get the scores for this printer match.
        /// </summary>
        public void CalculateScores()
        {
        }

        public ValidateResult Validate()
        {
            // Stays at the type's default value and is what the failing branch hands back, as
            // distinct from ValidateResult.OK on success.
            ValidateResult result = default(ValidateResult);
            // A rule must constrain at least one of the four text fields. Each is compared to
            // empty through AreEqual, so null, empty or any mix of the two across all four fails
            // this check. Whitespace is not trimmed, so a single space counts as a defined field.
            if (AreEqual(this._DeviceMatch, string.Empty) && AreEqual(this._HostMatch, string.Empty) && AreEqual(this._PortMatch, string.Empty) && AreEqual(this._ModelMatch, string.Empty))
            {
                // Code 0 goes with this single rule, the only failure this method reports.
                AddError("Must at least match one field.", 0);
                return result;
            }
            // Reached only when at least one pattern has text. ConnectionTypes and the score
            // fields play no part in this check.
            return new ValidateResult();
        }

        private void AddError(string message, int code)
        {
        }

        private bool AreEqual(string first, string second)
        {
            // Null and empty count as equal and case is ignored by ordinal comparison, so a
            // pattern left null reads the same as one cleared to empty text, and "ABC" equals
            // "abc".
            return string.Equals(first ?? string.Empty, second ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// NotMapped keeps Entity Framework from reading or writing a column for this value. It
        /// lives only on the object in memory, and is visible only to derived types and this
        /// assembly.
        /// </summary>
        [NotMapped]
        protected internal int DeviceId
        {
            get
            {
                return this._DeviceId;
            }
            set
            {
                this._DeviceId = value;
            }
        }
    }
}
