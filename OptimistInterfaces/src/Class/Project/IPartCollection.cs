using System;
using System.Collections.Generic;

namespace Optimist.Class.Project
{   
	/// <summary>
	/// Adds indexed access and sorting to an ordinary collection of parts.
	/// </summary>
	public interface IPartCollection:System.Collections.Generic.ICollection<IPart>
	{
          
		/// <summary>
		/// Gets or sets a part at the given index. Added so do not need to cast to PartListCollection
		/// </summary>
		IPart this[int index]
		{
			get;
			set;
		}

        bool Equals(IPartCollection other);

        /// <summary>
        /// Returns a collection in which equal parts are merged.
        /// </summary>
        IPartCollection Compressed();

        void Sort(Comparison<IPart> comparison);

        /// <summary>
        /// Changes whenever the collection changes, so callers can tell whether a cached result
        /// still holds.
        /// </summary>
        int StateId { get;  }
    }

    
}
