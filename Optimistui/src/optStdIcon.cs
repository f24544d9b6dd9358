/*
 * Lists the standard icons a toolbar button can show by name.
 */
using System;

namespace Optimist.ui
{
	/// <summary>
	/// Enum listing standard icon buttons
	/// </summary>
	public enum optStdIcon
	{
        /// <summary>
        /// optToolButton treats None as no icon and leaves its image unchanged.
        /// </summary>
        None,
		Print,
        Exit,
        Cancel,
        New,
        Open,
        Save,
        SaveAs,
        Execute,
        Add,
        Delete,
        Copy,
        Mandatory,
        Undo,
        Edit,
        Apply,
        Up,
        Down,
        Options

	}
}
