using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data.Entity;
using BrareTra.Common.DataLayer;
using BrareTra.Common.Logs;
using BrareTra.Common.Cache;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.DataLayer.Cache;

namespace BrareTra.RALNOTEC.DataLayer
{   
    public partial class CopierService : ICopierService
    {
        private IRepositoryFactory _repositoryFactory;

        private IUnitOfWorkFactory _unitOfWorkFactory;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CopierService()
            : base()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CopierService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;

			_unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Builds the copier settings for a parent key. The copier type decides whether the key is
        /// a manufacturer, a copy group or a parent company. Unknown types and a missing
        /// manufacturer return null, while the other two types return an empty list when nothing
        /// matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Copier> GetCopiersForParent(PACopierType copierType, string parent)
        {
		    List<Copier> toReturn = new List<Copier>();

		    try
		    {
			    using(PAUnitOfWork uow = _unitOfWorkFactory.BeginTransaction(_clientDbId))
			    {
				    switch (copierType)
				    {
                        case PACopierType.Manufacturer:

                            Manufacturer manufacturer = _mapper.FromDBModel(uow.Repository<PAManufacturer>().Find(new object[] { parent }).FirstOrDefault());

                            if (manufacturer != null)
                            {
                                // Only the manufacturer branch is cached, for an hour under the
                                // client id and parent key, and it is tagged with CONFIGURATION so
                                // configuration changes can clear it.
                                return _cacheManager.Get<List<Copier>>(CacheKeys.COPIER_PARENT_LOAD, _json.Serialize(new object[] { _clientDbId, parent }), 3600, delegate (object[] kkk)
                                {
                                    using (PAUnitOfWork uague = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                                    {
                                        // A manufacturer with a parent company is reported under
                                        // that company's id and is not looked up in the copier
                                        // table.
                                        if (manufacturer.ParentCompany != null)
                                        {
                                            toReturn.Add(new Copier() { CopierType = PACopierType.Manufacturer, CopierId = manufacturer.ParentCompany.ToString(), HotFolder = parent });
                                        }
                                        else
                                        {
                                            // The "%" prefix passes a leading wildcard to Find,
                                            // matching copiers whose key ends with the
                                            // manufacturer's CopierId. If none matches, the next
                                            // line dereferences a null copier.
                                            BrareTra.RALNOTEC.Models.Copier manufacturerCopier = _mapper.FromDBModel(uague.Repository<PACopier>().Find(new object[] { "%" + manufacturer.CopierId }).FirstOrDefault());

                                            toReturn.Add(new Copier() { CopierType = PACopierType.Manufacturer, CopierId = manufacturer.CopierId, CopyGroup = manufacturerCopier.CopyGroup, HotFolder = parent });
                                        }

                                        return toReturn;
                                    }
                                }, new string[] { CacheKeys.CONFIGURATION });
                                
                            }
                            else
                            {
                                return null;
                            }
                        case PACopierType.CopyGroup:

                            Copier copier = _mapper.FromDBModel(uow.Repository<PACopier>().Find(new object[] { parent }).FirstOrDefault());

                            if (copier != null)
                            {
                                toReturn.Add(new Copier() { CopierType = PACopierType.CopyGroup, CopierId = parent, CopyGroup = copier.CopyGroup, HotFolder = copier.HotFolder });
                            }

                            return toReturn;
                        case PACopierType.ParentCompany:

                            ParentCompany parentCompany = _mapper.FromDBModel(uow.Repository<PAParentCompany>().Find(new object[] { parent }).FirstOrDefault());

                            if (parentCompany != null)
                            {
                                List<Manufacturer> manufacturers = _mapper.FromDBModel(uow.Repository<PAManufacturer>().Find(new object[] { parentCompany.id }).ToList());

                                foreach (Manufacturer queManufacturer in manufacturers)
                                {
                                    BrareTra.RALNOTEC.Models.Copier copier1 = _mapper.FromDBModel(uow.Repository<PACopier>().Find(new object[] { "%" + queManufacturer.CopierId }).FirstOrDefault());

                                    // The hot folder is built from the parent key and the
                                    // manufacturer name, for example parent "acme" with
                                    // manufacturer "X1" gives "pap/acme/X1".
                                    toReturn.Add(new Copier() { CopierType = PACopierType.Manufacturer, CopierId = queManufacturer.CopierId, CopyGroup = copier1.CopyGroup, HotFolder = "pap/" + parent + "/" + queManufacturer.ManufacturerName });
                                }
                            }

                            return toReturn;
                        default:
                            return null;
                    }
			    }
		    }
		    catch(Exception err)
		    {
                Logger.Instance.Error(this.GetType().ToString(), MethodInfo.GetCurrentMethod().Name, err.ToString());
		    }

		    return null;
        }

        /// <summary>
        /// Resolves one copier for a key and type. companyId is not read. A type with no matching
        /// case ends with null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Copier GetCopier(PACopierType copierType, string copierKey, int companyId = 1)
        {
            Copier toReturn = null;

            try
            {
                using (PAUnitOfWork uow = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                {
                    switch (copierType)
                    {
                        case PACopierType.Manufacturer:
                            Manufacturer manufacturer = _mapper.FromDBModel(uow.Repository<PAManufacturer>().Find(new object[] { copierKey }).FirstOrDefault());

                            if (manufacturer != null)
                            {
                                // Cached for an hour per client and key, and tagged with
                                // CONFIGURATION like the parent lookup.
                                return _cacheManager.Get<Copier>(CacheKeys.COPIER_LOAD, _json.Serialize(new object[] { _clientDbId, copierKey }), 3600, delegate (object[] kkk)
                                {
                                    using (PAUnitOfWork uague = _unitOfWorkFactory.BeginTransaction(_clientDbId))
                                    {
                                        BrareTra.RALNOTEC.Models.Copier manufacturerCopier = _mapper.FromDBModel(uague.Repository<PACopier>().Find(new object[] { "%" + manufacturer.CopierId }).FirstOrDefault());

                                        return new Copier() { CopierType = PACopierType.Manufacturer, CopierId = manufacturer.CopierId, CopyGroup = manufacturerCopier.CopyGroup, HotFolder = manufacturerCopier.HotFolder };
                                    }
                                }, new string[] { CacheKeys.CONFIGURATION });
                            }
                            else
                            {
                                return null;
                            }
                        case PACopierType.CopyGroup:
                            Copier copier = _mapper.FromDBModel(uow.Repository<PACopier>().Find(new object[] { copierKey }).FirstOrDefault());

                            if (copier != null)
                            {
                                return new Copier() { CopierType = PACopierType.CopyGroup, CopierId = copierKey, CopyGroup = copier.CopyGroup, HotFolder = copier.HotFolder };
                            }

                            return null;
                        case PACopierType.ParentCompany:

                            ParentCompany parentCompany = _mapper.FromDBModel(uow.Repository<PAParentCompany>().Find(new object[] { copierKey }).FirstOrDefault());

                            if (parentCompany != null)
                            {
                                // Only the first manufacturer under the parent company is used,
                                // even though the result is shaped as a list of options.
                                PAManufacturer pamanufacturer = uow.Repository<PAManufacturer>().Find(t => t.ParentCompany == parentCompany.id).FirstOrDefault();

                                if (pamanufacturer != null)
                                {
                                    Manufacturer queManufacturer = _mapper.FromDBModel(pamanufacturer);

                                    BrareTra.RALNOTEC.Models.Copier copier1 = _mapper.FromDBModel(uow.Repository<PACopier>().Find(new object[] { "%" + queManufacturer.CopierId }).FirstOrDefault());

                                    List<string> hotFolders = new List<string>();

                                    List<Copier> options = new List<Copier>();
                                    hotFolders.Add(copier1.HotFolder);
                                    options.Add(new Copier() { CopierType = PACopierType.Manufacturer, CopierId = queManufacturer.CopierId, CopyGroup = copier1.CopyGroup, HotFolder = String.Join(",", hotFolders) });
                                    // The outer copier reuses the manufacturer's CopierId as its
                                    // CopyGroup, unlike the single option, which takes the copier
                                    // row's CopyGroup. The hot-folder list holds one entry, so the
                                    // comma join adds no separator.
                                    return new Copier() { CopierType = PACopierType.Manufacturer, CopierId = queManufacturer.CopierId, CopyGroup = queManufacturer.CopierId, HotFolder = String.Join(",", hotFolders), Options = options };
                                }
                            }

                            return null;
                    }
                }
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
            return null;
        }
    }
}
