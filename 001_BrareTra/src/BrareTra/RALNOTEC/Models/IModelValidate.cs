namespace BrareTra.RALNOTEC.Models
{
    public interface IModelValidate
    {
        /// <summary>
        /// Shared validation entry point; problems come back in the result instead of as
        /// exceptions.
        /// </summary>
        ValidateResult Validate();
    }
}
