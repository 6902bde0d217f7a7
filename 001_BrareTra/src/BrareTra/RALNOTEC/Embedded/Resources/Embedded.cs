namespace BrareTra.RALNOTEC.Embedded.Resources
{
    /// <summary>
    /// Messages of the embedded copiers and their forms (the validation attributes of the embedded
    /// view models).
    /// </summary>
    public class Embedded
    {
        internal Embedded() { }

        public static string InvalidName { get { return "A name is required."; } }

        public static string DuplicateCopier { get { return "A copier of this type with this serial number is already registered."; } }
    }
}
