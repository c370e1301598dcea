/*
 * Building an instance registers BouncyCastle.Crypto.dll for dynamic loading against the executing
 * assembly. It passes along the value returned by StringLookup.atk(1396), whose meaning isn't
 * shown here.
 */
using System.Collections.Generic;
using System.Reflection;

using Utility;

internal class SaveFileProtector
{
    internal SaveFileProtector()
    {
        AssemblyLoading.EnableDynamicLoadingForDlls(Assembly.GetExecutingAssembly(),
                                                    new List<string>
                                                    {
                                                        "BouncyCastle.Crypto.dll"
                                                    },
                                                    StringLookup.atk(1396));
    }
}
