/*
 * Copies account fields between the account view model and the User entity in both directions,
 * building on BaseModelMapper, which supplies the Find and Query lookups used here. The stored
 * password text is never sent to the view: the view gets a fixed mask string instead, and
 * MapToDomain treats that mask coming back as "unchanged". A domain is shown in the view by its
 * display name but stored on the entity as an authentication URI, and each direction converts
 * between the two.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.MyAccount
{
    using System.Data.Entity;
    using System.Linq;
    using BrareTra.RALNOTEC.Common;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    ///     Basic user mapper.
    /// </summary>
    public class UserMapper : BaseModelMapper<AccountViewModel, User>
    {
        #region ParentMethods

        /// <summary>
        ///     Map To Domain.
        /// </summary>
        /// <param name="existingDomain">
        ///     The existing Domain.
        /// </param>
        /// <param name="model">
        ///     The Model.
        /// </param>
        public override void MapToDomain(User existingDomain, AccountViewModel model)
        {
            // A null model leaves the entity untouched; existingDomain itself is not checked and
            // must be non-null.
            if (model == null) return;

            existingDomain.Username = model.Username;
            existingDomain.FirstName = model.FirstName;
            existingDomain.LastName = model.LastName;
            existingDomain.Email = model.EmailAddress;
            // The Password flag records only whether a password was posted. A null password clears
            // the flag and, because null differs from the mask, also sets PasswordText to null
            // below.
            existingDomain.Password = model.Password != null;
            // MapToModel puts this mask in the view when a password exists. Receiving it back
            // means the user did not retype the password, so the stored text is kept.
            if (model.Password != "somenumberofhiddenchars")
            {
                existingDomain.PasswordText = model.Password;
            }

            existingDomain.Enabled = model.Enabled;
            existingDomain.Department = model.Department;

            existingDomain.RoleID = model.RoleID;
            existingDomain.AuthenticationMethod = model.AuthenticationMethod;

            // The entity stores the matching source's AuthenticationURI, not the name from the
            // view. If the name is null or matches no source, the entity's DomainName keeps its
            // old value.
            if (model.DomainName != null)
            {
                var domain = Find<PANetworkAuthSource>(model.DomainName);
                if (domain != null)
                {
                    existingDomain.DomainName = domain.AuthenticationURI;
                }
            }

            // An existing Allowance is updated in place, and a new one is created otherwise. Both
            // branches read model.Allowance without a null check, so callers must supply it.
            if (existingDomain.Allowance != null)
            {
                existingDomain.Allowance.AllowanceType = model.Allowance.AllowanceType;
                existingDomain.Allowance.RegularValue = model.Allowance.LimitsRegular;
                existingDomain.Allowance.ColourValue = model.Allowance.LimitsColour;
                existingDomain.Allowance.On = model.Allowance.Enabled;
            }
            else
            {
                existingDomain.Allowance = new Allowance
                {
                    AllowanceType = model.Allowance.AllowanceType,
                    RegularValue = model.Allowance.LimitsRegular,
                    ColourValue = model.Allowance.LimitsColour,
                    On = model.Allowance.Enabled
                };
            }
        }

        /// <summary>
        ///     Map To Model.
        /// </summary>
        /// <param name="existingModel">
        ///     Existing Model.
        /// </param>
        /// <param name="domainModel">
        ///     Domain Model.
        /// </param>
        public override void MapToModel(AccountViewModel existingModel, User domainModel)
        {
            existingModel.Username = domainModel.Username;
            existingModel.Role = domainModel.RoleType;
            existingModel.RoleID = domainModel.RoleID;
            // Only the mask, or null when no password is set, reaches the view; MapToDomain relies
            // on this exact string.
            existingModel.Password = domainModel.Password ? "somenumberofhiddenchars" : null;
            existingModel.EmailAddress = domainModel.Email != null ? domainModel.Email.Trim() : null;
            existingModel.FirstName = domainModel.FirstName;
            existingModel.LastName = domainModel.LastName;
            existingModel.Enabled = domainModel.Enabled;
            existingModel.ImportedAccount = domainModel.ImportedAccount;
            existingModel.AuthenticationMethod = domainModel.AuthenticationMethod;
            existingModel.Department = domainModel.Department;

            if (domainModel.DomainName != null)
            {
                // This reverses the mapping in MapToDomain: the first source whose
                // AuthenticationURI equals the stored value supplies the display name. With no
                // match, the model's DomainName is not changed.
                var domain = Query<PANetworkAuthSource>().Where(dm => dm.AuthenticationURI == domainModel.DomainName).FirstOrDefault();
                if (domain != null)
                {
                    existingModel.DomainName = domain.DomainName;
                }
            }
            
            // A missing Allowance maps to type None, zero limits and Enabled true. DefaultValue is
            // the sum of both limits; for example, regular 100 and colour 50 give 150.
            existingModel.Allowance = new AccountViewModel.AllowanceViewModel()
            {
                AllowanceType = domainModel.Allowance != null
                        ? domainModel.Allowance.AllowanceType
                        : PAAllowanceType.None,
                DefaultValue = (domainModel.Allowance != null
                        ? domainModel.Allowance.RegularValue
                        : 0)
                    + (domainModel.Allowance != null
                        ? domainModel.Allowance.ColourValue
                        : 0),
                Enabled = domainModel.Allowance == null || domainModel.Allowance.On,
                LimitsColour = domainModel.Allowance?.ColourValue ?? 0,
                LimitsRegular = domainModel.Allowance?.RegularValue ?? 0
            };
        }

        #endregion
    }
}
