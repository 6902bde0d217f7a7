/*
 * Copies a report group parameter between its view model and its domain form, in both directions.
 * The base mapper handles the shared fields first, and then the group membership type is carried
 * across.
 */
using System;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Reporting;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class ParameterGroupMapper : BaseParameterMapper<ParameterGroupViewModel, ParameterGroup>
    {
        private readonly IGroupService groupService;

        #region Constructors

        /// <summary>
        /// The parameterless constructor builds its own GroupService over new unit-of-work and
        /// repository factories, while the other constructor takes the service from the caller.
        /// </summary>
        public ParameterGroupMapper()
            : this(new GroupService(new UnitOfWorkFactory(), new RepositoryFactory()))
        {
        }

        public ParameterGroupMapper(IGroupService groupService)
            : base()
        {
            this.groupService = groupService;
        }

        #endregion

        #region Public Methods

        #endregion

        #region Public Overrides

        public override void MapToDomain(ParameterGroup existingDomain, ParameterGroupViewModel model)
        {
            base.MapToDomain(existingDomain, model);

            // This runs after the base call, so the membership type set here is the final value on
            // the domain object.
            existingDomain.GroupType = (PAGroupMembershipType)model.Type;
        }

        public override void MapToModel(ParameterGroupViewModel existingModel, ParameterGroup domainModel)
        {
            base.MapToModel(existingModel, domainModel);

            existingModel.Type = domainModel.GroupType;
        }

        #endregion

        #region Protected Methods

        #endregion
    }
}
