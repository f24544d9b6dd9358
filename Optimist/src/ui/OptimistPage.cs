//
// This is the parent class of all controls used in our pages.
//

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Optimist.ui.Pages;
using Optimist.Class;

using Optimist.Class.Validation;


namespace Optimist.ui
{
  /// <summary>
  /// Base UserControl for the application's pages: a host assigns the page type, project, menu
  /// collection and navigation control. Virtual hooks (StartEdit, EndEdit, UpdateContent, Focus on
  /// a validation problem, toolbar items, validation need) by default do nothing, return null or
  /// false, or just repaint. Derived pages report status through SendStatus, which raises
  /// StatusMessage. Resizing can be bracketed by SuspendResize and ResumeResize, and resuming
  /// immediately runs the resize handling.
  /// </summary>
  internal class OptimistPage : UserControl
  {
    #region Definities en members
    internal enum EnumPageType
    {
      None,
      Project,
      Stukken,
      Zaaglijst,
      Bestellijst
    };


    internal event StatusHandler StatusMessage;

    /// <summary>
    /// Stays None until a host sets PageType.
    /// </summary>
    private EnumPageType _pageType = EnumPageType.None;
    private Control _navigationMenu;
    private IProject _project;
    private ToolStripItemCollection _menus;

    private System.ComponentModel.IContainer components;

    #endregion

    #region Constructor / Destructor
    /// <summary>
    /// Zorg dat het object correct disposed wordt.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Pagina wordt zichtbaar
    /// Initialiseer variabelen
    /// </summary>
    internal OptimistPage()
    {
      InitializeComponent();
    }
    #endregion

    #region Pagina eigenschappen
    /// <summary>
    /// Specifies the information about the project
    /// </summary>
    [Browsable(false)]
    public virtual Optimist.Class.IProject Project
    {
      set
      {
        // Store reference to project
        _project = value;
      }
      // Anyone may assign the project, but only this class and derived pages can read it back.
      protected get
      {
        // Return reference
        return _project;
      }
    }

    internal virtual ToolStripItemCollection Menus
    {
      set
      {
        _menus = value;
      }
      get
      {
        return _menus;
      }
    }

    internal virtual ToolStripItem[] ToolbarItems
    {
      get
      {
        // Gives null rather than an empty array when a page adds no toolbar items, so callers must
        // treat null as none.
        return null;
      }
    }

    internal EnumPageType PageType
    {
      set
      {
        _pageType = value;
      }
      get
      {
        return (_pageType);
      }
    }
    #endregion
    #region Public methoden

    internal virtual void EndEdit()
    {
      // Do nothing by default
    }

    internal virtual void StartEdit()
    {
      // Do nothing by default
    }

    internal virtual void UpdateContent()
    {
      // Default update
      this.Refresh();
    }

    /// <summary>
    /// Navigation menu
    /// </summary>
    internal Control NavigationMenu
    {
      set
      {
        _navigationMenu = value;
        return;
      }
      get
      {
        return (_navigationMenu);
      }
    }

    internal virtual bool Focus(ValidationProblem validationProblem)
    {
      // False means this page did not move focus to the problem.
      return false;
    }
    #endregion

    #region Resize

    internal void SuspendResize()
    {
      this.ResizeSuspended = true;
    }

    internal void ResumeResize()
    {
      this.ResizeSuspended = false;
      // Runs resize handling once right after clearing the flag, so work skipped while suspended
      // can catch up; the event args passed on are null.
      this.OnResize(null);
    }

    /// <summary>
    /// Set by the two methods above; this class itself never reads it.
    /// </summary>
    protected bool ResizeSuspended { get; set; }
    #endregion

    // Send an event
    protected void SendStatus(string status, bool isError)
    {
      // With no subscribers the status is dropped instead of invoking a null delegate.
      if (StatusMessage != null)
        StatusMessage(this, new StatusEventArgs(status, isError));
    }

    internal virtual bool ProjectValidationNeeded
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Creates the container that Dispose releases when disposing is true.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new global::System.ComponentModel.Container();
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
    }
  }
}
