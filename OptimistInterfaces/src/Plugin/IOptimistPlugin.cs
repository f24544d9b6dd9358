/*
 * Descriptive metadata a plugin exposes: name, description, build configuration, assembly file and
 * info-box text.
 */
using System;

namespace Optimist.Plugin
{
    public interface IOptimistPlugin
    {   
        String PluginName { get;  }
        String Description { get;  }
        String BuildConfig { get;  }
        String AssemblyFile { get; }
        String InfoBoxText { get; }
    }
}
