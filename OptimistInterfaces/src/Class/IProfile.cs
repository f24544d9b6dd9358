using System;
using System.ComponentModel;
using OptimistCore;

namespace Optimist.Class
{
    public interface IProfile:IOptimizableProfile, IExtendable, INotifyPropertyChanged
    {
        /// <summary>
        /// Triggered if the name or number of the profile changed.
        /// </summary>
        event EventHandler NameChanged;

        /// <summary>
        /// Returns the number and name of the profile.
        /// </summary>
        string ListName { get; }

        /// <summary>
        /// The profiles name
        /// </summary>
        string Name { get; set; }


        /// <summary>
        /// The orderage number
        /// </summary>
        string OrderCode { get; set; }

        /// <summary>
        /// Price per length of the profile.
        /// </summary>
        decimal Price { get; set; }

        /// <summary>
        /// The available cutting lengths.
        /// </summary>
        System.Collections.ObjectModel.Collection<double> Tradelengths { get; set; }

        /// <summary>
        /// The optimizeSettings
        /// </summary>
        IOptimizeSettings OptimizeSettings { get; set; }

 
       /// <summary>
        /// The color of the profile.
        /// </summary>
       string Color { get; set; }


        /// <summary>
        /// Checks if the two profiles are meant to be optimized together
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        bool IsEqualForOptimization(IProfile profile);

        /// <summary>
        /// Resets the dirty state.
        /// </summary>
        void ResetDirty();

        /// <summary>
        /// Set when the profile changes and cleared again by ResetDirty.
        /// </summary>
        bool IsDirty { get; }
        IProfile Clone();
        /// <summary>
        /// Read by the cutting logic together with IsEqualForOptimization when deciding how parts
        /// are handled.
        /// </summary>
        bool IsSymmetric { get; set; }
    }
}
