using Optimist.Class.Project;

namespace Optimist
{
    /// <summary>
    /// A job was chosen in the job list; job is null when nothing is selected.
    /// </summary>
    internal delegate void JobSelectedHandler(object source, IJob job);
}
