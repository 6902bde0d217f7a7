/*
 * Creates the view model, mapper and importer for each user importer type from one lookup table,
 * and converts between importers and their view models. Each ToDerived builds a fresh mapper and a
 * fresh target object for the given type. The mapper then fills that target from the source passed
 * in, so both directions of conversion go through the same table.
 */
using System;
using System.Collections.Generic;
using BrareTra.RALNOTEC.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public abstract partial class UserImportFactory
    {
        /// <summary>
        /// Item1, Item2 and Item3 hold the view model, mapper and importer types, which
        /// CreateViewModel, GetMapper and CreateImporter pick in that order.
        /// </summary>
        private static readonly Dictionary<PAUserImporterTypes, Tuple<Type, Type, Type>> TypeMappings = new Dictionary<PAUserImporterTypes, Tuple<Type, Type, Type>>
        {
            { PAUserImporterTypes.LanneTia, new Tuple<Type, Type, Type>(typeof(LanneTiaImporterViewModel), typeof(LanneTiaImporterMapper), typeof(LanneTiaUserImporter)) },
            { PAUserImporterTypes.ZalnoBex, new Tuple<Type, Type, Type>(typeof(ZalnoBexImporterViewModel), typeof(ZalnoBexImporterMapper), typeof(ZalnoBexUserImporter)) }
        };

        public static object CreateViewModel(PAUserImporterTypes importerType)
        {
            return GetNewObjectForType(importerType, ti => ti.Item1);
        }

        public static object GetMapper(PAUserImporterTypes importerType)
        {
            return GetNewObjectForType(importerType, ti => ti.Item2);
        }

        public static object CreateImporter(PAUserImporterTypes importerType)
        {
            return GetNewObjectForType(importerType, ti => ti.Item3);
        }

        /// <summary>
        /// Returns the settings page path. ZalnoBex and any type without a case get an empty
        /// string.
        /// </summary>
        public static string GetConfigView(PAUserImporterTypes importerTypes, bool forEdit)
        {
            switch (importerTypes)
            {
                case PAUserImporterTypes.LanneTia:
                    return forEdit ? "~/Areas/UserImporter/Views/LanneTia/Edit.cshtml" : "~/Areas/UserImporter/Views/LanneTia/CreateImporterConfig.cshtml";
                case PAUserImporterTypes.ZalnoBex:
                default:
                    return "";
            }
        }

        public static object ToDerived(PAUserImporterTypes importerTypes, UserImporter source)
        {
            var mapper = ((BaseUserImporterMapper)GetMapper(importerTypes));
            var model = CreateViewModel(importerTypes);
            // The mapper is cast to the non-generic BaseUserImporterMapper so that it can take
            // untyped objects. `as` passes null if the created object is not a
            // BaseUserImporterViewModel.
            mapper.MapToModel(model as BaseUserImporterViewModel, source);
            return model;
        }

        public static object ToDerived(PAUserImporterTypes importerTypes, BaseUserImporterViewModel importerViewModel)
        {
            var mapper = ((BaseUserImporterMapper)GetMapper(importerTypes));
            var model = CreateImporter(importerTypes);
            // For LanneTia, this pairs a new LanneTiaImporterMapper with a new
            // LanneTiaUserImporter and passes the view model through MapToDomain.
            mapper.MapToDomain(model as UserImporter, importerViewModel);
            return model;
        }
    }
}
