/*
 * Holds a view model, a domain model and one named value's original and new text, with who
 * modified it and when, alongside what ValidateResult carries; the constructor fills in none of
 * them.
 */
using BrareTra.RALNOTEC.Models;
using System;

namespace BrareTra.Web.Infrastructure
{
    public class InlineUpdateResult<TviewModel, Tmodel> : ValidateResult
        where TviewModel : class, new()
        where Tmodel : class, IModelValidate
    {

        public TviewModel ViewModel { get; set; }
        public Tmodel DomainModel { get; set; }
        public string Name { get; set; }
        public string OriginalValue { get; set; }
        public string NewValue { get; set; }
        public string UserModified { get; set; }
        public DateTime DateModified { get; set; }

        public InlineUpdateResult() : base() { }
    }
}
