using System;

namespace OptimistCore
{
    /// <summary>
    /// A piece that cannot be planned, with the job it belongs to, so that it can be shown.
    /// </summary>
    public class LocatablePieceException : Exception
    {
        public LocatablePieceException(string message, IOptimizableJob job, IOptimizable piece)
            : base(message)
        {
            Job = job;
            Piece = piece;
        }

        public IOptimizableJob Job { get; private set; }

        public IOptimizable Piece { get; private set; }
    }
}
