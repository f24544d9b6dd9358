/*
 * Builds a project with one sound job and four jobs that each break several rules. It then checks
 * ProjectValidator's errors in order, each with its job, piece and leftover bar, and checks its
 * one warning. The same errors are then merged into one problem, and an exception thrown by the
 * optimiser is turned into a problem that points at its job and piece.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Optimist.Class;
using Optimist.Class.Factory;
using Optimist.Class.Project;
using Optimist.Class.Validation;
using OptimistCore;
using Xunit;
using static Optimist.ValidationProblem.Problem_Type;

namespace Optimist.Tests.App
{
    // Serial with the other tests that build windows: WinForms under Mono is not thread-safe.
    [Collection("Trial")]
    public class ValidationTests
    {
        [Fact]
        public void EachRuleIsCaughtWithItsJobAndPiece()
        {
            var app = ProjectFileTests.CreateApplication();
            IProject project = app.Project;
            IJobFactory factory = app.ProjectFactory.JobFactory;
            var validator = new ProjectValidator();
            project.AddNewJob("Goed");
            // Validate is true before the broken jobs are added.
            Assert.True(validator.Validate(project));

            IJob settings = project.AddNewJob("Instellingen");
            // No trade lengths gives NoTradelength.
            settings.Profile.Tradelengths = new Collection<double>();
            settings.Profile.OptimizeSettings.UseBundle = true;
            // A bundle of 0 with bundling on gives InvalidBundle, just as a saving of -1 with
            // connections on gives InvalidConnectionSavings.
            settings.Profile.OptimizeSettings.Bundle = 0;
            settings.Profile.OptimizeSettings.UseConnections = true;
            settings.Profile.OptimizeSettings.ConnectionSavings = -1;
            // A quantity of -2 gives PieceQtyNegative with this piece attached.
            IPart negative = ProjectFileTests.AddPiece(settings, factory.PartFactory, -2, 100);
            // The zero bar gives InvalidRestLength with the bar attached.
            IOptimizeTarget emptyBar = factory.RestBarFactory.CreateBar(1, 0);
            settings.RestBars.Add(emptyBar);
            // MaxRestBars more bars on top of the zero one make MaxRestBars + 1, one over the
            // limit.
            for (int i = 0; i < ProjectValidator.MaxRestBars; i++)
                settings.RestBars.Add(factory.RestBarFactory.CreateBar(1, 300));

            IJob lengths = project.AddNewJob("Handelslengtes");
            // 0 is InvalidTradelength and MaxTradelength + 1 is TradeLengthToLong. With
            // MaxTradelengths lengths of 500 added, the count reaches MaxTradelengths + 2, which
            // gives ToManyTradelengths.
            lengths.Profile.Tradelengths = new Collection<double>(new[] { 0, ProjectValidator.MaxTradelength + 1 }.Concat(Enumerable.Repeat(500.0, ProjectValidator.MaxTradelengths)).ToList());
            lengths.Profile.OptimizeSettings.UnusableEnd = 500;

            IJob pieces = project.AddNewJob("Stukken");
            pieces.Profile.Tradelengths = new Collection<double> { 600 };
            pieces.Profile.OptimizeSettings.UnusableEnd = 10;
            // 601 is longer than the only trade length, 600.
            IPart longer = ProjectFileTests.AddPiece(pieces, factory.PartFactory, 1, 601);
            // 595 fits within 600 but not once the unusable end is added: 595 + 10 = 605.
            IPart tooLong = ProjectFileTests.AddPiece(pieces, factory.PartFactory, 1, 595);

            // Longer than the trade length, but a leftover bar holds it: only a warning.
            IJob rest = project.AddNewJob("Rest");
            IPart fromRest = ProjectFileTests.AddPiece(rest, factory.PartFactory, 3, 650);
            rest.RestBars.Add(factory.RestBarFactory.CreateBar(1, 700));

            Assert.False(validator.Validate(project));
            // Expected in job order, and within a job in the order in which the validator checks
            // its rules.
            Assert.Equal(new[]
                {
                    Tuple.Create(NoTradelength, settings, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(InvalidBundle, settings, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(InvalidConnectionSavings, settings, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(PieceQtyNegative, settings, negative, (IOptimizeTarget)null),
                    Tuple.Create(InvalidRestLength, settings, (IPart)null, emptyBar),
                    Tuple.Create(ToManyRestTargets, settings, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(ToManyTradelengths, lengths, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(InvalidTradelength, lengths, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(TradeLengthToLong, lengths, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(UnusableToLong, lengths, (IPart)null, (IOptimizeTarget)null),
                    Tuple.Create(PieceLongerThanTradelength, pieces, longer, (IOptimizeTarget)null),
                    Tuple.Create(PieceToLong, pieces, tooLong, (IOptimizeTarget)null),
                },
                validator.ValidationErrors.Select(p => Tuple.Create(p.ProbleemType, p.Job, p.Part, p.RestBar)));
            // Each description names its job's list name.
            Assert.All(validator.ValidationErrors, p => Assert.Contains(p.Job.ListName, p.Omschrijving));
            var warning = Assert.Single(validator.ValidationWarnings);
            Assert.Equal(Tuple.Create(PieceLongerThanTradelength, rest, fromRest), Tuple.Create(warning.ProbleemType, warning.Job, warning.Part));

            // The message box shows all errors; the user is taken to the first.
            ValidationProblem combined = ValidationProblemFactory.CombineProblems(validator.ValidationErrors);
            // The combined problem takes its type and job from the first error.
            Assert.Equal(Tuple.Create(NoTradelength, settings), Tuple.Create(combined.ProbleemType, combined.Job));
            Assert.All(validator.ValidationErrors, p => Assert.Contains(p.Omschrijving, combined.Omschrijving));

            // Three pieces and one leftover bar: the optimiser finds no bar for the second.
            foreach (IJob job in project.Jobs.Where(j => j != rest).ToList())
                project.DeleteJob(job);
            // Three pieces of 650 and one bar of 700: the optimiser throws for the piece that
            // finds no bar.
            var exception = Assert.Throws<LocatablePieceException>(() => app.OptimistCalculator.OptimizeJobs(project.Jobs));
            ValidationProblem problem = ValidationProblemFactory.CreateProblem(exception);
            Assert.Equal(Tuple.Create(PieceToLong, rest, fromRest), Tuple.Create(problem.ProbleemType, problem.Job, problem.Part));
            // An exception with no job or piece yields no problem.
            Assert.Null(ValidationProblemFactory.CreateProblem(new LocatablePieceException("?", null, null)));
        }
    }
}
