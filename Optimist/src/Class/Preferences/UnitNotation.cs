namespace Optimist.Class
{
    /// <summary>
    /// How unit values are written.
    /// </summary>
    public enum UnitNotation
    {
        Decimal
    }
}
