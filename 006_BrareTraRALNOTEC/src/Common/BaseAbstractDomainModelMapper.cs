namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Base for mappers between a data model and a domain object. The new() constraint on TModel
    /// lets a model be created before being filled from a domain object.
    /// </summary>
    public abstract class BaseAbstractDomainModelMapper<TModel, TDomain> : IAbstractDomainMapper<TModel, TDomain>
         where TModel : class, new() where TDomain : class
    {
        /// <summary>
        /// Map TDomain to TModel
        /// </summary>
        /// <param name="domainModel">Domain Model</param>
        public TModel MapToModel(TDomain domainModel)
        {
            TModel model = new TModel();
            MapToModel(model, domainModel);
            return model;
        }

        /// <summary>
        /// MapToModel under the name the profile screens call it by.
        /// </summary>
        public TModel MapObject(TDomain domainModel)
        {
            return MapToModel(domainModel);
        }

        /// <summary>
        /// Inherited classes should override this
        /// </summary>
        public virtual void MapToModel(TModel existingModel, TDomain domainModel)
        {
            SafeMapper.Map(domainModel, existingModel);
        }


        /// <summary>
        /// Inherited classes should override this
        /// </summary>
        public virtual void MapToDomain(TDomain existingDomain, TModel model)
        {
            SafeMapper.Map(model, existingDomain);
        }

        /// <summary>
        /// Iterate a list of DomainModels into a list of Models
        /// </summary>
        /// <param name="domainModelList">List of Domain Model</param>
        public System.Collections.Generic.List<TModel> MapToModel(System.Collections.Generic.List<TDomain> domainModelList)
        {
            return domainModelList.ConvertAll(MapToModel);
        }

    }


}
