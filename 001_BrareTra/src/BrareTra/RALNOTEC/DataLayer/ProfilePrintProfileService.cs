using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The printers' print (cost) profiles on the BrareTra context (table PrintProfile), written
    /// from the admin site's printers screen, which lists them to pick a printer's profile; 001's
    /// PrintProfileService is another design (see README); the printer profiles screen creates, edits
    /// and deletes them, with their price profile (BasicRules.PriceProfile: unit costs and prices per
    /// paper size), and the default profile the system settings name. The members nothing in the build
    /// calls answer NotSupportedException.
    /// </summary>
    public class PrintProfileService : BaseService, IPrintProfileService
    {
        public PrintProfileService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public PrintProfile Get(int id)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return Load(((BrareTraUnitOfWork)unitOfWork).DataContext, id);
            }
        }

        private static PrintProfile Load(BrareTraEntities db, int id)
        {
            return db.PrintProfiles.Include("BasicRules.PriceProfile.SizeOverrides").SingleOrDefault(p => p.PrintProfileId == id);
        }

        public List<PrintProfile> List()
        {
            return GetAll();
        }

        public List<PrintProfile> GetAll(bool deepLoad = false)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var profiles = ((BrareTraUnitOfWork)unitOfWork).DataContext.PrintProfiles;
                // deepLoad: with their basic rules and price profiles
                return (deepLoad ? profiles.Include("BasicRules.PriceProfile") : profiles).OrderBy(p => p.Name).ToList();
            }
        }

        /// <summary>
        /// A profile without a name, or with the name of another profile, is refused.
        /// </summary>
        public ValidateResult Create(PrintProfile profile)
        {
            return Save(profile);
        }

        public ValidateResult Delete(int id)
        {
            var result = new ValidateResult();
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var db = unitOfWork.DataContext;
                var profile = Load(db, id);
                if (profile == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                var price = profile.BasicRules?.PriceProfile;
                if (price != null)
                {
                    db.Set<PriceProfileSizeOverride>().RemoveRange(price.SizeOverrides.ToList());
                    db.Set<PriceProfile>().Remove(price);
                }
                if (profile.BasicRules != null)
                    db.Set<BasicRules>().Remove(profile.BasicRules);
                db.PrintProfiles.Remove(profile);
                unitOfWork.Commit();
            }
            return result;
        }

        public ValidateResult Update(PrintProfile profile)
        {
            return Save(profile);
        }

        private ValidateResult Save(PrintProfile profile)
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(profile.Name))
            {
                result.AddError("Name is required", "Name");
            }
            else if (CheckDuplicateName(profile.Name, profile.PrintProfileId))
            {
                result.AddError("Name already exists", "Name");
            }
            // The price profile's own check: e.g. a negative unit cost without size prices is refused.
            var price = profile.BasicRules?.PriceProfile;
            if (price != null)
            {
                result.Merge(price.Validate());
            }
            if (!result.Success)
            {
                return result;
            }
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                var db = unitOfWork.DataContext;
                profile.DateModified = DateTime.Now;
                if (profile.PrintProfileId == 0)
                {
                    db.PrintProfiles.Add(profile);
                }
                else
                {
                    var stored = Load(db, profile.PrintProfileId);
                    db.Entry(stored).CurrentValues.SetValues(profile);
                    if (price != null)
                        SetPriceProfile(stored, price);
                }
                unitOfWork.Commit();
            }
            result.SavedId = profile.PrintProfileId;
            return result;
        }

        /// <summary>
        /// The stored profile takes the given unit costs and paper-size prices: a size's price is
        /// changed in place, added, or removed when the given ones no longer hold it.
        /// </summary>
        private static void SetPriceProfile(PrintProfile stored, PriceProfile price)
        {
            if (stored.BasicRules == null)
                stored.BasicRules = new BasicRules();
            var storedPrice = stored.BasicRules.PriceProfile;
            if (storedPrice == null)
                stored.BasicRules.PriceProfile = storedPrice = new PriceProfile { SizeOverrides = new List<PriceProfileSizeOverride>() };
            storedPrice.PriceOption = price.PriceOption;
            storedPrice.JobType = price.JobType;
            storedPrice.BWUnitCost = price.BWUnitCost;
            storedPrice.ColorUnitCost = price.ColorUnitCost;
            var sizes = price.SizeOverrides ?? new List<PriceProfileSizeOverride>();
            foreach (var removed in storedPrice.SizeOverrides.Where(o => sizes.All(s => s.PaperSizeId != o.PaperSizeId)).ToList())
                storedPrice.SizeOverrides.Remove(removed);
            foreach (var size in sizes)
            {
                var storedSize = storedPrice.SizeOverrides.FirstOrDefault(o => o.PaperSizeId == size.PaperSizeId);
                if (storedSize == null)
                    storedPrice.SizeOverrides.Add(storedSize = new PriceProfileSizeOverride { PaperSizeId = size.PaperSizeId });
                storedSize.BWPageCost = size.BWPageCost;
                storedSize.ColorPageCost = size.ColorPageCost;
            }
        }

        /// <summary>
        /// The profile the system settings name as the default (SystemSettings.DefaultPrintProfileId).
        /// </summary>
        public PrintProfile GetDefault()
        {
            int id;
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
                id = _repositoryFactory.Create<ISettingsRepository>(unitOfWork).GetAll()?.DefaultPrintProfileId ?? 0;
            return Get(id);
        }

        public void SetDefault(int id)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                var repository = _repositoryFactory.Create<ISettingsRepository>(unitOfWork);
                var settings = repository.GetAll() ?? new SystemSettings();
                settings.DefaultPrintProfileId = id;
                repository.CreateUpdateAll(settings);
                unitOfWork.Commit();
            }
        }

        public bool CheckDuplicateName(string name, int excludeId)
        {
            return GetAll().Any(p => p.PrintProfileId != excludeId && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public int GetNumberOfPrintersInProfile(int id)
        {
            throw new NotSupportedException();
        }
    }
}
