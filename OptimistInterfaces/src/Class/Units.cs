namespace Optimist.Class
{
    /// <summary>
    /// Describes a set of available units 
    /// </summary> 
    public enum Units
    {
        /// <summary>
        /// None is the default value, so an unset field reads as no unit.
        /// </summary>
        None=0,
        Millimeter,
        Centimeter,
        Meter,
        Inch,
        Foot,
        Yard

    }
}
