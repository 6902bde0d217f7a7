/*
 * Importer view model whose ImporterType is fixed to BrareTra4File;
 * ImporterFactory.CreateViewModel creates it for that type.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class PA4ValuesFileImporterViewModel : BaseCustomFieldImporterViewModel
    {
        public override PACustomFieldImporterType ImporterType => PACustomFieldImporterType.BrareTra4File;
    }
}
