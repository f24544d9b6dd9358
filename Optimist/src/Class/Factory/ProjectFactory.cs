using System;
using System.IO;
using System.Xml;
using Gettext.Cs;
using Optimist.Class.Project;
using Ralvitix.Lib;

namespace Optimist.Class.Factory
{
    /// <summary>
    /// Creates projects and reads and writes them as .opj files: an XML document holding the
    /// project's name and client and one node per job, written by the job factory.
    /// </summary>
    public class ProjectFactory : IProjectFactory
    {
        private const string NODENAME_PROJECT = "OptimistProject";
        private const string NODENAME_PROJECTNAME = "ProjectName";
        private const string NODENAME_CLIENTNAME = "ClientName";
        private const string NODENAME_JOBS = "Jobs";

        public ProjectFactory()
        {
            JobFactory = new JobFactory();
        }

        public IJobFactory JobFactory { get; set; }

        /// <summary>
        /// An empty project whose new jobs get their profile from the plug-in's profile factory.
        /// </summary>
        public IProject CreateProject()
        {
            return new Optimist.Project { StandardProfileFactory = JobFactory.ProfileFactory };
        }

        /// <summary>
        /// Reads the project file; a file that is not an Optimist project is refused with an
        /// OptimistException. The project comes back unchanged (not dirty).
        /// </summary>
        public IProject CreateProject(string projectFile)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(projectFile);
            }
            catch (XmlException ex)
            {
                throw new OptimistException(Strings.T("{0} is geen Optimist project.", projectFile), ex);
            }

            XmlNode root = doc.DocumentElement;
            if (root.Name != NODENAME_PROJECT)
            {
                throw new OptimistException(Strings.T("{0} is geen Optimist project.", projectFile));
            }

            IProject project = CreateProject();
            project.ProjectName = XmlExtensions.GetStringValue(root, NODENAME_PROJECTNAME);
            project.ClientName = XmlExtensions.GetStringValue(root, NODENAME_CLIENTNAME);
            foreach (XmlNode nodeJob in root.SelectNodes(NODENAME_JOBS + "/" + JobFactory.NODENAME_JOB))
            {
                project.Jobs.Add(JobFactory.CreateJob(nodeJob));
            }

            project.ResetDirty();
            return project;
        }

        /// <summary>
        /// Returns false when the file cannot be written.
        /// </summary>
        public bool Save(IProject project, string sProjectFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode root = doc.AppendChild(doc.CreateElement(NODENAME_PROJECT));
            XmlExtensions.AppendChild(root, NODENAME_PROJECTNAME, project.ProjectName);
            XmlExtensions.AppendChild(root, NODENAME_CLIENTNAME, project.ClientName);
            XmlNode nodeJobs = root.AppendChild(doc.CreateElement(NODENAME_JOBS));
            foreach (IJob job in project.Jobs)
            {
                nodeJobs.AppendChild(JobFactory.ToXmlNode(job, doc));
            }

            try
            {
                doc.Save(sProjectFile);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            return true;
        }
    }
}
