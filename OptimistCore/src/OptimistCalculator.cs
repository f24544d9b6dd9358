using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace OptimistCore
{
    /// <summary>
    /// Plans each job bar by bar: a new bar is filled with the longest pieces left that still fit
    /// (the bars that first-fit decreasing makes), trying every stock length and keeping the one
    /// its content fills best. Leftover bars are cut while any of them takes a piece, and only
    /// then trade lengths. Every piece is parted by one cut, so a bar of n pieces makes n kerfs.
    /// </summary>
    public class OptimistCalculator : IOptimistCalculator
    {
        private const double Tolerance = 1e-6;

        // Mitred ends are the slanted cuts: the schuine family (with its _OPEN and _MISMATCH
        // forms), the _45 family and the diagonal family. Two of them side by side in a bar share
        // one slanted saw line, which saves ConnectionSavings of length.
        private static readonly HashSet<cut_type> Mitred = new HashSet<cut_type>
        {
            cut_type.LANGE_SCHUINE, cut_type.KORTE_SCHUINE, cut_type.LANGE_SCHUINE_OPEN,
            cut_type.KORTE_SCHUINE_OPEN, cut_type.LANGE_SCHUINE_MISMATCH, cut_type.KORTE_SCHUINE_MISMATCH,
            cut_type._45, cut_type._45Gespiegeld, cut_type._45opHoek, cut_type._45opHoekGespiegeld,
            cut_type.diagonal_in_left, cut_type.diagonal_out_left, cut_type.outer_diagonal_in_left,
            cut_type.outer_diagonal_out_left, cut_type.inner_diagonal_in_left, cut_type.inner_diagonal_out_left,
            cut_type.double_diagonal_in_left, cut_type.double_diagonal_out_left
        };

        public TimeSpan UsedTime { get; private set; }

        public void OptimizeJobs(IEnumerable jobs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            foreach (IOptimizableJob job in jobs)
            {
                OptimizeJob(job);
            }
            UsedTime = watch.Elapsed;
        }

        private static void OptimizeJob(IOptimizableJob job)
        {
            IOptimizeSettings settings = job.Settings;
            // Sawn in bundles of N bars: N bars lie stacked under the saw, so each planned bar
            // stands for N identical bars and each planned piece for N pieces. A quantity is
            // covered in whole bundles (rounded up; the surplus is extra), each pattern's bar count
            // is a multiple of N, and leftover bars count only in full bundles.
            int bundle = settings.UseBundle && settings.Bundle > 1 ? settings.Bundle : 1;

            List<Demand> pieces = job.InputPieces.Compressed()
                .Select((p, i) => new Demand(p, i, (p.Quantity + bundle - 1) / bundle))
                .OrderByDescending(d => d.Piece.Length).ToList();
            List<Stock> rest = job.RestBars
                .Select(r => new Stock(r.Length, r.UnlimitedStock ? int.MaxValue : r.Quantity / bundle, true))
                .ToList();
            List<Stock> trade = job.Profile.Tradelengths.Select(l => new Stock(l, int.MaxValue, false)).ToList();

            List<Bar> bars = new List<Bar>();
            while (pieces.Any(d => d.Left > 0))
            {
                Bar bar = Best(rest.Where(r => r.Left > 0), pieces, settings) ?? Best(trade, pieces, settings);
                if (bar == null)
                {
                    IOptimizable piece = pieces.First(d => d.Left > 0).Piece;
                    // Point at the job's own piece, as a merged piece from Compressed is a copy.
                    piece = job.InputPieces.FirstOrDefault(p => p.Quantity > 0 && p.Length == piece.Length) ?? piece;
                    throw new LocatablePieceException(
                        string.Format("Stuk van {0} uit {1} past in geen staaf.", piece.Length, job), job, piece);
                }
                foreach (Demand d in bar.Pieces)
                {
                    d.Left--;
                }
                if (bar.Stock.Left != int.MaxValue)
                {
                    bar.Stock.Left--;
                }
                bars.Add(bar);
            }

            job.ClearOptimization();
            StringBuilder log = new StringBuilder();
            foreach (IGrouping<string, Bar> group in bars.GroupBy(b => b.Key))
            {
                Bar bar = group.First();
                Solution sol = new Solution(bar.Stock.Length, group.Count() * bundle, bar.Stock.FromRest,
                    bar.Pieces.Select(d => d.Copy).ToList(), bar.Used, bar.Pieces.Count * settings.CutWidth);
                job.AddOptimizedSolution(sol);
                log.AppendLine(string.Format("{0} x {1}{2}: {3}", sol.Quantity, sol.Length,
                    sol.IsFromReststock ? " (rest)" : "", string.Join(" ", bar.Pieces.Select(d => d.Piece.Length))));
            }
            job.SetLog(log.ToString());
            job.IsOptimized = true;
        }

        /// <summary>
        /// Fills one bar of each stock length and returns the fullest, or null when none takes a piece.
        /// </summary>
        private static Bar Best(IEnumerable<Stock> stock, List<Demand> pieces, IOptimizeSettings settings)
        {
            Bar best = null;
            foreach (Stock s in stock)
            {
                Bar bar = Fill(s, pieces, settings);
                if (bar.Pieces.Count > 0 && (best == null || bar.Used / s.Length > best.Used / best.Stock.Length))
                {
                    best = bar;
                }
            }
            return best;
        }

        /// <summary>
        /// Takes the pieces longest first while they fit: unusable end, piece lengths and one kerf a
        /// piece, less the savings of mitred ends that meet, never exceed the bar's length.
        /// </summary>
        private static Bar Fill(Stock stock, List<Demand> pieces, IOptimizeSettings settings)
        {
            Bar bar = new Bar(stock);
            double filled = settings.UnusableEnd;
            IOptimizable last = null;
            foreach (Demand d in pieces)
            {
                for (int left = d.Left; left > 0; left--)
                {
                    double saving = settings.UseConnections && last != null && Mitred.Contains(last.CutRight.Type)
                                    && Mitred.Contains(d.Piece.CutLeft.Type) ? settings.ConnectionSavings : 0;
                    double need = d.Piece.Length - saving + settings.CutWidth;
                    if (filled + need > stock.Length + Tolerance)
                    {
                        break;
                    }
                    filled += need;
                    bar.Used += d.Piece.Length - saving;
                    bar.Pieces.Add(d);
                    last = d.Piece;
                }
            }
            return bar;
        }

        /// <summary>
        /// A piece of the job, how many are still to place, and the one-piece copy the plan shows.
        /// </summary>
        private sealed class Demand
        {
            public Demand(IOptimizable piece, int index, int left)
            {
                Piece = piece;
                Index = index;
                Left = left;
                Copy = piece.CreateCopy();
                Copy.Quantity = 1;
            }

            public readonly IOptimizable Piece;
            public readonly IOptimizable Copy;
            public readonly int Index;
            public int Left;
        }

        private sealed class Stock
        {
            public Stock(double length, int left, bool fromRest)
            {
                Length = length;
                Left = left;
                FromRest = fromRest;
            }

            public readonly double Length;
            public readonly bool FromRest;
            public int Left;
        }

        private sealed class Bar
        {
            public Bar(Stock stock)
            {
                Stock = stock;
            }

            public readonly Stock Stock;
            public readonly List<Demand> Pieces = new List<Demand>();
            public double Used;

            public string Key
            {
                get { return Stock.FromRest + "|" + Stock.Length.ToString("R") + "|" + string.Join(",", Pieces.Select(d => d.Index)); }
            }
        }
    }
}
