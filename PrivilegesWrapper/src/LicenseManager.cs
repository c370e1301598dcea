/*
 * Exposes a native licensing library to managed code through P/Invoke and a thin instance API.
 * Most public members forward straight to a native export, while the detail, backdoor-code and
 * order-number getters copy native memory into managed strings or dictionaries and then hand the
 * pointer back to the matching native free function. The constructor registers a managed callback
 * with the native side, and the finalizer unregisters it. Each native notification is raised as
 * the PrivilegesChanged2 event.
 */
using PrivilegesWrapper;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

#pragma warning disable SA1600 // ElementsMustBeDocumented
#pragma warning disable SA1602 // EnumerationItemsMustBeDocumented
/// <summary>
/// Holds no licensing state of its own; every query reads the native library's current state, so
/// results can change between calls without any managed-side action.
/// </summary>
internal class LicenseManager : LicenseBase
{
	#region Imports

	/// <summary>
	/// Every import below binds to this library by name, so it must be loadable from the process's
	/// DLL search path on first call.
	/// </summary>
	private const string WIN32DLL = "PrivilegesWin32.dll";

	#region Initialize imports

	/// <summary>
	/// Cdecl must match how the native side invokes the hooked function pointer.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void PrivilegesChangedCallback(bool result);

	/// <summary>
	/// The Create and Dispose exports are public statics, so callers can invoke them without
	/// constructing a LicenseManager.
	/// </summary>
	[DllImport(WIN32DLL, EntryPoint = "CreateCliLicense", CallingConvention = CallingConvention.Cdecl)]
	public static extern void CreateCliLicense(string guid);

	[DllImport(WIN32DLL, EntryPoint = "CreateWorkflowLicense", CallingConvention = CallingConvention.Cdecl)]
	public static extern void CreateWorkflowLicense();

	[DllImport(WIN32DLL, EntryPoint = "CreateEngineeringLicense", CallingConvention = CallingConvention.Cdecl)]
	public static extern void CreateEngineeringLicense(string guid);

	[DllImport(WIN32DLL, EntryPoint = "CreateDevelopmentLicense", CallingConvention = CallingConvention.Cdecl)]
	public static extern void CreateDevelopmentLicense(string guid);

	[DllImport(WIN32DLL, EntryPoint = "DisposeLicense", CallingConvention = CallingConvention.Cdecl)]
	public static extern void DisposeLicense();

