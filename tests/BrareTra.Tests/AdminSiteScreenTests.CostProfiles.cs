/*
 * Checks per-paper-size prices on printer profiles. Paper sizes are inserted into the database
 * directly, and a profile is created through PrinterProfileController. The tests then edit the
 * price form taken from Edit, post it back through UpdatePriceProfile, and read the result through
 * the form or IPrintProfileService. One test shows a printer created with that profile picking up
 * its prices. Another shows a negative unit cost being refused before anything is stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Controllers;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using Ninject;
using Xunit;
using Printers = BrareTra.RALNOTEC.Web.ViewModels.Printer;
using PrintProfiles = BrareTra.RALNOTEC.Web.ViewModels.PrinterProfile;

namespace BrareTra.Tests
{
    /// <summary>
    /// Printer (cost) profiles' prices per paper size, set on the profile's edit screen.
    /// </summary>
    public partial class AdminSiteScreenTests
    {
        /// <summary>A profile (after the built-in Default, id 1) with the paper sizes A4 and A3.</summary>
        private int AddProfileWithPaperSizes()
        {
            // The ListPosition values 1 and 2 set the order A4, A3 that the form's SizeOverrides
            // follow.
            _database.Execute("INSERT INTO PaperSize (Description, ListPosition, Width, Height, DateModified) VALUES ('A4', 1, 210, 297, CURRENT_TIMESTAMP), ('A3', 2, 297, 420, CURRENT_TIMESTAMP)");
            Controller<PrinterProfileController>().Create(new PrintProfiles.CreateViewModel { Name = "Colour at cost" });
            // Create returns no id here, so the profile is found by its unique name.
            return _kernel.Get<IPrintProfileService>().GetAll().Single(p => p.Name == "Colour at cost").PrintProfileId;
        }

        /// <summary>
        /// Pulls the price part of the profile edit screen, which includes one SizeOverrides row
        /// per paper size.
        /// </summary>
        private static PriceProfileViewModel PriceForm(PrinterProfileController profiles, int id)
        {
            return ((PrintProfiles.EditViewModel)((ViewResult)profiles.Edit(id)).Model).BasicRules.PriceProfile;
        }

        private static void SetSizePrices(PriceProfileViewModel form, string size, decimal bw, decimal colour)
        {
            // Single throws if the size is missing or appears twice, so a typo fails loudly.
            var row = form.SizeOverrides.Single(s => s.Description == size);
            row.BWPageCost = bw;
            row.ColorPageCost = colour;
        }

        [Fact]
        public void PaperSizePricesAreSetOnAPrinterProfileChangedAndCleared()
        {
            int id = AddProfileWithPaperSizes();
            var profiles = Controller<PrinterProfileController>();

            var form = PriceForm(profiles, id);
            // A row is offered for each size even before any price is set.
            Assert.Equal(new[] { "A4", "A3" }, form.SizeOverrides.Select(s => s.Description));
            form.BWUnitCost = 0.02m;
            SetSizePrices(form, "A4", 0.05m, 0.30m);
            SetSizePrices(form, "A3", 0.10m, 0.60m);
            Assert.True((bool)Field(profiles.UpdatePriceProfile(form), "success"));

            form = PriceForm(profiles, id);
            Assert.Equal(0.02m, form.BWUnitCost);
            // The prices are flattened per size, black and white then colour: A4 0.05 and 0.30,
            // then A3 0.10 and 0.60.
            Assert.Equal(new[] { 0.05m, 0.30m, 0.10m, 0.60m }, form.SizeOverrides.SelectMany(s => new[] { s.BWPageCost, s.ColorPageCost }));

            // A4 changed, A3 back to no price of its own.
            SetSizePrices(form, "A4", 0.04m, 0.25m);
            // Zero for both prices means A3 keeps no override, so only the A4 row is stored
            // afterwards.
            SetSizePrices(form, "A3", 0, 0);
            profiles.UpdatePriceProfile(form);
            var stored = _kernel.Get<IPrintProfileService>().Get(id).BasicRules.PriceProfile.SizeOverrides.Single();
            Assert.Equal(new object[] { "A4", 0.04m, 0.25m }, new object[] { _kernel.Get<IPaperSizeService>().Get(stored.PaperSizeId).Description, stored.BWPageCost, stored.ColorPageCost });
        }

        [Fact]
        public void PrinterAddedWithAProfileShowsItsPaperSizePrices()
        {
            int id = AddProfileWithPaperSizes();
            var form = PriceForm(Controller<PrinterProfileController>(), id);
            SetSizePrices(form, "A4", 0.05m, 0.30m);
            Controller<PrinterProfileController>().UpdatePriceProfile(form);

            // The GET form supplies the defaults, and only the name and profile are filled in.
            var create = (Printers.CreateViewModel)((ViewResult)Controller<PrinterController>().Create()).Model;
            create.Name = "Floor3";
            create.PrinterProfileId = id;
            // A successful create answers with a partial view whose model is the new Printer.
            var added = (Printer)((PartialViewResult)Controller<PrinterController>().Create(create)).Model;

            // The profile id is read back from the printer's edit screen, so this checks what was
            // stored, not what was posted.
            int profileId = ((Printers.EditViewModel)((ViewResult)Controller<PrinterController>().Edit(added.DeviceId)).Model).PrinterProfileId;
            var a4 = PriceForm(Controller<PrinterProfileController>(), profileId).SizeOverrides.Single(s => s.Description == "A4");
            Assert.Equal(new[] { 0.05m, 0.30m }, new[] { a4.BWPageCost, a4.ColorPageCost });
        }

        [Fact]
        public void NegativeUnitCostWithoutPaperSizePricesIsRefused()
        {
            int id = AddProfileWithPaperSizes();
            var profiles = Controller<PrinterProfileController>();
            var form = PriceForm(profiles, id);
            // This is negative, and no size prices are set.
            form.BWUnitCost = -0.05m;

            var answer = profiles.UpdatePriceProfile(form);

            Assert.False((bool)Field(answer, "success"));
            // The errors field holds exactly one message.
            Assert.Equal(new[] { "Invalid BW page cost" }, (IEnumerable<string>)Field(answer, "errors"));
            // Nothing was saved, so the profile still has no BasicRules.
            Assert.Null(_kernel.Get<IPrintProfileService>().Get(id).BasicRules);
        }
    }
}
