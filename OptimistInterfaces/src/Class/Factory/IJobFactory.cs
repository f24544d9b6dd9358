/*
 * Contract for building jobs (empty, from an XML node, or around a profile) and for turning a job
 * back into an XML node under a document. It also exposes settable part, profile and rest-bar
 * factory slots.
 */
using System;
using System.Xml;
using Optimist.Class.Project;

namespace Optimist.Class.Factory
{
    public interface IJobFactory
    {
        IJob CreateJob();

        IJob CreateJob(XmlNode nodeProfile);


        IJob CreateJob(IProfile prof);


        String NODENAME_JOB { get; }


        IPartFactory PartFactory { get; set; }
        IProfileFactory ProfileFactory { get; set; }
        IRestBarFactory RestBarFactory { get; set; }
        XmlNode ToXmlNode(Optimist.Class.Project.IJob job, XmlDocument oDoc);
    }
}
