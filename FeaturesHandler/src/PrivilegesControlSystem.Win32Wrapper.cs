/*
 * Wraps a native licensing library behind the IPrivileges interface, and most public members pass
 * straight through to a cdecl export of that library. Results that come back as native pointers
 * are copied into managed arrays, strings or dictionaries, and the library's matching free
 * function is called after the copy. The three displayable-details methods share one parser that
 * reads a header followed by a contiguous array of name and detail records. Privilege-change
 * notifications arrive through a delegate held by the instance and are raised again as the
 * PrivilegeStateChanged event.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System;

internal class PrivilegesNative : IPrivileges {
    /// <summary>
    /// Every extern below binds to this library by name, so it is located and loaded on the first
    /// call to any of them; if it cannot be found, that call throws DllNotFoundException.
    /// </summary>
    private const string DLL = "PrivilegesWin32.dll";

    #region PInvokeDll

    #region ConstructorDestructor

    /// <summary>
    /// These static creators and DisposeLicense act on state inside the library rather than on this
    /// instance. The guid string is marshalled with the default ANSI character set.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]     public static extern void CreateCliLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]     public static extern void CreateWorkflowLicense();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]     public static extern void CreateEngineeringLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]     public static extern void CreateDevelopmentLicense(string guid);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]     public static extern void DisposeLicense();
    #endregion

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void DebugAddOperationOnFeatureWin32(PrivilegeKind operation, FeatureCode feature);
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void DebugAddOperationOnPluginWin32(PluginOperation operation, LicensePlugin plugin);

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] public static extern void DebugActivateWin32();

    #region EventsAndProperties

    #region PrivilegesChangedEvent
    /// <summary>
    /// The delegate must use the same cdecl convention as the native callback that will call it, or
    /// the stack would be unbalanced on every notification.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    delegate void PrivilegesChangedCallback(bool result);

    public event EventHandler<BoolResultEventArgs> PrivilegeStateChanged;

    /// <summary>
    /// Kept in a readonly field so the delegate stays reachable for as long as the instance lives.
    /// Once it is passed to HookToPrivilegesChangedEventWin32, the garbage collector cannot reclaim
    /// it while native code still holds the function pointer.
    /// </summary>
    readonly PrivilegesChangedCallback _eventHandler;

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void HookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern void UnHookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);

    #endregion

    /// <summary>
    /// I1 marshals the return value as a single byte, so the native side must return a one-byte
    /// bool for IsActivated to read correctly.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] static extern bool GetIsActivatedWin32();
    public bool IsActivated { get { return GetIsActivatedWin32(); } }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] static extern bool GetIsDeactivatedByUserWin32();

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void SetIsDeactivatedByUserWin32(bool value);

    /// <summary>
    /// There is no managed cache, so every get and set is a native call, and a read after a set
    /// reflects whatever the library stored.
    /// </summary>
    public bool IsDeactivatedByUser {
        get { return GetIsDeactivatedByUserWin32(); }
        set { SetIsDeactivatedByUserWin32(value); }
    }

    #endregion

    #region MethodExport

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void SetDisplayableLicenseDetailsFeaturesToSkipWin32(FeatureCode[] features, int numberOfFeaturesToSkip);
    public void SetDisplayableFeaturesToSkip(List<FeatureCode> featuresToSkip) {
        /* Is not supported by Win32 engine mode. */
    }
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void SetDisplayableLicenseDetailsPluginsToSkipWin32(LicensePlugin[] plugins, int numberOfPluginsToSkip);
    /// <summary>
    /// The list is copied to an array so it can be marshalled as one contiguous block, and Count is
    /// passed as its length. For example, two plugins give a two-element array and a count of 2. A
    /// null list throws before any native call.
    /// </summary>
    public void SetDisplayableLicenseDetailsPluginsToSkip(List<LicensePlugin> pluginsToSkip) {
        var plugins = pluginsToSkip.ToArray();
        SetDisplayableLicenseDetailsPluginsToSkipWin32(plugins, pluginsToSkip.Count);
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void ForceUpdateWin32();
    public void ForceUpdate() {
        ForceUpdateWin32();
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern bool DeActivateWin32();
    public bool DeActivate() {
        return DeActivateWin32();
    }

    #region ProxySettings

    /// <summary>
    /// The address string is handed over unchanged, and the native ProxySettingsResult is returned
    /// as is.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern ProxySettingsResult UpdateProxySettings32(string address);
    public ProxySettingsResult UpdateProxySettings(string address) {
        return UpdateProxySettings32(address);
    }

    #endregion

    #region LicenseGenuine

    /// <summary>
    /// forceCheck is passed through to the library.
    /// </summary>
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern LicenseGenuineResult GetIsLicenseGenuineWin32(bool forceCheck);
    public LicenseGenuineResult GetIsLicenseGenuine(bool forceCheck) {
        return GetIsLicenseGenuineWin32(forceCheck);
    }

    #endregion

    #region UIFunctions

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)]
    static extern bool OperationAllowedOnFeatureWin32(FeatureCode feature, PrivilegeKind operation);
    public bool IsOperationAllowedOnFeature(FeatureCode feature, PrivilegeKind operation) {
        //If an operation is allowed means it is simply shown in the UI
        return OperationAllowedOnFeatureWin32(feature, operation);
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)]
    static extern bool OperationAllowedOnPluginWin32(LicensePlugin plugin, PluginOperation operation);
    public bool IsOperationAllowedOnPlugin(LicensePlugin plugin, PluginOperation operation) {
        //If an operation is allowed means it is simply shown in the UI
        return OperationAllowedOnPluginWin32(plugin, operation);
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)]
    static extern bool ShowAllowedOnFeatureWin32(FeatureCode feature);
    /// <summary>
    /// Visibility is a separate native query from IsOperationAllowedOnFeature, so a feature can be
    /// shown without a given operation being allowed on it.
    /// </summary>
    public bool IsShowAllowedOnFeature(FeatureCode feature) {
        return ShowAllowedOnFeatureWin32(feature);
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)]
    static extern bool ShowAllowedOnPluginWin32(LicensePlugin plugin);
    public bool IsShowAllowedOnPlugin(LicensePlugin plugin) {
        return ShowAllowedOnPluginWin32(plugin);
    }

    #region MethodsLayerFeatures

    #region PrivilegeVisibilityFunctions

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)]
    static extern IntPtr GetProfileVisibilityWin32(out int arrayLength);
    /// <summary>
    /// The native call returns an int buffer and reports its length through the out parameter. The
    /// values are copied into a managed array and the buffer is then freed.
    /// </summary>
    public int[] GetProfileVisibility() {
        int numberOfProfiles;
        IntPtr ptr = GetProfileVisibilityWin32(out numberOfProfiles);

        // A null pointer or a zero length gives an empty array, and the free function is not
        // called on this path.
        if ((ptr == IntPtr.Zero) || (numberOfProfiles == 0))
            return new int[0];

        int[] profileAccess = new int[numberOfProfiles];
        // Copies exactly numberOfProfiles ints. A length of 3 reads 12 bytes from ptr, so the
        // native length must not exceed the buffer's real size.
        Marshal.Copy(ptr, profileAccess, 0, numberOfProfiles);
        FreeIntArrayPointerWin32(ptr);

        return profileAccess;
    }

    #endregion

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr GetDisplayablePrivilegesWin32();
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr GetDisplayablePluginPrivilegesWin32();
    /// <summary>
    /// The plugin-privileges and license-details methods below take the same route: each gets a
    /// header pointer from its own export and hands it to GetDisplayablePrivilegesFromPointer,
    /// which also releases it.
    /// </summary>
    public Dictionary<string, string> GetDisplayablePrivileges() {
        var pointer = GetDisplayablePrivilegesWin32();

        return GetDisplayablePrivilegesFromPointer(pointer);
    }
    public Dictionary<string, string> GetDisplayablePluginPrivileges() {
        var pointer = GetDisplayablePluginPrivilegesWin32();

        return GetDisplayablePrivilegesFromPointer(pointer);
    }
    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern IntPtr GetDisplayableLicenseDetailsWin32();
    public Dictionary<string, string> GetDisplayableLicenseDetails() {
        var pointer = GetDisplayableLicenseDetailsWin32();

        return GetDisplayablePrivilegesFromPointer(pointer);
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)] static extern IntPtr GetDisplayableBackdoorCodeWin32();
    public string GetDisplayableBackdoorCode() {
        var pointer = GetDisplayableBackdoorCodeWin32();
        // PtrToStringAnsi reads up to the terminating zero byte and returns null for a null
        // pointer. The native string is freed before the null check, so it is released on the
        // failure path too.
        string res = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);
        if (res == null)
            throw new ContextMarshalException("Marshalling of the license backdoor code failed.");
        return res;
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)] static extern IntPtr GetDisplayablePluginBackdoorCodeWin32();
    public string GetDisplayablePluginBackdoorCode() {
        var pointer = GetDisplayablePluginBackdoorCodeWin32();
        string res = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);
        if (res == null)
            throw new ContextMarshalException("Marshalling of the license backdoor code failed.");
        return res;
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    static extern IntPtr GetOrderNumberWin32();
    public string GetOrderNumber() {
        var pointer = GetOrderNumberWin32();
        string res = Marshal.PtrToStringAnsi(pointer);
        FreeCharPointerWin32(pointer);
        if (res == null)
            throw new ContextMarshalException("Marshalling of the license order number failed with debug code 2.");
        return res;
    }

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void FreeDisplayableDetailsWin32(IntPtr properties);
    /// <summary>
    /// Reads the header at pointer, then walks NumberOfDetails records laid out back to back
    /// starting at Details. Each name and detail pair is copied into the dictionary, and the whole
    /// block is freed through the header pointer once.
    /// </summary>
    private Dictionary<string, string> GetDisplayablePrivilegesFromPointer(IntPtr pointer) {
        var mstructObject = Marshal.PtrToStructure(pointer, typeof(DisplayableDetailsHeader));
        // On a marshalling failure the native block is released before throwing, so the caller
        // gets the exception without having to free anything.
        if (mstructObject == null)
        {
            FreeDisplayableDetailsWin32(pointer);
            throw new ContextMarshalException("Marshalling of the privileges failed with debug code 5.");
        }
        var mstruct = (DisplayableDetailsHeader)mstructObject;
        var props = new Dictionary<string, string>();
        var detailsPtr = mstruct.Details;
        for (int i = 0; i < mstruct.NumberOfDetails; i++) {
            var propObject = Marshal.PtrToStructure(detailsPtr, typeof(DisplayableDetail));
            if (propObject == null) {
                FreeDisplayableDetailsWin32(pointer);

                throw new ContextMarshalException("Marshalling of the privileges failed with debug code 6.");
            }
            var prop = (DisplayableDetail)propObject;

            // Dictionary.Add throws ArgumentException if two records share a Name, so names must
            // be unique within one block.
            props.Add(prop.Name, prop.Details);
            // Advances by the marshalled size of one record. If that size were 16 bytes, the third
            // record would be read at Details plus 32. The cast to Int64 keeps the address
            // arithmetic from truncating on 64-bit processes.
            detailsPtr = (IntPtr)(((Int64)detailsPtr) + Marshal.SizeOf(typeof(DisplayableDetail)));
        }

        // The free happens only after the loop, because every record lives inside the block it
        // releases.
        FreeDisplayableDetailsWin32(pointer);

        return props;
    }
    #endregion

    #region FreeWrapperMemory

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void FreeCharPointerWin32(IntPtr backdoorCode);

    [DllImport(DLL, CallingConvention = CallingConvention.Cdecl)] static extern void FreeIntArrayPointerWin32(IntPtr profileVisibilityPtr);

    #endregion

    #endregion

    #endregion

    #endregion

    #region ConstructorDestructor

    internal PrivilegesNative() {
        // The callback is created once here, so the same delegate instance can be handed to both
        // the hook and unhook exports.
        _eventHandler = EventHandlerOnPrivilegesChanged;
    }

    ~PrivilegesNative() {
    }

    #endregion

    #region EventsAndProperties

    void EventHandlerOnPrivilegesChanged(bool result) {
        // Copying the event to a local first means that if the last subscriber leaves between the
        // null check and the call, the handler is not invoked on a null reference.
        EventHandler<BoolResultEventArgs> handler = PrivilegeStateChanged;
        if (handler == null) return;
        var eventArgs = new BoolResultEventArgs(result);
        handler(this, eventArgs);
    }

    #endregion
}
