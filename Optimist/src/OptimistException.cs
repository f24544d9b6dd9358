using System;

namespace Optimist
{
    /// <summary>
    /// An error of the program whose message is meant for the user, e.g. a file that is not an
    /// Optimist project.
    /// </summary>
    [Serializable]
    public class OptimistException : Exception
    {
        public OptimistException(string message)
            : base(message)
        {
        }

        public OptimistException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
