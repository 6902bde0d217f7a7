/*
 * Importer view model whose ImporterType is fixed to BrareTra5File;
 * ImporterFactory.CreateViewModel creates it for that type.
 */
using BrareTra.RALNOTEC.CustomFieldImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomFieldImportExport
{
    public class PA5ValuesFileImporterViewModel : BaseCustomFieldImporterViewModel
    {
        public override PACustomFieldImporterType ImporterType => PACustomFieldImporterType.BrareTra5File;
    }
}
