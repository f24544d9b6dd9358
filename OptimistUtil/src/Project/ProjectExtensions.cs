/*
 * Helpers that work across all jobs of a project. ClearEmptyJobs removes jobs with no input parts
 * and moves the index on only when nothing was removed, so the job that shifts into the freed slot
 * is checked too. ContainsFilledJob reports whether any job has a part. CompressAndSortAllJobs
 * replaces each job's InputParts with the result of Compressed().
 */
using Optimist.Class;
using System;
using System.Linq;

namespace Optimist.Util.Project
{
    public static class ProjectExtensions
    {
        public static void ClearEmptyJobs(this IProject project)
        {
            int i = 0;
            while (i < project.Jobs.Count)
            {
                if (project.Jobs[i].InputParts.Count == 0)
                    project.Jobs.RemoveAt(i);
                else
                    i++;
            }
        }

        public static bool ContainsFilledJob(this IProject project)
        {
            foreach (var job in project.Jobs)
            {
                if (job.InputParts.Count > 0) return true;
            }
            return false;
        }

        public static void CompressAndSortAllJobs(this IProject project)
        {
            foreach (var job in project.Jobs)
            {
                job.InputParts = job.InputParts.Compressed();
            }
        }
    }
}
