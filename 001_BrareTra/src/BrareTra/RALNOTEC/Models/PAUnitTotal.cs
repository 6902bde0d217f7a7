namespace BrareTra.RALNOTEC.Models
{
    public enum PAUnitTotal
    {
        None = 0,
        Pages,
        BWandColor,
        SquareFeet, //in feet
        SquareMeters //in meters
    }
}
