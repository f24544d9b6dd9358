/*
 * Creates jobs and round-trips them through XML. ToXmlNode writes a Job element holding the
 * profile node from ProfileFactory, then a Parts and a RestBars container, and passes each piece
 * and bar to PartFactory and RestBarFactory. CreateJob(XmlNode) reads the same paths back. The
 * constructor leaves ProfileFactory unset, so it must be assigned before any call that makes or
 * writes a profile. Element names are shared between writing and reading, so renaming one stops
 * existing files from loading.
 */
using System.Xml;
using Optimist.Class.Project;
using OptimistCore;

namespace Optimist.Class.Factory
{
    /// <summary>
    /// Creates jobs and writes a job as one node holding its profile (written by the profile
    /// factory of the plug-in), its pieces and its leftover bars.
    /// </summary>
    public class JobFactory : IJobFactory
    {
        /// <summary>
        /// Container names used both when writing and in the read paths such as "Parts/Part".
        /// </summary>
        private const string NODENAME_PARTS = "Parts";
        private const string NODENAME_RESTBARS = "RestBars";

        public JobFactory()
        {
            PartFactory = new PartFactory();
            RestBarFactory = new RestBarFactory();
        }

        public string NODENAME_JOB
        {
            get { return "Job"; }
        }

        public IPartFactory PartFactory { get; set; }

        /// <summary>
        /// Set by the profile plug-in; null until a plug-in is loaded.
        /// </summary>
        public IProfileFactory ProfileFactory { get; set; }

        public IRestBarFactory RestBarFactory { get; set; }

        public IJob CreateJob()
        {
            // While ProfileFactory is still null, this call throws a NullReferenceException.
            return CreateJob(ProfileFactory.CreateProfile());
        }

        public IJob CreateJob(IProfile prof)
        {
            return new SimpleJob { Profile = prof };
        }

        public IJob CreateJob(XmlNode nodeJob)
        {
            IJob job = CreateJob(ProfileFactory.CreateProfile(nodeJob.SelectSingleNode(ProfileFactory.NODENAME_PROFILE)));
            // Only Part elements directly under Parts are read. A job node without a Parts
            // container yields an empty node list, so the job simply has no pieces.
            foreach (XmlNode nodePart in nodeJob.SelectNodes(NODENAME_PARTS + "/" + PartFactory.NODENAME_PART))
            {
                job.InputParts.Add(PartFactory.CreatePart(nodePart));
            }

            // Bars are read the same way, from RestBar elements under RestBars.
            foreach (XmlNode nodeBar in nodeJob.SelectNodes(NODENAME_RESTBARS + "/" + RestBarFactory.NODENAME_RESTBAR))
            {
                job.RestBars.Add(RestBarFactory.CreateBar(nodeBar));
            }

            return job;
        }

        public XmlNode ToXmlNode(IJob job, XmlDocument oDoc)
        {
            XmlNode nodeJob = oDoc.CreateElement(NODENAME_JOB);
            // The profile goes first, then pieces, then bars. Reading uses named paths, so this
            // order is not needed to load the file.
            nodeJob.AppendChild(ProfileFactory.ToXmlNode(job.Profile, oDoc));

            XmlNode nodeParts = nodeJob.AppendChild(oDoc.CreateElement(NODENAME_PARTS));
            foreach (IPart part in job.InputParts)
            {
                nodeParts.AppendChild(PartFactory.ToXmlNode(part, oDoc));
            }

            XmlNode nodeBars = nodeJob.AppendChild(oDoc.CreateElement(NODENAME_RESTBARS));
            foreach (IOptimizeTarget bar in job.RestBars)
            {
                nodeBars.AppendChild(RestBarFactory.ToXmlNode(bar, oDoc));
            }

            return nodeJob;
        }
    }
}
