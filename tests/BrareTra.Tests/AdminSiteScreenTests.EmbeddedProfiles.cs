/*
 * Exercises the embedded profile controller. Profiles are created as Xerox type, read back through
 * the list partial and the edit page, and changed through UpdateInline, CopyProfile and Delete.
 * The tests check that inline edits keep restrictions and limits written straight to the store,
 * that a copy is independent of its source, that names clash regardless of case, and that a
 * profile a copier uses cannot be deleted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile;
using Ninject;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The embedded profiles screen: create, list, edit, copy and delete profiles.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        private ActionResult CreateEmbeddedProfile(string name)
        {
            // Every profile here is PACopierType.Xerox, while the copiers in these tests are
            // XeroxEmbedded.
            return Controller<EmbeddedProfileController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile.CreateViewModel { Type = PACopierType.Xerox, Name = name });
        }

        private List<ProfileListItemViewModel> EmbeddedProfiles()
        {
            // Unlike EmbeddedDevices, this casts without a check, so a result other than a partial
            // view throws.
            return ((IEnumerable<ProfileListItemViewModel>)((PartialViewResult)Controller<EmbeddedProfileController>().ProfileList()).Model).ToList();
        }

        private EditViewModel EmbeddedProfilePage(int id)
        {
            return (EditViewModel)((ViewResult)Controller<EmbeddedProfileController>().Edit(id)).Model;
        }

        [Fact]
        public void EmbeddedProfileIsCreatedListedAndEditedInPlace()
        {
            var created = CreateEmbeddedProfile("Reception");

            Assert.True((bool)Field(created, "OperationSucceeded"));
            var listed = EmbeddedProfiles().Single();
            Assert.Equal(((int)Field(created, "EditId"), "Reception", PACopierType.Xerox), (listed.ProfileId, listed.Name, listed.Type));

            // the profile's rules show on its page and stay through an inline edit
            var embedded = _kernel.Get<BrareTra.RALNOTEC.DataLayer.IEmbeddedService>();
            // Restrictions and limits go in through IEmbeddedService. The inline edits that follow
            // must leave them in place.
            var stored = embedded.GetProfile(listed.ProfileId);
            stored.Configuration.Restrictions = new List<Restriction> { new Restriction { GroupId = 4, Function = RestrictionFunctionType.Scan, Action = RestrictionActionType.Allow } };
            stored.Configuration.LimitSettings = new LimitSettings { Limits = new List<Limit> { new Limit { LimitType = PALimitType.MonoPages, Value = 50, Title = "Mono pages" } } };
            embedded.UpdateProfile(stored);
            Assert.Equal("True", Field(Controller<EmbeddedProfileController>().UpdateInline(listed.ProfileId, "Name", "Front desk"), "Success"));
            Assert.Equal("True", Field(Controller<EmbeddedProfileController>().UpdateInline(listed.ProfileId, "AuthOption", "CardReaderOrPin"), "Success"));
            var page = EmbeddedProfilePage(listed.ProfileId);
            Assert.Equal(("Front desk", CopierAuthOption.CardReaderOrPin), (page.Name, page.AuthOption));
            // On the page, the restriction's Function shows as RestrictionType, and Action Allow
            // shows as a true Allow flag.
            Assert.Equal((4, RestrictionFunctionType.Scan, true), (page.Restrictions.Single().GroupId, page.Restrictions.Single().RestrictionType, page.Restrictions.Single().Allow));
            // The limit type shows as its int value, and the limit as the decimal 50.
            Assert.Equal(((int)PALimitType.MonoPages, 50m), (page.LimitSettings.Limits.Single().Type, page.LimitSettings.Limits.Single().Limit));
        }

        [Fact]
        public void EmbeddedProfileIsCopiedWithItsSettingsAndDeleted()
        {
            int reception = (int)Field(CreateEmbeddedProfile("Reception"), "EditId");
            Controller<EmbeddedProfileController>().UpdateInline(reception, "AuthOption", "PIN");

            // The copy takes Reception's AuthOption PIN. Changing Lobby afterwards leaves
            // Reception at PIN.
            var copied = Controller<EmbeddedProfileController>().CopyProfile(new CopyViewModel { EmbeddedId = reception, Name = "Lobby" });
            int lobby = (int)Field(copied, "EditId");
            Assert.Equal(CopierAuthOption.PIN, EmbeddedProfilePage(lobby).AuthOption);
            Controller<EmbeddedProfileController>().UpdateInline(lobby, "AuthOption", "CardReader");
            Assert.Equal(CopierAuthOption.PIN, EmbeddedProfilePage(reception).AuthOption);

            Assert.Equal("True", Field(Controller<EmbeddedProfileController>().Delete(reception), "Success"));
            Assert.Equal(new[] { "Lobby" }, EmbeddedProfiles().Select(p => p.Name));
            // Editing a deleted profile gives HttpUnauthorizedResult.
            Assert.IsType<HttpUnauthorizedResult>(Controller<EmbeddedProfileController>().Edit(reception));
        }

        [Fact]
        public void EmbeddedProfileRefusesAnotherProfilesNameAndTheDeleteOfAProfileACopierUses()
        {
            int reception = (int)Field(CreateEmbeddedProfile("Reception"), "EditId");
            int lobby = (int)Field(CreateEmbeddedProfile("Lobby"), "EditId");

            // Names clash regardless of case, through create, copy and inline edit alike. Create
            // and copy hand the form back as a partial view.
            Assert.IsType<PartialViewResult>(CreateEmbeddedProfile("reception"));
            Assert.IsType<PartialViewResult>(Controller<EmbeddedProfileController>().CopyProfile(new CopyViewModel { EmbeddedId = lobby, Name = "Reception" }));
            Assert.False((bool)Field(Controller<EmbeddedProfileController>().UpdateInline(lobby, "Name", "RECEPTION"), "Success"));
            // a profile keeps its own name
            Assert.Equal("True", Field(Controller<EmbeddedProfileController>().UpdateInline(reception, "Name", "Reception"), "Success"));

            // a copier's page sets its profile; a profile a copier uses stays
            int copier = (int)Field(Controller<EmbeddedDeviceController>().Create(new BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice.CreateViewModel { Type = PACopierType.XeroxEmbedded, Name = "Floor 2 MFP", SerialNumber = "X123" }), "EditId");
            // The profile id is passed as a string, like every UpdateInline value.
            Assert.Equal("True", Field(Controller<EmbeddedDeviceController>().UpdateInline(copier, "ProfileId", reception.ToString()), "Success"));
            // While the copier points at Reception, its delete is refused and both profiles stay
            // listed.
            Assert.False((bool)Field(Controller<EmbeddedProfileController>().Delete(reception), "Success"));
            Assert.Equal(new[] { "Lobby", "Reception" }, EmbeddedProfiles().Select(p => p.Name));

            // Setting ProfileId to 0 releases the profile, after which its delete succeeds.
            Controller<EmbeddedDeviceController>().UpdateInline(copier, "ProfileId", "0");
            Assert.Equal("True", Field(Controller<EmbeddedProfileController>().Delete(reception), "Success"));
        }
    }
}
