/*
 * Hands out profile editing controls by delegating to registered factories. One main factory, set
 * through AddFactory(object), builds the profile edit control. CreateProfileEditControl assigns
 * the given profile factory to each control before returning it. Named sub-factories, registered
 * by string, build sub-controls on demand. The main factory must be registered before
 * CreateProfileEditControl is called.
 */
using System;
using System.Collections.Generic;
using Optimist.ui.Factory;
using Optimist.ui;


namespace Optimist.Class
{
	public class OptimistControlFactory
	{
        Dictionary<string, IProfileEditSubControlFactory> _subFactories = new Dictionary<string,IProfileEditSubControlFactory>();
      
        /// <summary>
        /// Stays null until AddFactory(object) receives an IProfileEditControlFactory; a later call
        /// replaces it.
        /// </summary>
        IProfileEditControlFactory _profileEditControlFactory;

        /// <summary>
        /// Returns the live dictionary, so callers can add or remove entries directly without going
        /// through AddFactory.
        /// </summary>
        public Dictionary<string, IProfileEditSubControlFactory> SubFactories { get { return _subFactories; } }



   

        /// <summary>
        /// Accepts only an IProfileEditControlFactory; any other type, and null, throws
        /// InvalidOperationException.
        /// </summary>
        public void AddFactory(Object f)
        {
            if (f is IProfileEditControlFactory)
            {
                _profileEditControlFactory = (IProfileEditControlFactory)f;
                return;
            }
            else
                throw new InvalidOperationException("Unknown factory type.");
        }

        /// <summary>
        /// Registering a name again replaces the earlier factory rather than failing on the
        /// duplicate key; a null name throws from the dictionary lookup.
        /// </summary>
        public void AddFactory(string name, IProfileEditSubControlFactory f )
        {
            if (_subFactories.ContainsKey(name))
            {
                _subFactories.Remove(name);
            }
            _subFactories.Add(name, f);
        }


		/// <summary>
		/// Requires the main factory to be registered first, since _profileEditControlFactory is
		/// dereferenced without a check.
		/// </summary>
		public IProfileEditControl CreateProfileEditControl(Optimist.Class.IProfileFactory fact)
		{
			IProfileEditControl ctl =  _profileEditControlFactory.CreateControl();
			ctl.ProfileFactory = fact;
			return ctl;
		}

        /// <summary>
        /// Returns null for an unregistered name instead of throwing, so callers must check the
        /// result.
        /// </summary>
        public IProfileEditSubControl CreateProfileEditSubControl(string name)
        {
            if (_subFactories.ContainsKey(name))
                return _subFactories[name].CreateControl();
            else
                return null;
        }
	}


  
}
