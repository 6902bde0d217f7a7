/*
 * Manages security profile records by running named stored procedures through a repository that
 * each method gets from the injected repository factory. Create and Update first call
 * ValidateSecurityProfile, which adds name checks to the entity's own validation result, and they
 * write only when that result succeeds. Delete and GetNumberOfUsersInProfile both read a user
 * count from the same procedure's output parameter. Delete refuses while that count is above zero,
 * and MoveUsersToNewProfile can reassign those users to another profile.
 */
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BrareTra.RALNOTEC.DataLayer
{
    public partial class SecurityProfileService : ISecurityProfileService
    {
        private IUnitOfWorkFactory unitOfWorkFactory;
        /// <summary>
        /// Each method calls Create&lt;T&gt;() on this factory itself rather than keeping a
        /// repository in a field.
        /// </summary>
        private IRepositoryFactory repositoryFactory;

        /// <summary>
        /// Leaves both factories unassigned, so every repository-based member below needs the
        /// two-argument constructor.
        /// </summary>
        public SecurityProfileService()
        { }

        public SecurityProfileService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// The number of users; while there are none, a new profile becomes the default.
        /// </summary>
        public int UserCount
        {
            // Loads every user through GetAll and takes the list's Count, so the cost grows with
            // the number of users.
            get { return repositoryFactory.Create<User>().GetAll().Count; }
        }

        public List<SecurityProfile> GetAll()
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            return securityProfileRepo.GetAll();
        }

        public SecurityProfile GetById(int id)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "Id", Value = id }
            };

            // Retrieve returns a single SecurityProfile, matched by the Id parameter.
            return securityProfileRepo.Retrieve("spGetSecurityProfileById", parameters);
        }

        public SecurityProfile GetDefault()
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();
            var parameters = new List<SqlParameter>();

            // The empty parameter list means the procedure is called with no arguments.
            return securityProfileRepo.Retrieve("GetDefaultSecurityProfile", parameters);
        }

        /// <summary>
        /// ValidateSecurityProfile supplies the id: 0 for a new profile, or the profile's own Id
        /// for an update.
        /// </summary>
        public bool CheckDuplicateName(string name, int id)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "Name", Value = name },
                new SqlParameter {ParameterName = "Id", Value = id  }
            };

            int count = securityProfileRepo.ExecuteScalar("CheckDuplicateSecurityProfileName", parameters);
            // Any count above zero counts as a duplicate: a count of 1 returns true and a count of
            // 0 returns false.
            return count > 0;
        }

        public ValidateResult Create(SecurityProfile toCreate)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();
            // Validation runs before any write. If it fails, the result comes back with its errors
            // and nothing is inserted.
            ValidateResult result = ValidateSecurityProfile(toCreate, ValidationType.Create);

            if (result.Success)
            {
                var parameters = new List<SqlParameter>() {
                    new SqlParameter {ParameterName = "Name", Value = toCreate.Name },
                    new SqlParameter {ParameterName = "CreatedBy", Value = toCreate.CreatedBy },
                    new SqlParameter {ParameterName = "IsReadOnly", Value = toCreate.IsReadOnly },
                    new SqlParameter {ParameterName = "IsActiveDirectory", Value = toCreate.IsActiveDirectory }
                };

                securityProfileRepo.Insert(toCreate, "spInsertSecurityProfile", parameters);
                // SavedId is copied from toCreate.Id after Insert, so it reports whatever Id the
                // entity holds once Insert returns.
                result.SavedId = toCreate.Id;
                result.ResultObject = toCreate;
            }

            return result;
        }

        public ValidateResult Update(SecurityProfile toUpdate)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();
            ValidateResult result = ValidateSecurityProfile(toUpdate, ValidationType.Update);

            if (result.Success)
            {
                var parameters = new List<SqlParameter>() {
                    new SqlParameter {ParameterName = "Name", Value = toUpdate.Name },
                    new SqlParameter {ParameterName = "Id", Value = toUpdate.Id },
                    new SqlParameter {ParameterName = "ModifiedBy", Value = toUpdate.ModifiedBy },
                    new SqlParameter {ParameterName = "IsReadOnly", Value = toUpdate.IsReadOnly },
                    new SqlParameter {ParameterName = "IsActiveDirectory", Value = toUpdate.IsActiveDirectory }
                };

                securityProfileRepo.SaveOrUpdate(toUpdate, "spUpdateSecurityProfile", parameters);
                // Unlike Create, this leaves ResultObject unset and reports only the Id.
                result.SavedId = toUpdate.Id;
            }

            return result;
        }

        public void SetDefault(int id)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "Id", Value = id }
            };

            // The procedure runs through Retrieve with the Id, and the returned value is
            // discarded.
            securityProfileRepo.Retrieve("spSetSecurityProfileDefault", parameters);
        }

        public ValidateResult Delete(int id)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();
            ValidateResult result = new ValidateResult();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "SecurityProfileID", Value = id },
                new SqlParameter { ParameterName = "HasUsersInProfile", Direction = System.Data.ParameterDirection.Output }
            };

            securityProfileRepo.Retrieve("spGetNumberofUsersInSecurityProfile", parameters);

            // The null check comes before the cast, so a null output skips to the else branch and
            // deletes. For example, a value of 3 adds the error and keeps the profile, while 0
            // deletes it.
            if (parameters[1].Value != null &&
                (Int32)parameters[1].Value > 0)
            {
                // No exception is thrown here, so the caller learns of the refusal only from the
                // errors in the returned result.
                result.AddError(__PAResources._SecurityProfile_CouldNotDelete, "Id", ValidationErrorType.SecurityProfileHasResources);
            }
            else
            {
                securityProfileRepo.Delete(id);
            }

            return result;
        }

        public int GetNumberOfUsersInProfile(int id)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "SecurityProfileID", Value = id },
                new SqlParameter { ParameterName = "HasUsersInProfile", Direction = System.Data.ParameterDirection.Output }
            };

            securityProfileRepo.Retrieve("spGetNumberofUsersInSecurityProfile", parameters);
            // Reads the same output parameter as Delete, but casts it directly without the null
            // check.
            return (Int32)parameters[1].Value;
        }

        public void MoveUsersToNewProfile(int currentProfileId, int newProfileId, string userModified)
        {
            var securityProfileRepo = repositoryFactory.Create<SecurityProfile>();

            var parameters = new List<SqlParameter>() {
                new SqlParameter {ParameterName = "CurrentProfileId", Value = currentProfileId },
                new SqlParameter {ParameterName = "NewProfileId", Value = newProfileId },
                new SqlParameter {ParameterName = "@UserModified", Value = userModified }
            };

            // The value returned by ExecuteScalar is ignored, so the procedure is run only for its
            // effect.
            securityProfileRepo.ExecuteScalar("spMoveUsersToNewSecurityProfile", parameters);
        }

        /// <summary>
        /// Chooses which Id ValidateSecurityProfile passes to CheckDuplicateName.
        /// </summary>
        private enum ValidationType
        {
            Create,
            Update
        }

        /// <summary>
        /// A profile needs a name that no other profile has (a new one is checked against all).
        /// </summary>
        private ValidateResult ValidateSecurityProfile(SecurityProfile toValidate, ValidationType validationType)
        {
            // Starts from the entity's own Validate result and appends the name errors to it, so
            // both kinds of error come back together.
            ValidateResult result = toValidate.Validate();
            if (string.IsNullOrWhiteSpace(toValidate.Name))
                result.AddError(__PAResources._SecurityProfile_NameRequired, "Name");
            else if (CheckDuplicateName(toValidate.Name, validationType == ValidationType.Create ? 0 : toValidate.Id))
                result.AddError(__PAResources._SecurityProfile_NameTaken, "Name");
            return result;
        }
    }
}
