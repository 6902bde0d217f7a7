/*
 * Maps the server edit form to ApiServer and back through one reversed mapping.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Servers
{
  public class ApiServerMapper : BaseModelMapper<EditViewModel, ApiServer>
  {
    static ApiServerMapper()
    {
      SafeMapper.CreateMap<EditViewModel, ApiServer>().ReverseMap();
    }
  }
}
