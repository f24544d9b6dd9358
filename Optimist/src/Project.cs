/*
 * Holds one project's jobs along with its name and client, and answers project-wide questions by
 * walking every job. StateId rises when the name or client is set and whenever the job collection
 * raises Changed, so two readings show whether anything moved. Dirty and optimised states combine
 * the project's own flag with each job's. New jobs are built as SimpleJob instances with a profile
 * from a factory.
 */
using System;
using System.Collections.Generic;
using Optimist.Class;
using Optimist.Class.Project;
using OptimistCore;
using Optimist.Util;

namespace Optimist
{
    [Serializable]
    public class Project : IProject
    {
        /// <summary>
        /// Used by the one-argument AddNewJob, which dereferences it, so it must be set before that
        /// overload is called.
        /// </summary>
        private IProfileFactory _standardProfileFactory;
        private bool _isDirty;
        private string _projectName;
        private string _clientName;
        private IJobCollection _jobs = new JobCollection();

        internal Project()
        {
            // Only the collection's Changed event feeds StateId here; the dirty flag is left
            // alone.
            _jobs.Changed += _jobs_Changed;
        }

        private void _jobs_Changed(object sender, EventArgs e)
        {
            StateId++;
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; StateId++; }
        }

        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; StateId++; }
        }

        public IProfileFactory StandardProfileFactory
        {
            get { return _standardProfileFactory; }
            set { _standardProfileFactory = value; }
        }

        public bool IsOptimized
        {
            get
            {
                // With no jobs the loop does not run and the project counts as optimised.
                foreach ( IJob job in _jobs )
                {
                    if ( !job.IsOptimized )
                    {
                        return false;
                    }
                }

                return true;
            }
            private set
            {
                // Only true is accepted; each job is then marked optimised through its own setter.
                if ( !value )
                {
                    throw new ApplicationException( "Optimized can only be set to true." );
                }

                foreach ( IJob job in _jobs )
                {
                    job.IsOptimized = true;
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                // DeleteJob sets this flag, because a removed job can no longer report itself
                // dirty.
                if ( _isDirty )
                {
                    return true;
                }

                foreach ( IJob job in _jobs )
                {
                    if ( job.IsDirty )
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Kolom waarin alle optimalisatiejobs uit het project zijn opgeslagen.
        /// </summary>
        [System.Xml.Serialization.XmlElement( ElementName = "Jobs" )]
        public IJobCollection Jobs
        {
            get { return _jobs; }
        }

        /// <summary>
        /// Not written to XML, so a loaded project starts counting from zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int StateId { get; private set; }

        /// <summary>
        /// Merk het project terug op Clean.
        /// </summary>
        public void ResetDirty()
        {
            _isDirty = false;
            // SimpleJob.ResetDirty also resets its profile, so this clears the whole tree.
            foreach ( IJob job in _jobs )
            {
                job.ResetDirty();
            }
        }

        public void DeleteJob( IJob job )
        {
            Jobs.Remove( job );
            _isDirty = true;
        }

        public IJob AddNewJob( string sProfileName )
        {
            return AddNewJob( sProfileName, _standardProfileFactory );
        }

        public IJob AddNewJob( string sProfileName, IProfileFactory profileFactory )
        {
            // The profile is attached before the job enters the collection because
            // SimpleJob.IsDirty and ResetDirty read Profile without a null check, and the
            // project-wide walks call both.
            IJob job = new SimpleJob();
            IProfile profile = profileFactory.CreateProfile();
            profile.Name = sProfileName;
            job.Profile = profile;
            Jobs.Add( job );
            return job;
        }

        public List<IProfile> GetGebruikteProfielen()
        {
            // One entry per job in collection order; duplicates are kept.
            List<IProfile> result = new List<IProfile>();
            foreach ( IJob j in Jobs )
            {
                result.Add( j.Profile );
            }

            return result;
        }

        public List<string> GetGebruikteKleuren()
        {
            List<string> result = new List<string>();
            foreach ( IJob j in Jobs )
            {
                if ( j.Profile != null && j.Profile.Color != null )
                {
                    // Blank colours are skipped and the rest are trimmed but not deduplicated, so
                    // " red " and "red" give two "red" entries.
                    if ( j.Profile.Color.Trim() != "" )
                    {
                        result.Add( j.Profile.Color.Trim() );
                    }
                }
            }

            return result;
        }
    }
}
