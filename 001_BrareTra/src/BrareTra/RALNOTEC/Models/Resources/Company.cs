namespace BrareTra.RALNOTEC.Models.Resources
{
    /// <summary>
    /// Messages of a company's fields (the merge import form's new company; its .resx is in no part).
    /// </summary>
    public class Company
    {
        internal Company() { }

        public static string InvalidName { get { return "A company needs a name."; } }

        public static string InvalidMergeCode { get { return "A company needs a merge code."; } }
    }
}
