/*
 * Mapping contracts between model and domain types, layered so each interface adds members.
 * IAbstractMapper copies into existing instances, IAbstractDomainMapper also builds new models,
 * and IConcreteModelMapper also builds new domain objects.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Common
{
    public interface IAbstractDomainMapper<TModel, TDomain> : IModelMapper, IAbstractMapper<TModel, TDomain>
        where TModel : class, new()
        where TDomain : class
    {
        TModel MapToModel(TDomain domainModel);
        List<TModel> MapToModel(List<TDomain> domainModelList);
    }

    /// <summary>
    /// Needs no new() constraint, since both methods fill instances the caller already holds.
    /// </summary>
    public interface IAbstractMapper<TModel, TDomain> : IModelMapper
        where TModel : class
        where TDomain : class
    {
        void MapToModel(TModel existingModel, TDomain domainModel);
        void MapToDomain(TDomain existingDomain, TModel model);
    }

    /// <summary>
    /// The extra new() on TDomain lets implementations create the domain objects MapToDomain
    /// returns.
    /// </summary>
    public interface IConcreteModelMapper<TModel, TDomain> : IAbstractDomainMapper<TModel, TDomain>
        where TModel : class, new()
        where TDomain : class, new()
    {
        TDomain MapToDomain(TModel model);
        List<TDomain> MapToDomain(List<TModel> modelList);
    }
}
