namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// Adds the domain-side mapping. TDomain also needs new() here so that a domain object can be
    /// created from a model.
    /// </summary>
    public abstract class BaseModelMapper<TModel, TDomain> : BaseAbstractDomainModelMapper<TModel, TDomain> where TModel : class, new() where TDomain : class, new()
    {

        /// <summary>
        /// Map TModel into TDomain
        /// </summary>
        /// <param name="model">TModel</param>
        public TDomain MapToDomain(TModel model)
        {
            TDomain domain = new TDomain();
            MapToDomain(domain, model);
            return domain;
        }

        /// <summary>
        /// MapToDomain under the name the profile screens call it by.
        /// </summary>
        public TDomain CreateFrom(TModel model)
        {
            return MapToDomain(model);
        }

        /// <summary>
        /// Iterate a list of Models into a list of TDomains
        /// </summary>
        /// <param name="modelList">List of TModel</param>
        public System.Collections.Generic.List<TDomain> MapToDomain(System.Collections.Generic.List<TModel> modelList)
        {
            return modelList.ConvertAll(MapToDomain);
        }

    }


}
