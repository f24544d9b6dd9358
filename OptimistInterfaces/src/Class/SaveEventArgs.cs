/*
 * Event data types and delegates for saving a project, for project-level events and for the start
 * of printing. They carry, in turn, the saved file name, the project concerned, and the print
 * engine with its options.
 */
using System;

namespace Optimist.Class
{
    public class SaveEventArgs : EventArgs
    {
        /// <summary>
        /// The file name is stored as given, and handlers can change it because the setter is
        /// public.
        /// </summary>
        public SaveEventArgs(String sProjectFile)
        {
            FileName = sProjectFile;
        }



        public String FileName { get; set; }
    }



    

    public delegate void SavedEventHandler(object sender, SaveEventArgs e);

    public class ProjectEventArgs:EventArgs
    {
        /// <summary>
        /// Set only in the constructor, so handlers cannot swap the project.
        /// </summary>
        public IProject Project { get; private set; }

        public ProjectEventArgs(IProject iProject)
        {
            this.Project = iProject;
        }
    
    }


    public delegate void PrintStartDelegate(object sender, Optimist.ui.Printing.PrintingEventArgs e);

}
