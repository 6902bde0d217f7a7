namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The contexts the repositories open for themselves: NewDb is a short-lived context on the
    /// program's database, apart from the unit of work's, which its caller saves and disposes.
    /// </summary>
    internal static class DB
    {
        public static BrareTraEntities NewDb()
        {
            return new BrareTraEntities();
        }
    }
}
