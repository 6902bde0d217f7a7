namespace BrareTra.RALNOTEC.ImportExport
{
    /// <summary>
    /// Explicit values pin each HTTP verb to a stored number; renumbering would change saved
    /// destinations.
    /// </summary>
    public enum PAHttpUploadMethod
    {
        Post = 0,
        //POST uploads the stream contents
        Put = 1,
        //PUT (same as post)
        Patch = 2,
        //PATCH (same as post)
    }
}
