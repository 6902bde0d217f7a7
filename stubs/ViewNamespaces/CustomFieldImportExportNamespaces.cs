// Stand-in: empty declarations of the namespaces that the custom field import/export edit mappers
// (001 Web/ViewModels/CustomFieldImportExport EditImportInlineMapper, EditExportMapper) only import and that no
// part of the program declares (other versions' field finders, permissions and framework). They hold no type.
namespace BrareTra.RALNOTEC.ViewModels.CustomField { }
namespace BrareTra.RALNOTEC.Enumerations { }
namespace BrareTra.RALNOTEC.Permissions { }
namespace BrareTra.SELVIVO.EntityFramework { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.FieldFinders { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.Validation { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.SimpleTableDbFieldFinders { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.AccountingFieldFinders { }
namespace BrareTra.RALNOTEC.Framework { }
