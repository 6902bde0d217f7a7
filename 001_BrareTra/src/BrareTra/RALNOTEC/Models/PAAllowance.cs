using System;
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// Whether a model object is new or was read from the store.
    /// </summary>
    public enum PAModelState
    {
        New,
        Retrieved
    }

    /// <summary>
    /// An account's allowance policy (the user profile's allowance maps, UserProfileMapper): what it
    /// tracks, grants and costs, how it repeats, the paper formats it counts and its limits. Of an
    /// account's own policy and its group's, the newer (DateModifiedUTC) applies. No table stores one.
    /// </summary>
    public class PAAllowance
    {
        public PAAllowance() : this(PAModelState.New) { }
        public PAAllowance(PAModelState state) { State = state; }

        public PAModelState State { get; private set; }
        public DateTime DateModifiedUTC { get; set; }
        public PAAllowanceType AllowanceType { get; set; }

        public bool PrintTrack { get; set; }
        public bool ScanTrack { get; set; }
        public bool FaxTrack { get; set; }
        public bool CopyTrack { get; set; }
        public bool EmailTrack { get; set; }
        public bool EmailAtt { get; set; }
        public bool SendToTrack { get; set; }
        public bool CommunicationTrack { get; set; }
        public bool FaxIn { get; set; }
        public bool EmailIn { get; set; }
        public bool InternetFaxIn { get; set; }

        public bool IsGrant { get; set; }
        public int PageTally { get; set; }
        public int FeatureSet { get; set; }
        public decimal FaxOutBW2Grant { get; set; }
        public decimal FaxOutColor2Grant { get; set; }
        public decimal FaxInGrant { get; set; }

        public int CostEntryType { get; set; }
        public decimal CostBWAmount { get; set; }
        public decimal CostColorAmount { get; set; }
        public decimal CostBWModifier { get; set; }
        public decimal CostColorModifier { get; set; }

        public PADateTimeRepeatType RepeatType { get; set; }
        public int RepeatEvery { get; set; }
        public int RepeatDay { get; set; }
        public DateTime? RepeatDate { get; set; }
        public int RepeatMonth { get; set; }

        /// <summary>The units of the paper formats counted, and the formats counted in mono and colour.</summary>
        public PAPaperSizeUnits FormatType { get; set; }
        public PAMediaTypeList FormatBW { get; set; }
        public PAMediaTypeList FormatColor { get; set; }

        public decimal AbsoluteLimit { get; set; }
        public decimal EmailLimit { get; set; }
        public decimal EmailLimitPerMessage { get; set; }
        public decimal FileFormatLimit { get; set; }
        public decimal FaxEmailOutLimit { get; set; }
        public decimal FaxEmailOutLimitPerMessage { get; set; }
        public decimal FaxEmailOutAddressLimit { get; set; }
        public decimal FaxOutBW2LimitBWTally { get; set; }
        public decimal FaxOutColor2LimitBWTally { get; set; }
        public decimal FaxOutColor2LimitColorTally { get; set; }
        public decimal FaxOutBW2Limit { get; set; }
        public decimal FaxOutColor2Limit { get; set; }
        public decimal FaxInLimit { get; set; }
    }

    /// <summary>
    /// A paper format an allowance can count, by name, and whether it counts it.
    /// </summary>
    public class PAMediaType
    {
        public string Name { get; set; }
        public bool Selected { get; set; }

        /// <summary>
        /// The formats of the units (inches: the US sizes; else the ISO ones), all counted.
        /// </summary>
        public static List<PAMediaType> DefaultMediaList(PAPaperSizeUnits units)
        {
            var sizes = units == PAPaperSizeUnits.Inches
                ? new[] { ReportPaperSize.Letter, ReportPaperSize.Legal }
                : new[] { ReportPaperSize.A4, ReportPaperSize.A3 };
            return sizes.Select(s => new PAMediaType { Name = s.ToString(), Selected = true }).ToList();
        }
    }

    /// <summary>
    /// The formats an allowance counts: the names of the counted media.
    /// </summary>
    public class PAMediaTypeList : List<string>
    {
        public PAMediaTypeList(IEnumerable<PAMediaType> media)
            : base((media ?? new PAMediaType[0]).Where(m => m.Selected).Select(m => m.Name)) { }

        /// <summary>
        /// The formats of the units, those of this list counted.
        /// </summary>
        public List<PAMediaType> ToList(PAPaperSizeUnits units)
        {
            List<PAMediaType> media = PAMediaType.DefaultMediaList(units);
            media.ForEach(m => m.Selected = Contains(m.Name));
            return media;
        }
    }

    /// <summary>
    /// A user profile's account: its own allowance policy and its group's.
    /// </summary>
    public class PAAccount
    {
        public PAAllowance Allowance { get; set; }
        public PAAllowance GroupAllowance { get; set; }
    }
}
