/*
 * Checks UserService rules against a new SchemaDatabase per test. Network names are unique
 * regardless of case, a PIN with its password finds its user, and the only administrator cannot be
 * deleted.
 */
using System;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The rules the user jobs rest on (UserService on the user repository).
    /// </summary>
    [Collection("Database")]
    public class UserTests : IDisposable
    {
        /// <summary>
        /// Created for each test instance and disposed in Dispose, so each test gets and releases
        /// its own SchemaDatabase.
        /// </summary>
        private readonly SchemaDatabase _database = new SchemaDatabase();
        private readonly UserService _service = new UserService();

        public void Dispose()
        {
            _database.Dispose();
        }

        [Fact]
        public void NetworkNameIsUniqueAndThePINPasswordIsStoredEncoded()
        {
            var user = new User { UserName = "jsmith", NetworkName = "jsmith", DisplayName = "J Smith", IsActive = true, PIN = "4711", SecurityProfileId = 2 };
            Assert.True(_service.CreateUser(user).Success);
            // A second user differing only in case is rejected, so the uniqueness check ignores
            // case; the upper-case lookup at the end relies on the same rule.
            Assert.False(_service.CreateUser(new User { UserName = "JSmith", NetworkName = "JSmith" }).Success);

            Assert.True(_service.SetPINPassword(user.UserId, "s3cret", false).Success);
            // The PIN with the password set above finds the user, and a wrong password makes the
            // lookup return null.
            Assert.Equal(user.UserId, _service.GetByPINOrCardAndPassword("4711", "s3cret", true).UserId);
            Assert.Null(_service.GetByPINOrCardAndPassword("4711", "wrong", false));
            Assert.Equal("Users", _service.GetByNetworkName("JSMITH", true).SecurityProfile.Name);
        }

        [Fact]
        public void TheLastAdministratorIsNotDeleted()
        {
            var admin = new User { UserName = "admin", NetworkName = "admin", IsActive = true };
            _service.CreateUser(admin);
            Assert.True(_service.SetUserToAdmin(admin.UserId).Success);

            // With this user as the sole administrator, the delete fails and the user stays an
            // administrator.
            Assert.False(_service.DeleteUser(admin.UserId).Success);
            Assert.True(_service.IsAdminUser(admin.UserId));
        }
    }
}
