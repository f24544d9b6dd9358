/*
 * Moves keyboard focus to the next control after a given one that can take it, climbing out to
 * enclosing containers when the current container's tab order runs out.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

namespace Optimist.ui
{
	public enum InvoerVerplichting {NietVerplicht, Verplicht, SpatieToestaan, GroterDanNul, NietNul};

	public class Util
	{
		public Util()
		{
		}
				
        // Set Focus to next tab control
		public static void FocusNextControl(Control c)
		{
			if (c.Parent == null)
				return;
			
			bool done = false;

			int i = 1;

			Control next, parent = c.Parent;
			Control prev = c;
			
            // GetNextControl with forward set to true walks the parent's tab order starting after
            // c.
            next = c.Parent.GetNextControl(c, true);

			while (!done)
			{
				if (next != null)
				{
					if (next.TabStop &&  next.Enabled && next.Visible && next.CanFocus)
					{
						next.Focus();
						done = true;
					}
					else
					{
						prev = next;
						// Keeps searching in the tab order of the container that gave the skipped
						// control.
						next = parent.GetNextControl(next, true);
					}
				}
				else
				{
					// At the end of a container, resumes in the grandparent after prev's
					// container, and one level higher still if that also yields nothing.
					parent = prev.Parent.Parent;
					if (parent != null)
					{
                        next = parent.GetNextControl(prev.Parent, true);
                        if (next == null)
                        {
                            Control grandparent = parent;
                            parent = parent.Parent;
                            if (parent != null)
                            {
                                next = parent.GetNextControl(grandparent, true);
                            }
                        }
					}
				}
				i++;
				// Caps the search at ten passes, so a null grandparent or a long run of
				// unfocusable controls ends without moving focus.
				if (i > 10)
                {
					done = true;
                }
			}
		}		
    }
}
