/*
 * Copies the remote print enable flags between the settings view model and the domain settings in
 * both directions. Each method writes into an existing object passed in and creates nothing.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.RemotePrint
{
    public class RemotePrintSettingMapper : BaseModelMapper<RemotePrintSettingViewModel, RemotePrintServiceSettings>
    {
        #region Methods
        /// <summary>
        /// Only IsEnabled and EnableRemotePrintGateway are set, so this method leaves every other
        /// member of existingDomain as it was.
        /// </summary>
        public override void MapToDomain(RemotePrintServiceSettings existingDomain, RemotePrintSettingViewModel model)
        {
            existingDomain.IsEnabled = model.RemotePrintServiceEnabled;
            existingDomain.EnableRemotePrintGateway = model.RemotePrintGatewayEnabled;
        }

        public override void MapToModel(RemotePrintSettingViewModel existingModel, RemotePrintServiceSettings domainModel)
        {
            existingModel.RemotePrintServiceEnabled = domainModel.IsEnabled;
            existingModel.RemotePrintGatewayEnabled = domainModel.EnableRemotePrintGateway;
        }
        #endregion
    }
}
