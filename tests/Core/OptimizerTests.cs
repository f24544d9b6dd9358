/*
 * Exercises OptimistCalculator.OptimizeJobs through small in-test implementations of the core
 * interfaces. Each test builds a job from pieces, trade lengths and leftover bars, runs it, and
 * reads back the solutions the calculator passes to AddOptimizedSolution. Each solution is one
 * cutting pattern, repeated Quantity times on bars of one length. Together the tests pin down
 * fitting, saw width and unusable end, leftover stock used first, bundles, mitred joints, and the
 * exception for a piece that no bar holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OptimistCore;
using Xunit;

namespace Optimist.Tests.Core
{
    public class OptimizerTests
    {
        #region Fixtures of the core's interfaces

        private class Piece : IOptimizable
        {
            /// <summary>
            /// Both ends get a cut of the same type.
            /// </summary>
            public Piece(double length, int quantity, cut_type ends = cut_type.SQUARE)
            {
                Length = length;
                Quantity = quantity;
                CutLeft = new Cut(ends);
                CutRight = new Cut(ends);
            }

            public double Length { get; set; }
            public int Quantity { get; set; }
            public ICut CutLeft { get; }
            public ICut CutRight { get; }
            /// <summary>
            /// The copy takes the left cut's type for both ends, matching how a Piece is built.
            /// </summary>
            public IOptimizable CreateCopy() { return new Piece(Length, Quantity, CutLeft.Type); }
        }

        private class Pieces : List<IOptimizable>, IOptimizableCollection
        {
            /// <summary>
            /// Returns a new collection without pieces of zero quantity or zero length; the
            /// original is left as it was.
            /// </summary>
            public IOptimizableCollection Compressed()
            {
                Pieces result = new Pieces();
                result.AddRange(this.Where(p => p.Quantity > 0 && p.Length > 0));
                return result;
            }
        }

        private class Bar : IOptimizeTarget
        {
            public int Quantity { get; set; }
            public double Length { get; set; }
            public bool UnlimitedStock { get; set; }
            /// <summary>
            /// A shallow copy, which is complete here because every field is a value.
            /// </summary>
            public IOptimizeTarget CreateCopy() { return (IOptimizeTarget)MemberwiseClone(); }
        }

        private class Bars : List<IOptimizeTarget>, IOptimizeTargetCollection { }

        private class Settings : IOptimizeSettings
        {
            public bool UseBundle { get; set; }
            public int Bundle { get; set; }
            public bool UseConnections { get; set; }
            public double ConnectionSavings { get; set; }
            public double CutWidth { get; set; }
            public double UnusableEnd { get; set; }
        }

        private class Profile : IOptimizableProfile
        {
            public Collection<double> Tradelengths { get; set; }
        }

        private class Job : IOptimizableJob
        {
            public Job(params IOptimizable[] pieces)
            {
                InputPieces = new Pieces();
                foreach (IOptimizable p in pieces) InputPieces.Add(p);
                // 3000 is the trade length unless Trade replaces it.
                Profile = new Profile { Tradelengths = new Collection<double> { 3000 } };
                RestBars = new Bars();
            }

            /// <summary>
            /// Kept as the concrete Settings type so tests can set values; the Settings property
            /// hands the calculator this same object.
            /// </summary>
            public readonly Settings Options = new Settings();
            public readonly List<ISolution> Solutions = new List<ISolution>();
            public string Log;
            public IOptimizableCollection InputPieces { get; set; }
            public IOptimizableProfile Profile { get; set; }
            public IOptimizeSettings Settings { get { return Options; } }
            public IOptimizeTargetCollection RestBars { get; set; }
            public bool IsOptimized { get; set; }
            public void AddOptimizedSolution(ISolution sol) { Solutions.Add(sol); }
            public void ClearOptimization() { Solutions.Clear(); }
            public void SetLog(string log) { Log = log; }

            /// <summary>
            /// Trade and Rest return the job, so a test can chain them.
            /// </summary>
            public Job Trade(params double[] lengths)
            {
                Profile.Tradelengths = new Collection<double>(lengths);
                return this;
            }

            public Job Rest(double length, int quantity)
            {
                RestBars.Add(new Bar { Length = length, Quantity = quantity });
                return this;
            }

            /// <summary>
            /// The bars used: the sum of each pattern's repeat count.
            /// </summary>
            public int BarCount { get { return Solutions.Sum(s => s.Quantity); } }
        }

        private static Job Optimize(Job job)
        {
            new OptimistCalculator().OptimizeJobs(new[] { job });
            return job;
        }

        #endregion

        [Fact]
        public void OptimizeJobs_GivesEachJobAFreshPlan()
        {
            // The zero-quantity and zero-length pieces must be ignored, leaving four pieces of
            // 1000.
            Job job = new Job(new Piece(1000, 4), new Piece(99999, 0), new Piece(0, 4));
            job.Options.CutWidth = 5;
            // A stale entry; Assert.Single below shows that OptimizeJobs cleared it.
            job.Solutions.Add(null);

            Optimize(job);

            ISolution sol = Assert.Single(job.Solutions);
            Assert.Equal(3000, sol.Length);
            Assert.Equal(2, sol.Quantity); // 3 x 1005 is more than 3000
            Assert.False(sol.IsFromReststock);
            Assert.All(sol.Pieces, p => Assert.Equal(1, p.Quantity));
            Assert.Equal(new double[] { 1000, 1000 }, sol.Pieces.Select(p => p.Length));
            // Two pieces of 1000 on each bar.
            Assert.Equal(2000, sol.UsedPerLength);
            // Two cuts of width 5 on each bar.
            Assert.Equal(10, sol.SawdustPerLength);
            Assert.True(job.IsOptimized);
            Assert.False(string.IsNullOrEmpty(job.Log));
        }

        /// <summary>
        /// Three pieces of 1000 fill 3000 exactly. One unit of saw width per piece (3 × 1001 =
        /// 3003) or one of unusable end (3000 + 1) tips it to two bars.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 1)]
        [InlineData(1, 0, 2)]
        [InlineData(0, 1, 2)]
        public void SawWidthAndUnusableEndTakeLength(double cutWidth, double unusableEnd, int bars)
        {
            Job job = new Job(new Piece(1000, 3));
            job.Options.CutWidth = cutWidth;
            job.Options.UnusableEnd = unusableEnd;

            Assert.Equal(bars, Optimize(job).BarCount);
        }

        [Fact]
        public void LeftoverBarsGoFirst_ThenTheTradeLengthThatFitsBest()
        {
            // The 2000 leftover takes two pieces and the 500 ones take none; the last two go on
            // 3000 rather than 6000.
            Job job = new Job(new Piece(1000, 4)).Trade(6000, 3000).Rest(2000, 1).Rest(500, 3);

            Optimize(job);

            Assert.Equal(2, job.Solutions.Count);
            // Leftover stock is listed and used first.
            Assert.True(job.Solutions[0].IsFromReststock);
            Assert.Equal(2000, job.Solutions[0].Length);
            Assert.Equal(1, job.Solutions[0].Quantity);
            Assert.Equal(2, job.Solutions[0].Pieces.Count());
            Assert.False(job.Solutions[1].IsFromReststock);
            Assert.Equal(3000, job.Solutions[1].Length);
            Assert.Equal(2, job.Solutions[1].Pieces.Count());
        }

        [Fact]
        public void NoBarIsOverfilled_AndEachPieceIsPlacedOnce()
        {
            // Quantities run 3, 5, 7 up to 17, by position.
            double[] lengths = { 2950, 1730, 1240, 1100, 870, 615, 433, 120 };
            Job job = new Job(lengths.Select((l, i) => (IOptimizable)new Piece(l, 3 + i * 2)).ToArray())
                .Trade(6000, 4500, 3000).Rest(2500, 2).Rest(3100, 1);
            job.Options.CutWidth = 4;
            job.Options.UnusableEnd = 15;

            Optimize(job);

            foreach (ISolution sol in job.Solutions)
            {
                // Each piece plus a cut of 4, plus the unusable end of 15, must fit within the
                // bar.
                double filled = sol.Pieces.Sum(p => p.Length + 4) + 15;
                Assert.True(filled <= sol.Length, sol.Length + " overfilled: " + filled);
            }
            for (int i = 0; i < lengths.Length; i++)
            {
                // Across all patterns, times their repeat counts, each length appears exactly as
                // often as it was ordered.
                Assert.Equal(3 + i * 2, job.Solutions.Sum(s => s.Quantity * s.Pieces.Count(p => p.Length == lengths[i])));
            }
            // Both leftover bars of 2500 are used, and so is the one of 3100.
            Assert.Equal(2, job.Solutions.Where(s => s.Length == 2500 && s.IsFromReststock).Sum(s => s.Quantity));
            Assert.Equal(1, job.Solutions.Where(s => s.Length == 3100).Sum(s => s.Quantity));
        }

        [Fact]
        public void BundlesCutWholeBundlesOfBars()
        {
            Job job = new Job(new Piece(1000, 5)).Trade(2000).Rest(2000, 1);
            job.Options.UseBundle = true;
            job.Options.Bundle = 2;

            Optimize(job);

            // 5 pieces take 3 bars one by one; in bundles of 2 they take 2 bundles (4 bars), and
            // a single leftover bar makes no bundle.
            Assert.All(job.Solutions, s => Assert.Equal(0, s.Quantity % 2));
            Assert.All(job.Solutions, s => Assert.False(s.IsFromReststock));
            Assert.Equal(4, job.BarCount);
        }

        [Theory]
        [InlineData(cut_type._45, false, 2)]
        [InlineData(cut_type._45, true, 1)]
        [InlineData(cut_type.SQUARE, true, 2)]
        public void MitredEndsThatMeetSaveConnectionSavings(cut_type ends, bool useConnections, int bars)
        {
            // Three pieces of 1000 need 3000, which is 10 more than the bar.
            Job job = new Job(new Piece(1000, 3, ends)).Trade(2990);
            job.Options.UseConnections = useConnections;
            job.Options.ConnectionSavings = 10;

            Assert.Equal(bars, Optimize(job).BarCount);
            // With mitred ends and connections on, the two joins save 10 each, so 3000 − 20 = 2980
            // fits on one bar; square ends save nothing.
            if (bars == 1) Assert.Equal(2980, job.Solutions[0].UsedPerLength);
        }

        [Fact]
        public void APieceLongerThanEveryBarIsLocated()
        {
            // 3500 is longer than the 3200 leftover and the default trade length of 3000.
            Piece tooLong = new Piece(3500, 1);
            Job job = new Job(new Piece(1000, 2), tooLong).Rest(3200, 1);

            LocatablePieceException exc = Assert.Throws<LocatablePieceException>(() => Optimize(job));

            // The exception carries the very piece and job objects, so callers can point at them.
            Assert.Same(tooLong, exc.Piece);
            Assert.Same(job, exc.Job);
            // A failed run does not mark the job as optimised.
            Assert.False(job.IsOptimized);
        }
    }
}
