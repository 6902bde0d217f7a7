/*
 * Maps a copier type to the name of the MVC controller that handles it, and rejects any type that
 * has no controller.
 */
using System.Web;
using BrareTra.RALNOTEC.BLL.Managers;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedDevice
{
    public abstract class EmbeddedFactory
    {
        /// <summary>
        /// Each supported type maps to a controller name identical to its enum member name; for
        /// example, PACopierType.Kyocera gives "Kyocera".
        /// </summary>
        public static string ControllerForType(PACopierType copierType)
        {
            switch (copierType)
            {
                case PACopierType.Xerox:
                    return "Xerox";
                case PACopierType.Ricoh:
                    return "Ricoh";
                case PACopierType.Canon:
                    return "Canon";
                case PACopierType.Kyocera:
                    return "Kyocera";
                case PACopierType.HughesNetwork:
                    return "HughesNetwork";
                case PACopierType.Fuji:
                    return "Fuji";
                case PACopierType.Saveq:
                    return "Saveq";
                case PACopierType.Savin:
                    return "Savin";
                // Any type outside the eight listed throws InvalidCopierException instead of
                // returning null or an empty name.
                default:
                    throw new InvalidCopierException();
            }
        }
    }
}
