namespace BrareTra.Web.Infrastructure
{
    using System.Linq;
    using System.Web.Mvc;

    public static class ModelStateMerge
    {
        /// <summary>
        /// Adds the errors of the other model state under the key (a field the form shows them at).
        /// </summary>
        public static void Merge(this ModelStateDictionary modelState, ModelStateDictionary other, string key)
        {
            foreach (var error in other.Values.SelectMany(v => v.Errors).ToList())
            {
                modelState.AddModelError(key, error.ErrorMessage);
            }
        }
    }
}
