using System;
using System.Runtime.InteropServices;

namespace PrivilegesWrapper
{
	/// <summary>
	/// A feature as PrivilegesWin32.dll numbers it; the adapter passes a <see cref="Feature"/> on
	/// under its own number.
	/// </summary>
	internal enum LicenseFeature
	{
	}

	/// <summary>
	/// An operation on a feature as PrivilegesWin32.dll numbers it; the adapter passes a
	/// <see cref="FeatureOperation"/> on under its own number.
	/// </summary>
	internal enum LicenseOperation
	{
	}

	/// <summary>
	/// A plug-in as PrivilegesWin32.dll numbers it.
	/// </summary>
	internal enum Plugin
	{
	}

	/// <summary>
	/// An operation on a plug-in as PrivilegesWin32.dll numbers it.
	/// </summary>
	internal enum PluginOperation
	{
	}

	/// <summary>
	/// The library's answer to the genuine check; the adapter hands it on as a
	/// <see cref="LicenseGenuineResult"/> of the same number.
	/// </summary>
	internal enum GenuineCheckResult
	{
	}

	/// <summary>
	/// The library's answer to a proxy update; the adapter hands it on as a
	/// <see cref="ProxyResult"/> of the same number.
	/// </summary>
	internal enum ProxyUpdateResult
	{
	}

	/// <summary>
	/// Header of a block of details the library returns: the number of entries and a pointer to
	/// that many <see cref="DetailEntry"/> records one after another.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct DisplayableDetailsNative
	{
		public int NumberOfDetails;

		public IntPtr Details;
	}

	/// <summary>
	/// One name and its details, both ANSI strings owned by the library.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct DetailEntry
	{
		public string Name;

		public string Details;
	}
}
