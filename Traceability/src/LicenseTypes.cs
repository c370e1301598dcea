using System;
using System.Runtime.InteropServices;

/// <summary>
/// Base of the licence components; PrivilegesManager, the one that forwards to
/// PrivilegesWin32.dll, derives from it.
/// </summary>
internal abstract class LicenseComponentBase
{
}

/// <summary>
/// A feature as PrivilegesWin32.dll numbers it.
/// </summary>
internal enum LicenseFeature
{
}

/// <summary>
/// An operation on a feature as PrivilegesWin32.dll numbers it.
/// </summary>
internal enum LicenseOperation
{
}

/// <summary>
/// A plug-in as PrivilegesWin32.dll numbers it.
/// </summary>
internal enum LicensePlugin
{
}

/// <summary>
/// An operation on a plug-in as PrivilegesWin32.dll numbers it.
/// </summary>
internal enum PluginOperation
{
}

/// <summary>
/// PrivilegesWin32.dll's answer to new proxy settings.
/// </summary>
internal enum ProxySettingsResult
{
}

/// <summary>
/// PrivilegesWin32.dll's answer to the genuine check.
/// </summary>
internal enum GenuineCheckResult
{
}

/// <summary>
/// Header of a block of details PrivilegesWin32.dll returns: the number of entries and a pointer
/// to that many <see cref="DetailEntryNative"/> records one after another.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct DisplayableDetailsNative
{
    public int NumberOfDetails;

    public IntPtr Details;
}

/// <summary>
/// One name and its details, both ANSI strings owned by PrivilegesWin32.dll.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct DetailEntryNative
{
    public string Name;

    public string Details;
}
