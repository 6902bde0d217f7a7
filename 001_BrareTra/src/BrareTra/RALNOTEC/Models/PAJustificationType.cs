/*
 * Left or right justification; each member's Display attribute takes its shown name from the
 * DialogBox_Resources entry it names.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Resources.User;

namespace BrareTra.RALNOTEC.Models
{
    public enum PAJustificationType
    {
        [Display(ResourceType = typeof(DialogBox_Resources), Name = "AccuracyEditor_JustificationLeft")]
        Left = 0,
        [Display(ResourceType = typeof(DialogBox_Resources), Name = "AccuracyEditor_JustificationRight")]
        Right
    }
}
