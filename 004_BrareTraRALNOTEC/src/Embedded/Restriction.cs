using System;

namespace BrareTra.RALNOTEC.Embedded
{
    /// <summary>
    /// Defines an embedded application restriction.
    /// </summary>
    [Serializable]
    public class Restriction
    {
        /// <summary>
        /// Action associated with the restriction.
        /// </summary>
        public RestrictionActionType Action { get; set; }

        /// <summary>
        /// Function associated with the restriction.
        /// </summary>
        public RestrictionFunctionType Function { get; set; }

        /// <summary>
        /// Group identifier.
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// Relevance of the restriction when received by the application.  When two restrictions
        /// match or the restrictions conflict, the restriction with the higher relevance will be enforced.
        /// </summary>
        public int Relevance { get { return (int)Function; } }

        /// <summary>
        /// Clone a restriction
        /// </summary>
        public Restriction Clone()
        {
            // Relevance is not copied because it is computed from Function on every read.
            Restriction r = new Restriction();
            r.Action = this.Action;
            r.Function = this.Function;
            r.GroupId = this.GroupId;
            return r;
        }
    }
}
