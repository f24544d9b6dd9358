using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Gettext.Cs;
using Optimist.Class.Project;
using OptimistCore;
using Problem_Type = Optimist.ValidationProblem.Problem_Type;

namespace Optimist.Class.Validation
{
    /// <summary>
    /// Checks a project before it is optimised, one rule per ValidationProblem.Problem_Type.
    /// Errors stop the result pages; a warning is shown and the optimisation goes on.
    /// </summary>
    public class ProjectValidator
    {
        // Limits of the program; lengths are in the unit the user works in.
        public const int MaxTradelengths = 10;
        public const int MaxRestBars = 100;
        public const double MaxTradelength = 100000;

        // The optimiser's tolerance when it fits pieces in a bar.
        private const double Tolerance = 1e-6;

        public ProjectValidator()
        {
            ValidationErrors = new List<ValidationProblem>();
            ValidationWarnings = new List<ValidationProblem>();
        }

        public List<ValidationProblem> ValidationErrors { get; private set; }

        public List<ValidationProblem> ValidationWarnings { get; private set; }

        /// <summary>
        /// Returns false when the project has errors.
        /// </summary>
        public bool Validate(IProject project)
        {
            ValidationErrors.Clear();
            ValidationWarnings.Clear();
            foreach (IJob job in project.Jobs)
            {
                ValidateJob(job);
            }

            return ValidationErrors.Count == 0;
        }

        private void ValidateJob(IJob job)
        {
            string name = job.ListName;
            IOptimizeSettings settings = job.Profile.OptimizeSettings;
            Collection<double> tradelengths = job.Profile.Tradelengths;

            if (tradelengths == null || tradelengths.Count == 0)
            {
                Error(Problem_Type.NoTradelength, Strings.T("Profiel {0} heeft geen handelslengte.", name), job);
                tradelengths = new Collection<double>();
            }
            else if (tradelengths.Count > MaxTradelengths)
            {
                Error(Problem_Type.ToManyTradelengths, Strings.T("Profiel {0} heeft meer dan {1} handelslengtes.", name, MaxTradelengths), job);
            }

            foreach (double length in tradelengths)
            {
                if (!(length > 0))
                {
                    Error(Problem_Type.InvalidTradelength, Strings.T("Profiel {0} heeft een ongeldige handelslengte: {1}.", name, length), job);
                }
                else if (length > MaxTradelength)
                {
                    Error(Problem_Type.TradeLengthToLong, Strings.T("Handelslengte {1} van profiel {0} is langer dan {2}.", name, length, MaxTradelength), job);
                }
            }

            List<double> usable = tradelengths.Where(l => l > 0).ToList();
            if (usable.Count > 0 && settings.UnusableEnd >= usable.Min())
            {
                Error(Problem_Type.UnusableToLong, Strings.T("Het onbruikbare eind van profiel {0} is niet korter dan de handelslengte {1}.", name, usable.Min()), job);
            }

            if (settings.UseBundle && settings.Bundle < 1)
            {
                Error(Problem_Type.InvalidBundle, Strings.T("Profiel {0}: bundelen tot {1} is ongeldig.", name, settings.Bundle), job);
            }

            if (settings.UseConnections && settings.ConnectionSavings < 0)
            {
                Error(Problem_Type.InvalidConnectionSavings, Strings.T("Profiel {0}: verstekbesparing {1} is ongeldig.", name, settings.ConnectionSavings), job);
            }

            double longest = usable.Count > 0 ? usable.Max() : 0;
            foreach (IPart part in job.InputParts)
            {
                if (part.Quantity < 0)
                {
                    Error(Problem_Type.PieceQtyNegative, Strings.T("Een stuk van {1} bij profiel {0} heeft een negatief aantal.", name, part.Length), job, part);
                }

                if (usable.Count > 0 && !Fits(part, longest, settings))
                {
                    ValidatePieceLength(job, part, longest, settings);
                }
            }

            foreach (IOptimizeTarget bar in job.RestBars)
            {
                if (!(bar.Length > 0))
                {
                    Error(Problem_Type.InvalidRestLength, Strings.T("Profiel {0} heeft een restlengte met ongeldige lengte {1}.", name, bar.Length), job, null, bar);
                }
            }

            if (job.RestBars.Count > MaxRestBars)
            {
                Error(Problem_Type.ToManyRestTargets, Strings.T("Profiel {0} heeft meer dan {1} restlengtes.", name, MaxRestBars), job);
            }
        }

        /// <summary>
        /// A piece that no trade length holds is longer than every trade length, or too long once
        /// the unusable end and the saw cut are counted. When a leftover bar holds it, the plan can
        /// still take it from the leftover stock, so it is only a warning.
        /// </summary>
        private void ValidatePieceLength(IJob job, IPart part, double longest, IOptimizeSettings settings)
        {
            string text = part.Length > longest
                ? Strings.T("Een stuk van {1} bij profiel {0} is langer dan elke handelslengte.", job.ListName, part.Length)
                : Strings.T("Een stuk van {1} bij profiel {0} past met onbruikbaar eind en zaagsnede op geen handelslengte.", job.ListName, part.Length);
            Problem_Type type = part.Length > longest ? Problem_Type.PieceLongerThanTradelength : Problem_Type.PieceToLong;

            if (job.RestBars.Any(bar => Fits(part, bar.Length, settings)))
            {
                ValidationWarnings.Add(new ValidationProblem(type, text + " " + Strings.T("Het kan alleen uit de restvoorraad worden gezaagd."), job, part));
            }
            else
            {
                Error(type, text, job, part);
            }
        }

        /// <summary>
        /// As the optimiser fills a bar: the unusable end, the piece and one saw cut.
        /// </summary>
        private static bool Fits(IPart part, double barLength, IOptimizeSettings settings)
        {
            return settings.UnusableEnd + part.Length + settings.CutWidth <= barLength + Tolerance;
        }

        private void Error(Problem_Type type, string text, IJob job, IPart part = null, IOptimizeTarget restBar = null)
        {
            ValidationErrors.Add(new ValidationProblem(type, text, job, part, restBar));
        }
    }
}
