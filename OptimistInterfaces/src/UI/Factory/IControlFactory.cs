/*
 * Factory contracts for WinForms controls: a general one selected by ControlType, and dedicated
 * factories for the profile edit control and its sub-controls, which OptimistControlFactory
 * registers and calls.
 */
using Optimist.Class;
using System.Windows.Forms;

namespace Optimist.ui.Factory
{
    /// <summary>
    /// Specifies a factory that creates controls.
    /// </summary>
    public interface IControlFactory
    {
        Control CreateControl(ControlType t);
        
    }

    public interface IProfileEditControlFactory
    {
        IProfileEditControl CreateControl();
    }

    public interface IProfileEditSubControlFactory
    {
        IProfileEditSubControl CreateControl();
    }

    public enum ControlType
    {
        ProfileEdit,
        ProfileSubDialog
    }

}
