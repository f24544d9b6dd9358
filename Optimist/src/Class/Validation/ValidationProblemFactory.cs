using System;
using System.Collections.Generic;
using System.Linq;
using Gettext.Cs;
using Optimist.Class.Project;
using OptimistCore;

namespace Optimist.Class.Validation
{
    public static class ValidationProblemFactory
    {
        /// <summary>
        /// The optimiser throws for a piece that fits in no bar once the unusable end and the saw
        /// cut are counted: a piece that is too long. Returns null when the exception names no job
        /// of the program.
        /// </summary>
        public static ValidationProblem CreateProblem(LocatablePieceException exception)
        {
            IJob job = exception.Job as IJob;
            if (job == null)
            {
                return null;
            }

            return new ValidationProblem(ValidationProblem.Problem_Type.PieceToLong,
                Strings.T("Een stuk van {1} bij profiel {0} past in geen staaf.", job.ListName, exception.Piece.Length),
                job, exception.Piece as IPart);
        }

        /// <summary>
        /// One problem with the texts of all, one per line, that points where the first points.
        /// </summary>
        public static ValidationProblem CombineProblems(List<ValidationProblem> problems)
        {
            ValidationProblem first = problems[0];
            return new ValidationProblem(first.ProbleemType,
                string.Join(Environment.NewLine, problems.Select(p => p.Omschrijving)),
                first.Job, first.Part, first.RestBar);
        }
    }
}
