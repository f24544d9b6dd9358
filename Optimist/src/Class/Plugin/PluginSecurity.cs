/*
 * Treats an assembly as the application's own when its public key token equals, byte by byte, that
 * of the assembly running this code.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Optimist.Class.Plugin
{
    class PluginSecurity
    {
        internal static bool IsOptimistAssembly(System.Reflection.Assembly a)
        {
            return a.GetName().GetPublicKeyToken().SequenceEqual(Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken());
            
        }
    }
}
