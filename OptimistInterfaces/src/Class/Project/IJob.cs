/*
 * A job pairs one profile with its input parts and rest bars, and holds the optimization result
 * together with an optimized flag. Both a job and the job collection expose a Changed event and a
 * StateId value.
 */
using System;
using System.Collections.Generic;
using OptimistCore;

namespace Optimist.Class.Project
{
    public interface IJob
    {
        IPartCollection InputParts { get;set; }
        IOptimizeTargetCollection RestBars { get;set; }
        IProfile Profile { get; set; }
        IJobOptimization Optimized { get; set; }
        bool IsOptimized { get; set;}

        bool IsDirty { get; }
        void ResetDirty();

        event EventHandler Changed;
        int StateId { get;  }
        string ListName { get; }
    }

    public interface IJobCollection:IList<IJob>
    {
        event EventHandler Changed;
        int StateId { get;  }
    }
    
}
