namespace Optimist.ui.Printing
{
    /// <summary>
    /// The printing part of the application (IApplication.Printing). Printing is off in this
    /// version, so it asks nothing yet.
    /// </summary>
    public interface IPrintApplication
    {
    }
}
