using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public enum PAListOrderType
    {
        //first in the list
        First = 0,
        //move the item up one index in the list
        Up,
        //move the item down one index in the list
        Down,
        //last in the list
        Last
    }
}
