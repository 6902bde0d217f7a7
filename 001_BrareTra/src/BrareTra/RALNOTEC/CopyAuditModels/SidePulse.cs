using System.Collections.Generic;

namespace BrareTra.RALNOTEC.CopyAuditModels
{
    /// <summary>
    /// The side pulse settings a network copier audit terminal can be given (NCAActivity.SidePulses
    /// holds the Key of one). No part ships the terminal's side pulse resources, so the list is
    /// empty until they are added.
    /// </summary>
    public static class SidePulse
    {
        public static List<SidePulseResource> AllSidePulseResources { get; } = new List<SidePulseResource>();
    }
}
