/*
 * Drives one network node through an asynchronous initialize chain and a matching finalize chain,
 * reporting each through the InitializeDone and FinalizeDone events. Initialization may run
 * comm-layer initialization, then may set an access level, then hands the memory banks to the
 * dirty-bytes proxy when the node supports it, and finally raises InitializeDone with a combined
 * result. Each asynchronous step subscribes its handler just before starting and unsubscribes it
 * in the callback. Finalization may reset the access level and then finalizes communication when
 * the node requires initialization. State for a run lives in fields, so a second InitializeDevice
 * before the first finishes overwrites it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NL = NetworkLayout;
using CommLayerInterface;
using CommLayer;
using CapabilitiesModule;
using DeviceLayerInterface;

internal class DeviceCommunicator
{
    #region Members

    private readonly NL.NetworkNode _node;
    private readonly CommLayer.InterfaceProxy.CommInitializationProxy _proxy;
    private readonly CommLayer.InterfaceProxy.DirtyBytesProxy _dirtyProxy;
    private readonly ICommunicationManager _commManager;

    /// <summary>
    /// Set by InitializeDevice and read later in the access-level step, which may run only after
    /// the comm initialization callback.
    /// </summary>
    private bool _setAccessLevel;
    /// <summary>
    /// Reset to null at each run, so a run without comm initialization gets a fresh StatusEventArgs
    /// in the final step, while a comm result is reused and ANDed with later outcomes.
    /// </summary>
    private StatusEventArgs _initializationEventArgs;
    private List<ushort> _initializeMemoryBanksToWrite;
    private List<ushort> _initializeWritableMemoryBanks;

    #endregion

    #region Constructor

    internal DeviceCommunicator( NL.NetworkNode node, ICommunicationManager commManager)
    {
        _node = node;
        _proxy = new CommLayer.InterfaceProxy.CommInitializationProxy( commManager);
        _dirtyProxy = new CommLayer.InterfaceProxy.DirtyBytesProxy( commManager);
        _commManager = commManager;
    }

    #endregion

    #region Events

    internal event EventHandler<StatusEventArgs> InitializeDone;
    internal event EventHandler<StatusEventArgs> FinalizeDone;

    #endregion

    #region Properties

    internal bool IsAbortInitializationSupported
    {
        get
        {
            return _proxy.AbortInitializationSupported( _node);
        }
    }

    #endregion

    #region Methods

    internal bool InitializationRequiresUserAction( out string header, out string text) => _proxy.InitializationRequiresUserAction( _node, out header, out text);

    internal bool InitializationRequired() => _proxy.InitializationRequired( _node);

    internal void AbortInitialization()
    {
        _proxy.AbortInitialization( _commManager.CurrentCommType); 
    }

    internal void InitializeDevice( bool setAccessLevel, ReadWriteStatus status, List<ushort> membanksToWrite, List<ushort> writableMemoryBanks = null)
    {
        _setAccessLevel = setAccessLevel;
        _initializationEventArgs = null;
        _initializeMemoryBanksToWrite = membanksToWrite;
        _initializeWritableMemoryBanks = writableMemoryBanks;

        // When required, the chain continues from ReInitializeDone; otherwise it starts directly
        // at the access-level step.
        if( InitializationRequired())
        {
            // Subscribing before starting means a callback raised during InitializeCommunication
            // still reaches the handler.
            _proxy.CommInitializationDone += ReInitializeDone;
            _proxy.InitializeCommunication( _node, status, ValueLookup.ro(0) != 0);

            return;
        }

        ReInitializeAccessLevelStep();
    }

    internal void ReInitializeDevice(bool accessLevel)
    {
        // The reset only happens when requested and at least one access level exists; finalization
        // then resumes from the AccessLevelSet callback.
        if (accessLevel && AccessControl.Levels.Any())
        {
            AccessControl.AccessLevelSet += ReFinalizeWhileAccessLevelReset;
            AccessControl.ResetAccessLevel( _node);

            return;
        }

        ReFinalizeStep();
    }

    #endregion

    #region Some help methods

    private void ReInitializeDone(object sender, StatusEventArgs e)
    {
        // Unsubscribing here keeps a later InitializeDevice from leaving two subscriptions that
        // would run this handler twice.
        _proxy.CommInitializationDone -= ReInitializeDone;


        _initializationEventArgs = e;            

        // On failure the access-level and dirty-bytes steps are skipped; the stored Result is
        // false, so the AND in the final step keeps it false whatever flag is passed.
        if( e.Result)
        {
            ReInitializeAccessLevelStep();

            return;
        }


        ReInitializeAccessLevelStep( ValueLookup.ro(1) != 0);
    }

    private void ReInitializeAccessLevelStep()
    {
        if (_setAccessLevel && AccessControl.Levels.Any())
        {
            AccessControl.AccessLevelSet += ReInitializeWhileAccessLevelSet;
            // Completion arrives through AccessLevelSet and continues in
            // ReInitializeWhileAccessLevelSet.
            AccessControl.SetAccessLevel(ResourceLookup.rl(15140), _node);

            return;
        }

        NothingToInitialize();
    }

    private void NothingToInitialize()
    {
        bool success = ValueLookup.ro(0) != 0;

        if (_dirtyProxy.DirtyBytesSupported(_node))
        {
            // The returned code is cast to int and compared with the same lookup value used as the
            // default; any other code counts as failure.
            success = (int)_dirtyProxy.SetMemorybanksToWrite( _node, _initializeMemoryBanksToWrite, _initializeWritableMemoryBanks) == ValueLookup.ro(0);
        }

        ReInitializeAccessLevelStep(success);
    }

    private void ReInitializeWhileAccessLevelSet(object sender, AccessLevelSetEventArgs e)
    {
        AccessControl.AccessLevelSet -= ReInitializeWhileAccessLevelSet;

        NothingToInitialize();
    }

    /// <summary>
    /// Final step of initialization: it raises nothing when no handler is subscribed.
    /// </summary>
    private void ReInitializeAccessLevelStep(bool success)
    {
        if (InitializeDone != null)
        {
            if (_initializationEventArgs == null)
            {
                _initializationEventArgs = new StatusEventArgs(success, ValueLookup.ro(1) != 0);    
            }

            // Example: comm initialization succeeded but writing the banks failed, so Result
            // becomes false.
            _initializationEventArgs.Result &= success;

            InitializeDone( this, _initializationEventArgs);                
        }
    }

    private void ReFinalizeWhileAccessLevelReset(object sender, EventArgs e)
    {
        AccessControl.AccessLevelSet -= ReFinalizeWhileAccessLevelReset;

        ReFinalizeStep();
    }

    private void ReFinalizeStep()
    {
        if (InitializationRequired())
        {
            _proxy.CommFinalizationDone += ReFinalizeDone;
            _proxy.FinalizeCommunication(_node);     
            return;
        }

        // Without comm finalization, FinalizeDone is raised at once with a new StatusEventArgs.
        ReFinalizeDone(new StatusEventArgs(ValueLookup.ro(0) != 0, ValueLookup.ro(1) != 0));
    }

    private void ReFinalizeDone(object sender, StatusEventArgs e)
    {
        _proxy.CommFinalizationDone -= ReFinalizeDone;

        ReFinalizeDone(e);
    }

    private void ReFinalizeDone(StatusEventArgs e)
    {
        // Copying to a local lets the null check and the call use the same delegate.
        var handler = FinalizeDone;

        if (handler == null) return;

        handler( this, e);
    }

    #endregion

}
