using Optimist.ui;
using Optimist.ui.Factory;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// Makes the profile editor of the Stukken page.
    /// </summary>
    public class ProfileEditControlFactory : IProfileEditControlFactory
    {
        public IProfileEditControl CreateControl()
        {
            return new ucProfileEdit();
        }
    }
}
