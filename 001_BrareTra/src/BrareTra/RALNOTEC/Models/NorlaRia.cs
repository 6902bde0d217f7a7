using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum NorlaRiaPriority
    {
        Highest = 0,
        Custom,
        Application,
        User,
        Printer
    }

    public enum NorlaRiaType
    {
        And = 0,
        Or
    }
}
