/*
 * Wraps a native licensing library behind managed members: activation and deactivation state,
 * permission checks on features and plugins, proxy and genuineness checks, and readable license
 * details. Every native entry point is imported with the cdecl convention, and most public members
 * forward their arguments and return the native result unchanged. Members that receive native
 * memory first copy it into managed arrays, strings or dictionaries and then hand the pointer to
 * the matching native free function. Change notices reach managed code through OnPrivilegesEvent,
 * which raises the PrivilegesChanged delegate that subscribers maintain through the
 * PrivilegesChanged2 event accessors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal class PrivilegesManager : LicenseComponentBase
{
    const string DLL = "PrivilegesWin32.dll";

    #region imported dll functions

    /// <summary>
    /// The callback type uses the same cdecl convention as the imports, so native code can call a
    /// managed delegate of this type through a plain function pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void PrivilegesChangedCallback(bool result);
    
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateCliLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateWorkflowLicense();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateEngineeringLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateDevelopmentLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void DisposeLicense();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnFeatureWin32(LicenseOperation operation, LicenseFeature feature);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnPluginWin32(PluginOperation operation, LicensePlugin plugin);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugActivateWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void HookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void UnHookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);
    /// <summary>
    /// The native side returns a one-byte bool; I1 makes the marshaller read only that byte rather
    /// than the four-byte Win32 BOOL it assumes by default for a bool return.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool GetIsActivatedWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool GetIsDeactivatedByUserWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void SetIsDeactivatedByUserWin32(bool value);
    /// <summary>
    /// The native side gets a bare pointer to the array's first element, so the element count has
    /// to travel as its own argument.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void SetDisplayableLicenseDetailsFeaturesToSkipWin32(LicenseFeature[] features, int numberOfFeaturesToSkip);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void SetDisplayableLicenseDetailsPluginsToSkipWin32(LicensePlugin[] plugins, int numberOfPluginsToSkip);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void ForceUpdateWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern bool DeActivateWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern ProxySettingsResult UpdateProxySettings32(string address);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern GenuineCheckResult GetIsLicenseGenuineWin32(bool forceCheck);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool OperationAllowedOnFeatureWin32(LicenseFeature feature, LicenseOperation operation);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool OperationAllowedOnPluginWin32(LicensePlugin plugin, PluginOperation operation);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool ShowAllowedOnFeatureWin32(LicenseFeature feature);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    static extern bool ShowAllowedOnPluginWin32(LicensePlugin plugin);
    /// <summary>
    /// The returned buffer carries no length of its own; arrayLength reports how many ints it
    /// holds, and GetProfileVisibility relies on it for the copy.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetProfileVisibilityWin32(out int arrayLength);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetDisplayablePrivilegesWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetDisplayablePluginPrivilegesWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetDisplayableLicenseDetailsWin32();
    /// <summary>
    /// The string comes back as a raw pointer rather than a marshalled string, so callers decode it
    /// with PtrToStringAnsi and then release it with FreeCharPointerWin32.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    static extern IntPtr GetDisplayableBackdoorCodeWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    static extern IntPtr GetDisplayablePluginBackdoorCodeWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetOrderNumberWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void FreeDisplayableDetailsWin32(IntPtr properties);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void FreeCharPointerWin32(IntPtr backdoorCode);
    /// <summary>
    /// Frees the allocated memory spot of a pointer
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void FreeIntArrayPointerWin32(IntPtr profileVisibilityPtr);

    #endregion

    /// <summary>
    /// Used to store callback methods.
    /// </summary>
    readonly PrivilegesChangedCallback _eventHandler;

    /// <summary>
    /// Holds the combined subscriber list; the PrivilegesChanged2 accessors write it and
    /// OnPrivilegesEvent reads it.
    /// </summary>
    private EventHandler<ResultEventArgs> PrivilegesChanged;

    /// <summary>
    /// Both accessors update the backing delegate without a lock: they take a snapshot, build a new
    /// combined or reduced delegate, and store it only if the field still holds that snapshot,
    /// retrying otherwise.
    /// </summary>
    public event EventHandler<ResultEventArgs> PrivilegesChanged2
    {
        add
        {
            EventHandler<ResultEventArgs> privilegesChangedEventHandler = PrivilegesChanged;
            EventHandler<ResultEventArgs> eventHandler;
            do
            {
                eventHandler = privilegesChangedEventHandler;
                EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(eventHandler, value);
                // CompareExchange returns the value it found. If another thread replaced the field
                // after the snapshot, that value differs from eventHandler, so the loop repeats
                // with the newer list and no concurrent subscription is lost.
                privilegesChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref PrivilegesChanged, combined, eventHandler);
            }
            while (privilegesChangedEventHandler != eventHandler);
        }
        remove
        {
            EventHandler<ResultEventArgs> privilegesChangedEventHandler = PrivilegesChanged;
            EventHandler<ResultEventArgs> eventHandler;
            do
            {
                eventHandler = privilegesChangedEventHandler;
                // Removing a handler that was never added leaves the delegate unchanged, so the
                // exchange succeeds and the loop ends after one pass.
                EventHandler<ResultEventArgs> remaining = (EventHandler<ResultEventArgs>)Delegate.Remove(eventHandler, value);
                privilegesChangedEventHandler = System.Threading.Interlocked.CompareExchange(ref PrivilegesChanged, remaining, eventHandler);
            }
            while (privilegesChangedEventHandler != eventHandler);
        }
    }

    #region interface

    /// <summary>
    /// The delegate is created once from OnPrivilegesEvent and kept in a readonly field. A delegate
    /// given to native code must stay referenced for as long as native code may call it.
    /// </summary>
    internal PrivilegesManager()
    {
        _eventHandler = OnPrivilegesEvent;
    }

    ~PrivilegesManager()
    {
        
    }

    /// <summary>
    /// Nothing is cached; each read asks the native library again.
    /// </summary>
    public bool IsActivated => GetIsActivatedWin32();

    public bool IsDeactivatedByUser
    {
        get => GetIsDeactivatedByUserWin32();
        set => SetIsDeactivatedByUserWin32(value);
    }

    public void SetFeaturesToSkip(List<LicenseFeature> featuresToSkip)
    {
    }

    /// <summary>
    /// ToArray copies the list, so count always equals the array length. An empty list sends a
    /// zero-length array with count 0, and a null list throws before any native call.
    /// </summary>
    public void SetPluginsToSkip(List<LicensePlugin> pluginsToSkip)
    {
        int count = pluginsToSkip.Count;
        LicensePlugin[] input = pluginsToSkip.ToArray();
        SetDisplayableLicenseDetailsPluginsToSkipWin32(input, count);
    }

    public void ForceUpdate()
    {
        ForceUpdateWin32();
    }

    public bool DeActivate()
    {
        return DeActivateWin32();
    }

    public ProxySettingsResult UpdateProxySettings(string address)
    {
        return UpdateProxySettings32(address);
    }

    public GenuineCheckResult IsLicenseGenuine(bool forceCheck)
    {
        return GetIsLicenseGenuineWin32(forceCheck);
    }

    public bool OperationAllowedOnFeature(LicenseFeature feature, LicenseOperation operation)
    {
        return OperationAllowedOnFeatureWin32(feature, operation);
    }

    public bool IsOperationAllowedOnPlugin(LicensePlugin plugin, PluginOperation operation)
    {
        return OperationAllowedOnPluginWin32(plugin, operation);
    }

    public bool IsShowAllowedOnFeature(LicenseFeature feature)
    {
        return ShowAllowedOnFeatureWin32(feature);
    }

    public bool ShowAllowedOnPlugin(LicensePlugin plugin)
    {
        return ShowAllowedOnPluginWin32(plugin);
    }

    /// <summary>
    /// Copies a native int buffer into a managed array. When the pointer is zero or the reported
    /// length is zero or negative, an empty array is returned and nothing is freed.
    /// </summary>
    public int[] GetProfileVisibility()
    {
        var profileVisibilityPtr = GetProfileVisibilityWin32(out int arrayLength);

        if (profileVisibilityPtr == IntPtr.Zero || arrayLength <= 0)
        {
            return new int[] { };
        }

        // Create a managed array.
        int[] result = new int[arrayLength];
        // With arrayLength 3, this copies three ints (12 bytes) out of native memory before the
        // buffer is released.
        Marshal.Copy(profileVisibilityPtr, result, 0, arrayLength);
        // The buffer is freed only after the copy, because reading it after the free would touch
        // released memory.
        FreeIntArrayPointerWin32(profileVisibilityPtr);

        return result;
    }

    /// <summary>
    /// Gets a list of displayable privileges depending on the license engine configuration. 
    /// </summary>
    /// <returns>A dictionary of privilege details. Throws a ContexMarshalException</returns>
    public Dictionary<string, string> GetDisplayablePrivileges()
    {
        // PointerToDictionary takes ownership of the pointer and frees it on both success and
        // failure.
        var pointer = GetDisplayablePrivilegesWin32();
        return PointerToDictionary(pointer);
    }

    /// <summary>
    /// Gets a list of displayable plugin privileges depending on the license engine configuration. 
    /// </summary>
    /// <returns>A dictionary of privilege details. Throws a ContexMarshalException</returns>
    public Dictionary<string, string> GetDisplayablePluginPrivileges()
    {
        var pointer = GetDisplayablePluginPrivilegesWin32();
        return PointerToDictionary(pointer);
    }

    /// <summary>
    /// Gets a list of displayable license details depending on the license engine configuration. 
    /// </summary>
    /// <returns>A dictionary of license details. Throws a ContexMarshalException</returns>
    public Dictionary<string, string> GetDisplayableLicenseDetails()
    {
        var pointer = GetDisplayableLicenseDetailsWin32();
        return PointerToDictionary(pointer);
    }

    /// <summary>
    /// Gets the backdoor code of the license.
    /// </summary>
    /// <returns>A string with the backdoor code of the license. Throws a ContexMarshalException</returns>
    public string GetDisplayableBackdoorCode()
    {
        var pointer = GetDisplayableBackdoorCodeWin32();
        // The text is copied into a managed string before the free. The null check comes
        // afterwards, so the native buffer is released before any exception is thrown.
        string result = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);

        if (result == null)
        {
            throw new ContextMarshalException($"{nameof(GetDisplayableBackdoorCode)} returned null from native code");
        }

        return result;
    }

    /// <summary>
    /// Gets the plugin backdoor code of the license.
    /// </summary>
    /// <returns>A string with the backdoor code of the license. Throws a ContexMarshalException</returns>
    public string GetDisplayablePluginBackdoorCode()
    {
        // Follows the same copy, free, then null-check order as GetDisplayableBackdoorCode.
        var pointer = GetDisplayablePluginBackdoorCodeWin32();
        string result = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);

        if (result == null)
        {
            throw new ContextMarshalException($"{nameof(GetDisplayablePluginBackdoorCode)} returned null from native code");
        }

        return result;
    }

    /// <summary>
    /// Gets the order number of the license.
    /// </summary>
    /// <returns>A string with the order number of the license. Throws a ContexMarshalException</returns>
    public string GetOrderNumber()
    {
        // Follows the same copy, free, then null-check order as the backdoor code getters.
        var pointer = GetOrderNumberWin32();
        var result = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);

        if (result == null)
        {
            throw new ContextMarshalException($"{nameof(GetOrderNumber)} returned null from native code");
        }

        return result;
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Reads a native header holding a pointer to a contiguous array of name/detail entries and the
    /// entry count, then copies each entry into the dictionary. The header pointer is passed to
    /// FreeDisplayableDetailsWin32 before the method returns normally and before either exception
    /// it throws itself.
    /// </summary>
    private Dictionary<string, string> PointerToDictionary(IntPtr pointer)
    {
        var result = new Dictionary<string, string>();

        var ptrObj = Marshal.PtrToStructure(pointer, typeof(DisplayableDetailsNative));
        if (ptrObj == null)
        {
            FreeDisplayableDetailsWin32(pointer);
            throw new ContextMarshalException($"Stuff went really wrong when marshal struct {nameof(DisplayableDetailsNative)}");
        }

        var properties = (DisplayableDetailsNative)ptrObj;
        var mypointer = properties.Details;
        // A count of zero skips the loop, so the result is an empty dictionary and the header is
        // still freed.
        var numberOfDetails = properties.NumberOfDetails;

        var i = 0;
        while (i < numberOfDetails)
        {
            // Each entry is read at the current address. The address then advances by the
            // marshalled entry size; with a size of 16 and entries starting at address A, entries
            // are read at A, A+16 and A+32 for a count of 3.
            var obj = Marshal.PtrToStructure(mypointer, typeof(DetailEntryNative));
            if (obj == null)
            {
                FreeDisplayableDetailsWin32(pointer);
                throw new ContextMarshalException($"Stuff went really wrong when marshal struct {nameof(DetailEntryNative)}");
            }

            DetailEntryNative element = (DetailEntryNative)obj;

            // The arithmetic goes through Int64 so that addresses above the 32-bit range survive
            // on a 64-bit process.
            mypointer = (IntPtr)(mypointer.ToInt64() + Marshal.SizeOf(typeof(DetailEntryNative)));

            // Dictionary.Add throws on a duplicate or null name, so entry names from native code
            // must be distinct and non-null.
            result.Add(element.Name, element.Details);

            i++;
        }

        FreeDisplayableDetailsWin32(pointer);
        return result;
    }

    /// <summary>
    /// Called when the C++ code experiences a license privilege change.
    /// </summary>
    /// <param name="result"></param>
    void OnPrivilegesEvent(bool result)
    {
        // The null-conditional reads the field once, so a handler removed on another thread after
        // that read cannot make the call fail. When there are no subscribers, nothing is raised.
        // ResultEventArgs carries the native bool unchanged.
        PrivilegesChanged?.Invoke(this, new ResultEventArgs(result));
    }

    #endregion
}
