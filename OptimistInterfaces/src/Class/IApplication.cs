/*
 * Central application contract that joins project handling, optimization, printing, configuration,
 * logging and the UI. Callers load or save the current project through it and run OptimizeProject
 * on it. They can also subscribe to save, print-start and optimize events. The factories it
 * exposes create projects and UI controls, and print engines can be added or removed at run time.
 */
using Optimist;
using Optimist.ui;
using Optimist.ui.Printing;
using Optimist.Class.Printing;
using Optimist.Class.Factory;
using OptimistCore;
using System.Windows.Forms;
using System.Xml.XPath;
using Optimist.Class.Configuration;

namespace Optimist.Class
{
    /// <summary>
    /// This interface describes all actions that can be done with the application.
    /// </summary>
    public interface IApplication
    {
        event SavedEventHandler ProjectSaved;

        event PrintStartDelegate PrintStart;

        /// <summary>
        /// Both optimize events use ProjectEventDelegate, so handlers receive the project reference
        /// inside ProjectEventArgs.
        /// </summary>
        event ProjectEventDelegate BeforeOptimizeProject;
        event ProjectEventDelegate AfterOptimizeProject;


        IProject Project { get; set;  }     // The current project.
        IOptimistCalculator OptimistCalculator { get;  }
        IErrorHandler ErrorHandler { get; set; }
        IOptimistPrintOptions PrintOptions { get;set; }
        OptimistControlFactory ControlFactory { get; }


        void AddPrintEngine(IOptimistPrintEngine engine);
        void RemovePrintEngine(IOptimistPrintEngine engine);

        void LoadProject(string fileName);
        bool SaveProject(string fileName);

        IProjectFactory ProjectFactory { get; set; }

        Optimist.Class.Logging.ILogger Logger { get;  }

        /// <summary>
        /// Optimizes the current project
        /// </summary>
        void OptimizeProject();



        IPrintApplication Printing { get; set;  }



        IApplicationConfiguration Configuration { get; }
      
        IOptimistUI Interface { get;  }

     

        System.Resources.ResourceManager CreateI18NResourceManager(string resourceName);

        void ShowHelp(string helpid);

      
    }

    /// <summary>
    /// Signature shared by BeforeOptimizeProject and AfterOptimizeProject.
    /// </summary>
    public delegate void ProjectEventDelegate(object sender, ProjectEventArgs e);
}
