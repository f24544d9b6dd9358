/*
 * Adds imported parts to jobs of a project. It picks a job by profile name and order code, with
 * color in one overload, or uses TargetJob when that is set. When no job matches, the overloads
 * that take profile data create a profile through the factory, put it in a new job and add that
 * job to the project. AddPart applies the zero-length and zero-quantity skip options and keeps the
 * imported and skipped counters, which add up across calls. The overload taking only a part needs
 * TargetJob.
 */
using System;
using System.Collections.Generic;
using Optimist.Class.Factory;
using Optimist.Class;
using Optimist.Class.Project;

namespace Optimist.Util.Import
{
    public class PartInserter
    {
        public IJob TargetJob { get; set; }
        public bool SkipZeroLengthParts { get; set; }
        public bool SkipZeroQuantityParts { get; set; }

        public int ImportedParts { get; private set; }
        public int ImportedQuantity { get; private set; }

        public int SkippedParts { get; private set; }
        public int SkippedQuantity { get; private set; }

        private IProject _project;
        private IJobFactory _jobFactory;

        public PartInserter(IProject iProject, IJobFactory iJobFactory)
        {
            _project = iProject;
            _jobFactory = iJobFactory;
        }

        /// <summary>
        /// When TargetJob is set, naam and nr are ignored; with no target and both blank, it
        /// returns false without counting a skip.
        /// </summary>
        public bool InsertPart(string naam, string nr, IPart part)
        {
            var job = TargetJob;
            if (job == null)
            {
                if (string.IsNullOrWhiteSpace(naam) && string.IsNullOrWhiteSpace(nr))
                {
                    return false;
                }
                job = this.FindJob(naam, nr);
            }

            // FindJob matches Name and OrderCode by exact, case-sensitive equality, so names that
            // differ only in case end up in separate new jobs.
            if (job == null)
            {
                // profiel niet gevonden, maak een nieuwe aan
                var newProfiel = _jobFactory.ProfileFactory.CreateProfile(naam, nr, true);
                job = _jobFactory.CreateJob();
                job.Profile = newProfiel;
                _project.Jobs.Add(job);
            }
            return this.AddPart(job, part);
        }

        private bool AddPart(IJob job, IPart part)
        {
            // A null job or part counts as one skipped part but adds nothing to SkippedQuantity.
            if (job == null || part == null)
            {
                SkippedParts++;
                return false;
            }
            // Negative lengths and quantities below 1 are caught too; for example, with
            // SkipZeroLengthParts a part of length 0 and quantity 5 adds 1 to SkippedParts and 5
            // to SkippedQuantity.
            if ((SkipZeroLengthParts && part.Length <= 0) || (SkipZeroQuantityParts && part.Quantity < 1))
            {
                SkippedParts++;
                SkippedQuantity += part.Quantity;
                return false;
            }
            job.InputParts.Add(part);
            ImportedParts++;
            ImportedQuantity += part.Quantity;
            return true;
        }

        /// <summary>
        /// The match ignores color, and a job that already exists keeps its own trade lengths, cut
        /// width and unusable end; the passed values apply only to a newly created job.
        /// </summary>
        public bool InsertPart(IPart part, string name, string code, List<double> tradelengths, double zaagsnede, double onbruikbaar)
        {
            var job = TargetJob;
            if (job == null)
            {
                if (string.IsNullOrWhiteSpace(name) && string.IsNullOrWhiteSpace(code))
                {
                    return false;
                }
                job = this.FindOrCreateJob(name, code, tradelengths, zaagsnede, onbruikbaar);
            }
            return AddPart(job, part);

        }

        /// <summary>
        /// Color is part of the match here, so the same name and code with another color get a
        /// separate job.
        /// </summary>
        public bool InsertPart(IPart part, string name, string code, string color)
        {
            var job = TargetJob;
            if (job == null)
            {
                if (string.IsNullOrWhiteSpace(name) && string.IsNullOrWhiteSpace(code))
                {
                    return false;
                }
                job = this.FindOrCreateJob(name, code, color);
            }
            return AddPart(job, part);
        }

        public bool InsertPart(IPart part)
        {
            // Without a target, this throws rather than returning false as the other overloads do.
            if (TargetJob == null)
                throw new InvalidOperationException("TargetJob not set.");

            return AddPart(TargetJob, part);
        }

        /// <summary>
        /// The first matching job in project order wins; jobs without a Profile are skipped.
        /// </summary>
        private IJob FindJob(string naam, string nr)
        {
            IJob returnValue = null;
            foreach (var job in _project.Jobs)
            {
                if (job.Profile != null && job.Profile.Name == naam && job.Profile.OrderCode == nr)
                {
                    returnValue = job;
                    break;
                }
            }
            return returnValue;
        }

        private IJob FindJob(string name, string code, string color)
        {
            IJob returnValue = null;
            foreach (var job in _project.Jobs)
            {
                if (job.Profile != null && job.Profile.Name == name && job.Profile.OrderCode == code && job.Profile.Color == color)
                {
                    returnValue = job;
                    break;
                }
            }
            return returnValue;
        }

        private IJob FindOrCreateJob(string name, string code, List<double> tradelengths, double zaagsnede, double onbruikbaar)
        {
            var job = FindJob(name, code);
            if (job == null)
            {
                return CreateJob(name, code, tradelengths, zaagsnede, onbruikbaar);
            }
            return job;
        }

        private IJob FindOrCreateJob(string name, string code, string color)
        {
            var job = FindJob(name, code, color);
            if (job == null)
            {
                return CreateJob(name, code, color);
            }
            return job;
        }

        private IJob CreateJob(string name, string code, string color)
        {
            var profiel = _jobFactory.ProfileFactory.CreateProfile(name, code, true);
            profiel.Color = color;

            var job = _jobFactory.CreateJob();
            job.Profile = profiel;
            _project.Jobs.Add(job);
            return job;
        }

        private IJob CreateJob(string name, string code, List<double> tradelengths, double zaagsnede, double onbruikbaar)
        {
            var profiel = _jobFactory.ProfileFactory.CreateProfile(name, code, true);
            // Collection<double> wraps the given list rather than copying it, so later changes to
            // the caller's list show in the profile; a null list throws ArgumentNullException.
            profiel.Tradelengths = new System.Collections.ObjectModel.Collection<double>(tradelengths);
            profiel.OptimizeSettings.CutWidth = zaagsnede;
            profiel.OptimizeSettings.UnusableEnd = onbruikbaar;

            var job = _jobFactory.CreateJob();
            job.Profile = profiel;
            _project.Jobs.Add(job);
            return job;
        }


    }
}
