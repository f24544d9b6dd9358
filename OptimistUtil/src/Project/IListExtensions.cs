/*
 * Linear lookups over job and part collections that return the first match in order, or null when
 * nothing matches. FindByName compares profile names exactly and expects every job to have a
 * Profile. FindPart needs quantity, length and tag to all match, with length compared by exact
 * double equality.
 */
using Optimist.Class;
using Optimist.Class.Factory;
using Optimist.Class.Project;

namespace Optimist.Util.Project
{
    public static class JobCollectionExtensions
    {
        public static IJob FindByName(this IJobCollection jobs, string name)
        {
            foreach (var job in jobs)
                if(job.Profile.Name == name) return job;
            return null;
        }
    }

    public static class PartCollectionExtensions
    {
        public static IPart FindPart(this IPartCollection parts, int qty, double length, string tag)
        {
            foreach (var part in parts)
                if(part.Quantity == qty && part.Length == length && part.Tag == tag) return part;
            return null;
        }
    }
}
