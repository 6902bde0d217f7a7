/*
 * Reads and changes the first SystemConfig row, including its email and report logos. The logo
 * getters return the bytes as a new array, or null when there is no row or no logo. The logo
 * setters only change the tracked entity, so nothing is written until the context's changes are
 * saved.
 */
using BrareTra.RALNOTEC.Models;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class SystemConfigRepository : BaseRepository<SystemConfig>, ISystemConfigRepository
    {
        public SystemConfigRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region ISystemConfigRepository Members

        public SystemConfig Get()
        {
            return DbContext.SystemConfig.FirstOrDefault();
        }

        public byte[] GetEmailLogo()
        {
            SystemConfig sysConfig = DbContext.SystemConfig.FirstOrDefault();
            // Both the row and the logo are checked. An empty table or a logo that was never set
            // gives null instead of an exception.
            if (sysConfig != null && sysConfig.EmailLogo != null)
                return sysConfig.EmailLogo.ToArray();
            else
                return null;
        }

        public byte[] GetReportLogo()
        {
            SystemConfig sysConfig = DbContext.SystemConfig.FirstOrDefault();

            if (sysConfig != null && sysConfig.ReportLogo != null)
                return sysConfig.ReportLogo.ToArray();
            else
                return null;
        }

        public void Update(SystemConfig toUpdate)
        {
            Modify(toUpdate);
        }

        public void UpdateEmailLogo(byte[] imageData)
        {
            SystemConfig config = DbContext.SystemConfig.FirstOrDefault();
            // The row must exist, because a null config would throw here.
            config.EmailLogo = imageData;
        }


        public void UpdateReportLogo(byte[] imageData)
        {
            SystemConfig config = DbContext.SystemConfig.FirstOrDefault();
            config.ReportLogo = imageData;
        }
        #endregion
    }
}
