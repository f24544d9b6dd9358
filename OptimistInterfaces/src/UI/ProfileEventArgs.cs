/*
 * Event data carrying a settable profile, which is null until it is assigned.
 */
using System;
using Optimist.Class;

namespace Optimist.ui
{
    public class ProfileEventArgs : EventArgs
    {
        public IProfile Profile { get; set; }
    }


}
