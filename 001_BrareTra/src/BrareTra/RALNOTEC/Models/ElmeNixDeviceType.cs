namespace BrareTra.RALNOTEC.Models
{
    public enum ElmeNixDeviceType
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
