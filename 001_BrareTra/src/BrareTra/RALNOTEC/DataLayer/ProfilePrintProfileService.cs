using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The printers' print (cost) profiles on the BrareTra context (table PrintProfile), written
    /// from the admin site's printers screen, which lists them to pick a printer's profile; 001's
    /// PrintProfileService is another design (see README); the printer profiles screen creates, edits
    /// and deletes them. The members nothing in the build calls
    /// answer NotSupportedException.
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
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.PrintProfiles.Find(id);
            }
        }

        public List<PrintProfile> GetAll(bool deepLoad = false)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.CreateUnitOfWork())
            {
                return ((BrareTraUnitOfWork)unitOfWork).DataContext.PrintProfiles.OrderBy(p => p.Name).ToList();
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
                var profile = unitOfWork.DataContext.PrintProfiles.Find(id);
                if (profile == null)
                {
                    result.AddError("Not found");
                    return result;
                }
                unitOfWork.DataContext.PrintProfiles.Remove(profile);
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
            if (!result.Success)
            {
                return result;
            }
            using (var unitOfWork = (BrareTraUnitOfWork)_unitOfWorkFactory.CreateUnitOfWork())
            {
                profile.DateModified = DateTime.Now;
                unitOfWork.DataContext.Entry(profile).State = profile.PrintProfileId == 0 ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                unitOfWork.Commit();
            }
            result.SavedId = profile.PrintProfileId;
            return result;
        }

        public PrintProfile GetDefault()
        {
            throw new NotSupportedException();
        }

        public void SetDefault(int id)
        {
            throw new NotSupportedException();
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
