/*
 * Generic mapping between a user importer and its form, shared by concrete importer mappers.
 * Scalar settings are copied directly. The nested import source goes through the mapper that the
 * registry returns for BaseImportSourceViewModel, in both directions, so each concrete source type
 * is handled there.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport.Importers
{
    /// <summary>
    /// Base mapper for importer info to model
    /// </summary>
    /// <typeparam name="TModel">Importer ViewModel</typeparam>
    /// <typeparam name="TDomain">Importer Domain Model</typeparam>
    public class BaseUserImporterMapper<TModel, TDomain> : BaseModelMapper<TModel, TDomain>
        where TModel : BaseUserImporterViewModel, new()
        where TDomain : UserImporter, new()
    {
        /// <inheritdoc />
        public override void MapToDomain(TDomain existingDomain, TModel model)
        {
            existingDomain.Name = model.Name;
            existingDomain.ImportSource = MapperRegistry.Mapper<BaseImportSourceViewModel>().GetDomainModel(model.ImportSource);
            existingDomain.CreateNew = model.CreateNewUsers;
            // The form's CreateNewUsers and CheckAll are the domain's CreateNew and DryRun; this
            // pairing must stay the same in MapToModel.
            existingDomain.DryRun = model.CheckAll;
        }

        /// <inheritdoc />
        public override void MapToModel(TModel existingModel, TDomain domainModel)
        {
            // ObjectId is filled from Id only here. MapToDomain never writes Id, so the domain
            // object keeps its own identity.
            existingModel.ObjectId = domainModel.Id;
            existingModel.Name = domainModel.Name;
            existingModel.ImportSource = MapperRegistry.Mapper<BaseImportSourceViewModel>()
                .GetViewModel(domainModel.ImportSource);
            existingModel.CreateNewUsers = domainModel.CreateNew;
            existingModel.CheckAll = domainModel.DryRun;
        }
    }
}
