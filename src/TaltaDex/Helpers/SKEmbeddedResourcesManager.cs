using System;
using System.IO;
using System.Reflection;

namespace TaltaDex.Helpers
{
    public static class SKEmbeddedResourcesManager
    {
        /// <summary>
        /// Opens the manifest resource whose name ends with resourcePath (e.g. "Lang.it.json"),
        /// searching the given assembly or, when it is null, every loaded one. Throws when none
        /// is found.
        /// </summary>
        public static Stream GetEmbeddedResourceStream(Assembly assembly, string resourcePath)
        {
            Assembly[] assemblies = assembly != null ? new Assembly[] { assembly } : AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
            {
                if (a.IsDynamic)
                {
                    continue;
                }
                foreach (string name in a.GetManifestResourceNames())
                {
                    if (name.Equals(resourcePath) || name.EndsWith("." + resourcePath, StringComparison.Ordinal))
                    {
                        return a.GetManifestResourceStream(name);
                    }
                }
            }
            throw new FileNotFoundException("Embedded resource not found", resourcePath);
        }
    }
}
