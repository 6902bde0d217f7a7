/*
 * Reads copier records through a copier repository. Each query runs through the unit-of-work
 * factory's Read helper, which takes the repository factory and a lambda over the repository. The
 * parameterless constructor supplies concrete factories, and the other constructor takes them from
 * the caller. GetCopiersForParent and GetCopier log failures and return null, while GetType lets
 * exceptions reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Logs;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{   
    public partial class CopierService : ICopierService
    {
        /// <summary>
        /// Both factories are set once in the constructor and used by every query.
        /// </summary>
        private IRepositoryFactory _repositoryFactory;

        private IUnitOfWorkFactory _unitOfWorkFactory;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CopierService()
            : this(new UnitOfWorkFactory(), new RepositoryFactory())
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CopierService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;

			_unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The copiers under a parent key (its ParentKey) of the type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Copier> GetCopiersForParent(PACopierType copierType, string parent)
        {
		    try
		    {
                // A null result from this method means the read failed and the failure was logged.
                return _unitOfWorkFactory.Read(_repositoryFactory, (ICopierRepository repo) => repo.ListForParent(copierType, parent));
		    }
		    catch(Exception err)
		    {
                Logger.Instance.Error(this.GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
		    }

		    return null;
        }

        /// <summary>
        /// Resolves one copier for a key and type in the company; null when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Copier GetCopier(PACopierType copierType, string copierKey, int companyId = 1)
        {
            Copier toReturn = null;

            try
            {
                // companyId is 1 when the caller omits it. toReturn only serves as the null
                // returned after a logged failure.
                return _unitOfWorkFactory.Read(_repositoryFactory, (ICopierRepository repo) => repo.Get(copierType, copierKey, companyId));
            }
            catch (Exception err)
            {
                Logger.Instance.Error(this.GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
            }

            return toReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PACopierType? GetType(int deviceId)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, (ICopierRepository repo) => repo.Get(deviceId))?.CopierType;
        }
    }
}
