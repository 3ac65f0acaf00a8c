/*
 * Looks up resources embedded in the executing assembly. The names are read once, when the type
 * loads, and a stream is returned only for a listed name; any other name gives null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace welsavo.Upgrader.Helpers
{
    internal static class ResourceHelper
    {
        private static readonly Assembly _assembly = Assembly.GetExecutingAssembly();
        private static readonly string[] _resources = _assembly.GetManifestResourceNames();

        public static Stream GetManifestResourceStream(string name)
        {
            if (_resources.Contains(name))
            {
                return _assembly.GetManifestResourceStream(name);
            }
            return null;
        }
    }
}
