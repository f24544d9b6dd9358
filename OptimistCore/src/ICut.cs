namespace OptimistCore
{
    /// <summary>
    /// The cut at one end of a piece.
    /// </summary>
    public interface ICut
    {
        cut_type Type { get; set; }
    }
}
