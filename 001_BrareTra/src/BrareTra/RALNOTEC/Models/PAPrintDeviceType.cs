/*
 * Kinds of print device; Unknown (0) is the default, and the others number upward from 1.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PAPrintDeviceType
    {
        Unknown = 0,
        Laser,
        InkJet,
        Fax,
        DigitalCopier,
        MultiFunction, //copier, fax, other combos
        Plotter,
        Virtual
    }
}
