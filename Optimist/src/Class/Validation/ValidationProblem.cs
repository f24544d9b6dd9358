using Optimist.Class;
using Optimist.Class.Project;
using OptimistCore;

namespace Optimist
{
    /// <summary>
    /// A finding of the project validation: what is wrong (ProbleemType, Omschrijving) and where
    /// (Job, and Part or RestBar when it is about one piece or leftover bar), so that the page of
    /// the problem can take the user to it.
    /// </summary>
    public class ValidationProblem
    {
        /// <summary>
        /// The rules of ProjectValidator; each member names one rule.
        /// </summary>
        public enum Problem_Type
        {
            NoTradelength,
            PieceLongerThanTradelength,
            PieceToLong,
            InvalidTradelength,
            PieceQtyNegative,
            TradeLengthToLong,
            UnusableToLong,
            InvalidBundle,
            InvalidRestLength,
            ToManyTradelengths,
            ToManyRestTargets,
            InvalidConnectionSavings
        }

        public ValidationProblem(Problem_Type type, string omschrijving, IJob job, IPart part = null, IOptimizeTarget restBar = null)
        {
            ProbleemType = type;
            Omschrijving = omschrijving;
            Job = job;
            Part = part;
            RestBar = restBar;
        }

        public Problem_Type ProbleemType { get; private set; }

        /// <summary>
        /// The translated text shown to the user.
        /// </summary>
        public string Omschrijving { get; private set; }

        public IJob Job { get; private set; }

        public IPart Part { get; private set; }

        public IOptimizeTarget RestBar { get; private set; }
    }
}
