/*
 * Declares an empty class with no members or behaviour.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.MyPendingJobs
{
    public class Mapper
    {
    }
}
