/*
 * Declares the mapper between the company report parameter and its view model. It can hold a
 * company service, and its two mapping overrides leave both objects as they are.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterCompanyMapper : BaseParameterMapper<ParameterCompanyViewModel, ParameterCompany>
    {
        #region Private Variables

        private ICompanyService companyService;

        #endregion //Private Variables

        #region Constructor

        public ParameterCompanyMapper()
        {

        }

        /// <summary>
        /// Keeps the given service for this instance. The parameterless constructor leaves the
        /// field null.
        /// </summary>
        public ParameterCompanyMapper(ICompanyService companyService)
        {
            this.companyService = companyService;
        }

        #endregion //Constructor

        #region Public Methods

        #region Inherited Methods

        public override void MapToDomain(ParameterCompany existingDomain, ParameterCompanyViewModel model)
        {
        }

        public override void MapToModel(ParameterCompanyViewModel existingModel, ParameterCompany domainModel)
        {
        }


        #endregion //Inherited Methods

        #endregion //Public Methods

    }
}
