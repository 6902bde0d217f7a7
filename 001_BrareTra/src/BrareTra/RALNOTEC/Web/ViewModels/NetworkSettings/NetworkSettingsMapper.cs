/*
 * Copies network settings between the domain model and its view model in both directions.
 * SafeMapper copies the fields first, and the host, port, Active Directory domain and service
 * account are then set by hand. The domain password is cleared on the way to the view model.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.NetworkSettings
{
    public class NetworkSettingsMapper : BaseModelMapper<NetworkSettingsViewModel, BrareTra.RALNOTEC.Models.NetworkSettings>
    {
        public override void MapToModel(NetworkSettingsViewModel existingModel, BrareTra.RALNOTEC.Models.NetworkSettings domainModel)
        {
            existingModel = SafeMapper.Map(domainModel, existingModel);

            // Mapping leaves this blank - we need to ignore the encrypted password.
            existingModel.DomainPassword = null;
            existingModel.ServerName = domainModel.Hostname;
            existingModel.ServerPort = domainModel.Port;
            existingModel.DomainName = domainModel.NetworkSecurity?.ActiveDirectoryInfo?.Domain;
            existingModel.Username = domainModel.ServiceUsername;
        }

        public override void MapToDomain(BrareTra.RALNOTEC.Models.NetworkSettings existingDomain, NetworkSettingsViewModel model)
        {
            existingDomain = SafeMapper.Map(model, existingDomain);
            existingDomain.Hostname = model.ServerName;
            existingDomain.Port = model.ServerPort;
            // Only writes into Active Directory info that already exists; none is created when it
            // is missing.
            if (existingDomain.NetworkSecurity?.ActiveDirectoryInfo != null)
                existingDomain.NetworkSecurity.ActiveDirectoryInfo.Domain = model.DomainName;
            existingDomain.ServiceUsername = model.Username;
            // An empty or null password keeps the stored service password.
            if (!string.IsNullOrEmpty(model.Password))
                existingDomain.ServicePassword = model.Password;
        }
    }
}
