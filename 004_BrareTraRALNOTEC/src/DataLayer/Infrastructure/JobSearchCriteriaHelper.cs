/*
 * Provides a static cleanup call for job search criteria; it takes group, user, printer and
 * company repositories and returns true.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer.Infrastructure
{
    public abstract class JobSearchCriteriaHelper
    {
        public static bool CleanupReferences(JobSearchCriteria criteria, IGroupRepository groupRepository, IUserRepository userRepository, IPrinterRepository printerRepository, ICompanyRepository companyRepository)
        {
            return true;
        }
    }
}
