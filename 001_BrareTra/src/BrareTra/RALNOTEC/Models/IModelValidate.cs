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

    public static class ModelValidateExtensions
    {
        /// <summary>
        /// Validates the model and adds its errors to the result given (as the job exporter asks its
        /// destination); returns that result.
        /// </summary>
        public static ValidateResult Validate(this IModelValidate model, ValidateResult into)
        {
            return into.Merge(model.Validate());
        }
    }
}