	[DllImport(WIN32DLL, EntryPoint = "DebugAddOperationOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
	public static extern void DebugAddOperationOnFeatureWin32(LicenseOperation operation, LicenseFeature feature);

	[DllImport(WIN32DLL, EntryPoint = "DebugAddOperationOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
	public static extern void DebugAddOperationOnPluginWin32(PluginOperation operation, PrivilegesWrapper.Plugin plugin);

	[DllImport(WIN32DLL, EntryPoint = "DebugActivateWin32", CallingConvention = CallingConvention.Cdecl)]
	public static extern void DebugActivateWin32();

	/// <summary>
	/// The delegate is marshalled to a native function pointer that stays valid only while the
	/// managed delegate object is reachable.
	/// </summary>
	[DllImport(WIN32DLL, EntryPoint = "HookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void HookToPrivilegesChanged(PrivilegesChangedCallback func);

	[DllImport(WIN32DLL, EntryPoint = "UnHookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void UnhookFromPrivilegesChanged(PrivilegesChangedCallback func);

	#endregion

	#region Activation controller imports

	/// <summary>
	/// I1 reads the native return as a single byte; without it the marshaller would expect a
	/// four-byte Win32 BOOL.
	/// </summary>
	[DllImport(WIN32DLL, EntryPoint = "GetIsActivatedWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool GetIsActivated();

	[DllImport(WIN32DLL, EntryPoint = "GetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool GetIsDeactivatedByUser();

	[DllImport(WIN32DLL, EntryPoint = "SetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void SetIsDeactivatedByUser(bool value);

	/// <summary>
	/// The native side receives a pointer to the array's first element plus an explicit length,
	/// since a C array carries no count.
	/// </summary>
	[DllImport(WIN32DLL, EntryPoint = "SetDisplayableLicenseDetailsFeaturesToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void SetDisplayablePrivilegesFeaturesToSkip(LicenseFeature[] features, int numberOfFeaturesToSkip);

	[DllImport(WIN32DLL, EntryPoint = "SetDisplayableLicenseDetailsPluginsToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void SetDisplayablePrivilegesPluginsToSkip(PrivilegesWrapper.Plugin[] plugins, int numberOfPluginsToSkip);

	[DllImport(WIN32DLL, EntryPoint = "ForceUpdateWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void ForceUpdateNative();

	[DllImport(WIN32DLL, EntryPoint = "DeActivateWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern bool DeActivateNative();
	#endregion

	#region Communication controller imports

	[DllImport(WIN32DLL, EntryPoint = "UpdateProxySettings32", CallingConvention = CallingConvention.Cdecl)]
	private static extern ProxyUpdateResult UpdateProxySettingsNative(string address);

	#endregion

	#region License controller imports

	[DllImport(WIN32DLL, EntryPoint = "GetIsLicenseGenuineWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern GenuineCheckResult GetIsLicenseGenuine(bool forceCheck);

	#endregion

	#region Operations controller imports

	[DllImport(WIN32DLL, EntryPoint = "OperationAllowedOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool OperationAllowed(LicenseFeature feature, LicenseOperation operation);

	[DllImport(WIN32DLL, EntryPoint = "OperationAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool OperationAllowed(PrivilegesWrapper.Plugin plugin, PluginOperation operation);

	[DllImport(WIN32DLL, EntryPoint = "ShowAllowedOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool ShowAllowed(LicenseFeature feature);

	[DllImport(WIN32DLL, EntryPoint = "ShowAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
	[return: MarshalAs(UnmanagedType.I1)]
	private static extern bool ShowAllowed(PrivilegesWrapper.Plugin plugin);

	#endregion

	#region License Details imports

	/// <summary>
	/// These return pointers to memory allocated natively; each must be released through the
	/// matching Free export below, not through Marshal.FreeHGlobal or similar.
	/// </summary>
	[DllImport(WIN32DLL, EntryPoint = "GetDisplayablePrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetDisplayablePrivilegesNative();

	[DllImport(WIN32DLL, EntryPoint = "GetDisplayablePluginPrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetDisplayablePluginPrivilegesNative();

	[DllImport(WIN32DLL, EntryPoint = "GetDisplayableLicenseDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetDisplayableLicenseDetailsNative();

	[DllImport(WIN32DLL, EntryPoint = "GetDisplayableBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetDisplayableBackdoorCodeNative();

	[DllImport(WIN32DLL, EntryPoint = "GetDisplayablePluginBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetDisplayablePluginBackdoorCodeNative();

	[DllImport(WIN32DLL, EntryPoint = "GetOrderNumberWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr GetOrderNumberNative();

	[DllImport(WIN32DLL, EntryPoint = "FreeDisplayableDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void FreeDetails(IntPtr properties);

	[DllImport(WIN32DLL, EntryPoint = "FreeDisplayableBackdoorCodeWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void FreeBackdoorCode(IntPtr backdoorCode);

	[DllImport(WIN32DLL, EntryPoint = "FreeOrderNumberWin32", CallingConvention = CallingConvention.Cdecl)]
	private static extern void FreeOrderNumber(IntPtr orderNumber);

	#endregion

	#endregion

	#region Public members

	/// <summary>
	/// The callback is stored in a field before hooking, so the same instance stays alive for as
	/// long as this manager does.
	/// </summary>
	internal LicenseManager()
	{
		_eventHandler = new PrivilegesChangedCallback(PrivilegesSystemInfoChanged);
		HookToPrivilegesChanged(_eventHandler);
	}

	/// <summary>
	/// Unhooks with the exact delegate instance that was registered in the constructor.
	/// </summary>
	~LicenseManager()
	{
		UnhookFromPrivilegesChanged(_eventHandler);
	}

	/// <summary>
	/// Raised only from native notifications, with the bool passed through as ResultEventArgs.
	/// </summary>
	public event EventHandler<ResultEventArgs> PrivilegesChanged2;

	public bool IsActivated
	{
		get
		{
			return GetIsActivated();
		}
	}

	public bool IsDeactivatedByUser
	{
		get
		{
			return GetIsDeactivatedByUser();
		}

		set
		{
			SetIsDeactivatedByUser(value);
		}
	}

	/// <summary>
	/// The count passed comes from the list and equals the copied array's length; an empty list
	/// sends a zero count, and a null list throws before any native call.
	/// </summary>
	public void SetDisplayableFeaturesToSkip(List<LicenseFeature> featuresToSkip)
	{
		LicenseFeature[] features = featuresToSkip.ToArray();
		SetDisplayablePrivilegesFeaturesToSkip(features, featuresToSkip.Count);
	}

	public void SetDisplayablePluginsToSkip(List<PrivilegesWrapper.Plugin> pluginsToSkip)
	{
		PrivilegesWrapper.Plugin[] plugins = pluginsToSkip.ToArray();
		SetDisplayablePrivilegesPluginsToSkip(plugins, pluginsToSkip.Count);
	}

	public void ForceUpdate()
	{
		ForceUpdateNative();
	}

	public bool DeActivate()
	{
		return DeActivateNative();
	}

	public ProxyUpdateResult UpdateProxySettings(string address)
	{
		return UpdateProxySettingsNative(address);
	}

	public GenuineCheckResult IsLicenseGenuine(bool forceCheck)
	{
		return GetIsLicenseGenuine(forceCheck);
	}

	public bool IsOperationAllowedOnFeature(LicenseFeature feature, LicenseOperation operation)
	{
		return OperationAllowed(feature, operation);
	}

	public bool IsOperationAllowedOnPlugin(PrivilegesWrapper.Plugin plugin, PluginOperation operation)
	{
		return OperationAllowed(plugin, operation);
	}

	public bool IsFeatureShowAllowed(LicenseFeature feature)
	{
		return ShowAllowed(feature);
	}

	public bool IsPluginShowAllowed(PrivilegesWrapper.Plugin plugin)
	{
		return ShowAllowed(plugin);
	}

	/// <summary>
	/// The three displayable getters share one conversion path and differ only in which native
	/// export produces the block.
	/// </summary>
	public Dictionary<string, string> GetDisplayablePrivileges()
	{
		IntPtr properties = GetDisplayablePrivilegesNative();
		var ret = ConvertDetailsFromStruct(properties);

		return ret;
	}

	public Dictionary<string, string> GetDisplayablePluginPrivileges()
	{
		IntPtr properties = GetDisplayablePluginPrivilegesNative();
		var ret = ConvertDetailsFromStruct(properties);

		return ret;
	}

	public Dictionary<string, string> GetDisplayableLicenseDetails()
	{
		IntPtr properties = GetDisplayableLicenseDetailsNative();
		var ret = ConvertDetailsFromStruct(properties);

		return ret;
	}

	/// <summary>
	/// The pointer is freed before the null check, so the native buffer is released on both the
	/// success and failure paths; a null result from PtrToStringAnsi, such as for a zero pointer,
	/// becomes a ContextMarshalException.
	/// </summary>
	public string GetDisplayableBackdoorCode()
	{
		string ret;
		IntPtr backdoorCodePointer = GetDisplayableBackdoorCodeNative();
		ret = Marshal.PtrToStringAnsi(backdoorCodePointer);
		FreeBackdoorCode(backdoorCodePointer);

		if (ret is null)
		{
			throw new ContextMarshalException("Error getting backdoor code.");
		}

		return ret;
	}

	public string GetDisplayablePluginBackdoorCode()
	{
		string ret;
		IntPtr backdoorCodePointer = GetDisplayablePluginBackdoorCodeNative();
		ret = Marshal.PtrToStringAnsi(backdoorCodePointer);
		FreeBackdoorCode(backdoorCodePointer);

		if (ret is null)
		{
			throw new ContextMarshalException("Error getting plugin backdoor code.");
		}

		return ret;
	}

	/// <summary>
	/// Same copy, free, then check order as the backdoor getters, but released through
	/// FreeOrderNumber.
	/// </summary>
	public string GetOrderNumber()
	{
		string ret;
		IntPtr orderNumberPointer = GetOrderNumberNative();
		ret = Marshal.PtrToStringAnsi(orderNumberPointer);
		FreeOrderNumber(orderNumberPointer);

		if (ret is null)
		{
			throw new ContextMarshalException("Error getting order number.");
		}

		return ret;
	}

	#endregion

	#region Private members

	/// <summary>
	/// Reads a header holding an entry count and a pointer to contiguous DetailEntry records,
	/// copies each record's name and details into a dictionary, and frees the whole native block
	/// exactly once on every path shown.
	/// </summary>
	private Dictionary<string, string> ConvertDetailsFromStruct(IntPtr pointer)
	{
		object detailsObj = Marshal.PtrToStructure(pointer, typeof(DisplayableDetailsNative));

		if (detailsObj is null)
		{
			FreeDetails(pointer);
			throw new ContextMarshalException("Error marshalling the privileges info from unmanaged side.");
		}

		DisplayableDetailsNative operationDataArray = (DisplayableDetailsNative)detailsObj;

		// Counts entries read so far; the loop stops when it reaches the header's NumberOfDetails,
		// and a zero or negative count yields an empty dictionary.
		int pairsCount = 0;

		IntPtr pairsPointersIterator = operationDataArray.Details;

		Dictionary<string, string> ret = new Dictionary<string, string>();

		while (pairsCount < operationDataArray.NumberOfDetails)
		{
			// Each record is marshalled at the current iterator address; a null result frees the
			// block and aborts the whole conversion.
			object pairObj = Marshal.PtrToStructure(pairsPointersIterator, typeof(DetailEntry));

			if (pairObj is null)
			{
				FreeDetails(pointer);
				throw new ContextMarshalException("Error marshalling the privileges info pair from unmanaged side.");
			}

			DetailEntry pair = (DetailEntry)pairObj;

			// Dictionary.Add throws ArgumentException on a duplicate name, so each native entry
			// name must be unique.
			ret.Add(pair.Name, pair.Details);

			// Advances by one record's marshalled size, going through Int64 so the arithmetic
			// works on both 32- and 64-bit pointers; with NumberOfDetails 3 and record size s,
			// reads happen at offsets 0, s and 2s from Details.
			pairsPointersIterator = (IntPtr)(pairsPointersIterator.ToInt64() + Marshal.SizeOf(typeof(DetailEntry)));
			++pairsCount;
		}

		// Freed only after every string has been copied into managed memory, since the records
		// point into this block.
		FreeDetails(pointer);

		return ret;
	}

	/// <summary>
	/// Runs whenever the native side calls the hooked function pointer.
	/// </summary>
	private void PrivilegesSystemInfoChanged(bool result)
	{
		// Copying to a local means an unsubscribe between the null check and the call cannot turn
		// the invocation into a null dereference.
		var handler = PrivilegesChanged2;
		if (handler is null)
		{
			return;
		}

		handler(this, new ResultEventArgs(result));
	}

	/// <summary>
	/// Kept as a field so the garbage collector cannot reclaim the delegate while native code still
	/// holds its function pointer.
	/// </summary>
	private readonly PrivilegesChangedCallback _eventHandler;
	#endregion
}
#pragma warning restore SA1602 // EnumerationItemsMustBeDocumented
#pragma warning restore SA1600 // ElementsMustBeDocumented
