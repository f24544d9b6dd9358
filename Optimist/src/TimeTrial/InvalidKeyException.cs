using System;

namespace Optimist.TimeTrial
{
    /// <summary>
    /// The licence key was not accepted.
    /// </summary>
    internal class InvalidKeyException : Exception
    {
        internal InvalidKeyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
