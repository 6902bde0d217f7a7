namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// What every view-model/domain mapper is (IAbstractMapper, IAbstractDomainMapper).
    /// </summary>
    public interface IModelMapper
    {
    }
}
