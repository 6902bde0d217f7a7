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
    /// PrintProfileService is another design (see README). The members nothing in the build calls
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

        public ValidateResult Create(PrintProfile profile)
        {
            throw new NotSupportedException();
        }

        public ValidateResult Delete(int id)
        {
            throw new NotSupportedException();
        }

        public ValidateResult Update(PrintProfile profile)
        {
            throw new NotSupportedException();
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
            throw new NotSupportedException();
        }

        public int GetNumberOfPrintersInProfile(int id)
        {
            throw new NotSupportedException();
        }
    }
}
