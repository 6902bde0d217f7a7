/*
 * Maps between ClientLogoViewModel and ClientLogo through BaseModelMapper and adds no mapping
 * setup of its own.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    public class ClientLogoMapper : BaseModelMapper<ClientLogoViewModel, ClientLogo>
    {
        #region Construction

        public ClientLogoMapper()
        {
        }

        #endregion
    }
}
