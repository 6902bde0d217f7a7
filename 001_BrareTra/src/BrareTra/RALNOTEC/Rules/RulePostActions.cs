namespace BrareTra.RALNOTEC.Rules
{
    /// <summary>
    /// What becomes of a job once the last rule has run (the rules list's last row, RuleController.PostActionList).
    /// </summary>
    public enum RulePostActions
    {
        /// <summary>The job goes on as the rules left it.</summary>
        Accept
    }
}
