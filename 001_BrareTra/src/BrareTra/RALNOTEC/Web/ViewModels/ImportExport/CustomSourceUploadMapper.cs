/*
 * Registers the mappings between CustomImportSourceViewModel and CustomImportSource, one for each
 * direction, each configuring a SourceType member entry.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.ImportExport;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    public class CustomSourceUploadMapper : BaseModelMapper<CustomImportSourceViewModel, CustomImportSource>
    {
        /// <summary>
        /// Constructor for class
        /// </summary>
        static CustomSourceUploadMapper()
        {
            // The static constructor runs once, before the class is first used, so both maps exist
            // before any mapping call.
            SafeMapper.CreateMap<CustomImportSourceViewModel, CustomImportSource>()
                .ForMember(x => x.SourceType, option => { });

            SafeMapper.CreateMap<CustomImportSource, CustomImportSourceViewModel>()
                .ForMember(x => x.SourceType, option => { });
        }
    }
}
