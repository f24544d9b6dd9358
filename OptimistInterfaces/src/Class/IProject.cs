/*
 * A project holds a collection of jobs. It adds jobs by profile name, optionally through a
 * specific profile factory, and deletes them. It also reports dirty, optimized and state-id values
 * and lists the colors and profiles in use.
 */
using System.Collections.Generic;
using Optimist.Class.Project;

namespace Optimist.Class
{
    public interface IProject
    {
        IJob AddNewJob(string sProfileName);
        IJob AddNewJob(string sProfileName, IProfileFactory profileFactory);

        void DeleteJob(IJob job);
        IProfileFactory StandardProfileFactory { get; set; }

        void ResetDirty();

        List<string> GetGebruikteKleuren();

        List<IProfile> GetGebruikteProfielen();
        int StateId { get;  }
        bool IsDirty { get; }
        bool IsOptimized { get; }
        IJobCollection Jobs { get; }
        string ProjectName { get; set; }

        string ClientName { get; set; }

    }
}
