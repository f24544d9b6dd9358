/*
 * Creates projects, either empty or from a file path, saves a project to a path with a success
 * flag, and holds a settable job factory.
 */
using System;
using Optimist.Class.Project;

namespace Optimist.Class.Factory
{
    public interface IProjectFactory
    {
        IProject CreateProject();

        IProject CreateProject(String projectFile);

        IJobFactory JobFactory { get; set; }

        bool Save(Optimist.Class.IProject project, string sProjectFile);
    }
}
