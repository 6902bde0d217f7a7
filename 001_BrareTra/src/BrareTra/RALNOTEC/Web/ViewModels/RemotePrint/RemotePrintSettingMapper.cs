using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.RemotePrint
{
    /// <summary>
    /// Maps only the enable flags (the gateway's has no setting in this version's settings model);
    /// other settings on the domain object are left untouched when saving.
    /// </summary>
    public class RemotePrintSettingMapper : BaseModelMapper<RemotePrintSettingViewModel, RemotePrintServiceSettings>
    {
        #region Methods
        public override void MapToDomain(RemotePrintServiceSettings existingDomain, RemotePrintSettingViewModel model)
        {
            // Writes into the existing domain object rather than creating one, so unmapped fields
            // keep their stored values.
            existingDomain.IsEnabled = model.RemotePrintServiceEnabled;
#if REMOTE_PRINT_GATEWAY_SETTING
            existingDomain.EnableRemotePrintGateway = model.RemotePrintGatewayEnabled;
#endif
        }

        /// <summary>
        /// The Chrome support message is not filled here, so it stays whatever the caller set on
        /// the view model.
        /// </summary>
        public override void MapToModel(RemotePrintSettingViewModel existingModel, RemotePrintServiceSettings domainModel)
        {
            existingModel.RemotePrintServiceEnabled = domainModel.IsEnabled;
#if REMOTE_PRINT_GATEWAY_SETTING
            existingModel.RemotePrintGatewayEnabled = domainModel.EnableRemotePrintGateway;
#endif
        }
        #endregion
    }
}
