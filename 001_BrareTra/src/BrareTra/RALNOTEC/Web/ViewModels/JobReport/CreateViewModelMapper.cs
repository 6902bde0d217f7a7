using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Common.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobReport
{
    /// <summary>
    /// Custom mapping code between the view model and the domain model
    /// </summary>
    public class CreateViewModelMapper : BaseModelMapper<CreateViewModel, JobCustomReport>
    {
        /// <summary>
        /// The date and time preference this mapper was built with, kept for the whole life of the
        /// mapper.
        /// </summary>
        private readonly DateTimePreference dateTimePreference;

        /// <summary>
        /// Creates an object of type CreateViewModelMapper along with a domain object 
        /// </summary>
        /// <param name="dateTimePreference">Date and time format preference</param>
        public CreateViewModelMapper(DateTimePreference dateTimePreference)
        {
            // The preference is stored as it is passed in, with no null check, so a null argument
            // is kept as null.
            this.dateTimePreference = dateTimePreference;
        }

        /// <summary>
        /// Map the view model to the domain object
        /// </summary>
        /// <param name="existingDomain">An existing domain object</param>
        /// <param name="model">In process view model</param>
        public override void MapToDomain(JobCustomReport existingDomain, CreateViewModel model)
        {
        }
    }
}
