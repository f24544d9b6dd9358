/*
 * Signals that the printable width cannot hold even one piece column.
 */
using System;

namespace Optimist.ui.Printing
{
    class PageToSmallException : Exception
    {
        internal PageToSmallException(string message) : base(message) { }
    }
}
