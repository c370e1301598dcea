using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Utility
{
    /// <summary>
    /// Lets libraries that a part carries as embedded resources load when the runtime cannot find
    /// them on disk.
    /// </summary>
    public static class AssemblyLoading
    {
        /// <summary>
        /// From now on, a library named in dllNames that the runtime cannot find is read from the
        /// resource "resourceNamespace.name.dll" of the given assembly. A library that is not
        /// embedded there is left to the runtime's own search.
        /// </summary>
        public static void EnableDynamicLoadingForDlls(Assembly assembly, List<string> dllNames, string resourceNamespace)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var dllName = new AssemblyName(args.Name).Name + ".dll";
                if (!dllNames.Contains(dllName))
                {
                    return null;
                }

                using (var stream = assembly.GetManifestResourceStream(resourceNamespace + "." + dllName))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    using (var memory = new MemoryStream())
                    {
                        stream.CopyTo(memory);
                        return Assembly.Load(memory.ToArray());
                    }
                }
            };
        }
    }
}
