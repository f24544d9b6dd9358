using System;

namespace Optimist.Class
{
    /// <summary>
    /// Specifies an object that allows errors and exceptions to be processed.
    /// </summary>
    public interface IErrorHandler
    {
    
        /// <summary>
        /// HandleException processes the exception, while LogException only records it.
        /// </summary>
        void HandleException(Exception ex);

        void LogException(Exception ex);
    }
}
