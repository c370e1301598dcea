/*
 * Wraps an IFeatureDataHandler so that read, write and reset requests for one feature are gated by
 * user privileges and their completion is reported through events. Each request clears the shared
 * pending-feature list and result flags, sets the handler's State, then asks the data handler to
 * issue its commands. Completion arrives through the data handler's received, reset and written
 * events. Each of these ANDs its result into ReadWriteResult, raises a high-level logging event
 * and removes the feature from the pending list. When that list is empty, the State chosen at
 * request time decides whether ReadDone or WriteDone is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeaturesHandler;
using FeaturesHandler.DataHandler;
using NetworkLayout;
using Utility;

internal class ScriptDataHandler : IScriptDataHandler
{
    /// <summary>
    /// Set once at construction; CanReset returns it only when CanWrite is also true.
    /// </summary>
    private readonly bool _isResettable;

    private readonly IPrivileges _privileges;
    /// <summary>
    /// Privilege key derived from the data handler's FeatureId in the constructor; every privilege
    /// check in this class uses it.
    /// </summary>
    private readonly FeatureCode _privilegesFeature;

    private readonly ApplicationProfile _applicationProfile;
    private readonly IFeatureDataHandler _dataHandler;

    #region Events

    public event EventHandler<ResultEventArgs> WriteDone;

    public event EventHandler<ResultEventArgs> ReadDone;

    public event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

    public event EventHandler<ResultEventArgs> ErrorMessage;

    #endregion

    #region Constructors

    /// <summary>
    /// Throws InvalidOperationException when FeatureMapper finds no FeatureCode for the data
    /// handler's FeatureId. The throw comes before any event subscription, so a failed construction
    /// attaches no handlers to the data handler.
    /// </summary>
    internal ScriptDataHandler(IFeatureDataHandler dataHandler, IPrivileges privileges, ApplicationProfile profile, bool isResettable = false)
    {
        _dataHandler = dataHandler;
        FeatureCode? privFeature = FeatureMapper.FromFeatureId(_dataHandler.FeatureId);
        _applicationProfile = profile;
        _privileges = privileges;
        if (!privFeature.HasValue)
            throw new InvalidOperationException(DataHandlerStrings.DH_Error_InvalidFeatureType);
        _privilegesFeature = privFeature.Value;
        _dataHandler.FeatureDataReceived += OnDataReceived;
        _dataHandler.FeatureDataReset += OnDataReset;
        _dataHandler.FeatureDataWritten += OnDataWritten;
        // Data handler errors are forwarded with their original sender, not this object; the local
        // copy keeps a subscriber that detaches between the null check and the call from causing a
        // null invocation.
        _dataHandler.ErrorMessage += (sender, e) =>
        {
            EventHandler<ResultEventArgs> handler = ErrorMessage;
            if (handler != null)
                handler(sender, e);
        };
        _isResettable = isResettable;
    }

    #endregion

    #region Public properties

    public string FeatureId
    {
        get { return _dataHandler.FeatureId; }
    }

    public string FeatureLongName
    {
        get { return _dataHandler.FeatureLongName; }
    }

    /// <summary>
    /// Pass-through to the data handler; the completion callbacks read ReadNode.Address or
    /// WriteNode.Address, so a null node there would throw when a result arrives.
    /// </summary>
    public NetworkNode ReadNode
    {
        get { return _dataHandler.ReadNode; }
        set { _dataHandler.ReadNode = value; }
    }

    public NetworkNode WriteNode
    {
        get { return _dataHandler.WriteNode; }
        set { _dataHandler.WriteNode = value; }
    }

    public IFeatureScript Script
    {
        set { _dataHandler.Script = value; }

        get { return _dataHandler.Script; }
    }

    public FeatureGenerics.ViewModel.FeatureViewModel Model
    {
        get { return _dataHandler.Model; }
    }

    public List<ushort> FeatureMemoryBanks
    {
        get { return _dataHandler.FeatureMemoryBanks; }
    }

    public bool RecoverableErrorDetectedDuringRead
    {
        get { return _dataHandler.RecoverableErrorDetectedDuringRead; }
    }

    #endregion

    #region Privileges

    /// <summary>
    /// True if either the connected or the disconnected read privilege is granted; Read checks the
    /// two separately and runs only the step each one allows.
    /// </summary>
    public bool CanRead()
    {
        return _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanRead_ConnectedState) || _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanRead_DisconnectedState);
    }

    public bool CanWrite()
    {
        return _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_ConnectedState) || _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_DisconnectedState);
    }

    public bool CanReset()
    {
        // For example, write allowed but constructed with isResettable false gives false. Reset
        // itself demands both write privileges, while this needs only one.
        return (CanWrite() ? _isResettable : false);
    }

    public bool PrivilegesAllowSaving()
    {
        return _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanSaveToFile);
    }

    public bool PrivilegesAllowLoadingEnabled()
    {
        return _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanOpenFile_Value);
    }

    public bool PrivilegesAllowLoadingConfiguration()
    {
        return _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanOpenFile_Configuration);
    }

    public bool PrivilegesShowAllowedOnFeature()
    {
        return _privileges.IsShowAllowedOnFeature(_privilegesFeature);
    }

    #endregion

    #region Methods

    public void SetActionResultStatus(bool result, string message)
    {
        _dataHandler.SetActionResultStatus(result, message);
    }

    /// <summary>
    /// Reading state is set before OnSending, so every early failure below is raised through
    /// ReadDone. With the disconnected read privilege it calls ReadEnabled, with the connected one
    /// ReadConfiguration, and with both it calls both in that order. An InvalidCastException or
    /// ArgumentException from either step ends the read with a failure result.
    /// </summary>
    public void Read()
    {
        // Make sure any recoverable errors are not carried forwards
        _dataHandler.RecoverableErrorDetectedDuringRead = false;
        _dataHandler.State = ReadWriteStatus.Reading;
        OnSending();

        if (_dataHandler.Script == null)
            OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_ScriptNotFound);
        else
        {
            // Create a temporary feature model.
            _dataHandler.TempModel = (FeatureGenerics.ViewModel.FeatureViewModel)Model.Clone();

            // Becomes true once any read step has run without throwing; it stays false only when
            // neither read privilege is granted, which gives the no-privilege failure.
            bool validate = false;

            if (_privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanRead_DisconnectedState))
                try
                {
                    _dataHandler.ReadEnabled();
                    validate = true;
                }
                catch (InvalidCastException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteScript);
                    return;
                }
                catch (ArgumentException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidReadCommand);
                    return;
                }

            if (_privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanRead_ConnectedState))
                try
                {
                    _dataHandler.ReadConfiguration();
                    validate = true;
                }
                catch (InvalidCastException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteScript);
                    return;
                }
                catch (ArgumentException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidReadCommand);
                    return;
                }

            if (!validate)
            {
                OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_NoReadPrivilege);
                return;
            }

            // If the read calls left nothing in the pending list, a warning result is raised
            // immediately. The lock is the same list object that OnSending and OnWriteDone(string)
            // lock, so this check does not interleave with a completion removing the last entry.
            var pendingFeatures = _dataHandler.FeaturesPending;
            lock (pendingFeatures)
            {
                if (!_dataHandler.FeaturesPending.Any())
                    OnWriteDone(Success.Warning, DataHandlerStrings.DH_FormatException_StillReadingWrite);
            }
        }
    }

    /// <summary>
    /// Follows the same steps as Read with writing state, but first rejects a model whose IsValid
    /// is false, before cloning it into TempModel. WriteEnabled runs under the disconnected write
    /// privilege and WriteConfiguration under the connected one. Only the connected step's
    /// ArgumentException message is formatted with FeatureLongName.
    /// </summary>
    public void Write()
    {
        // Make sure any recoverable errors are not carried forwards
        _dataHandler.RecoverableErrorDetectedDuringRead = false;
        _dataHandler.State = ReadWriteStatus.Writing;
        OnSending();

        if (_dataHandler.Script == null)
            OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_ScriptNotFound);
        else
        {
            if (!Model.IsValid)
            {
                OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_InvalidSettings);
                return;
            }

            // Create a temporary feature model.
            _dataHandler.TempModel = (FeatureGenerics.ViewModel.FeatureViewModel)Model.Clone();
            // Becomes true once any write step has run without throwing; false means neither write
            // privilege is granted.
            bool validate = false;

            if (_privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_DisconnectedState))
                try
                {
                    _dataHandler.WriteEnabled();
                    validate = true;
                }
                catch (InvalidCastException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteScript);
                    return;
                }
                catch (ArgumentException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteCommand);
                    return;
                }

            if (_privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_ConnectedState))
                try
                {
                    _dataHandler.WriteConfiguration();
                    validate = true;
                }
                catch (InvalidCastException)
                {
                    OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteScript);
                    return;
                }
                catch (ArgumentException)
                {
                    OnWriteDone(Success.Failure, string.Format(DataHandlerStrings.DH_FormatException_InvalidWriteCommand, FeatureLongName));
                    return;
                }

            if (!validate)
            {
                OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_InvalidWritePrivilege);
                return;
            }

            var pendingFeatures = _dataHandler.FeaturesPending;
            lock (pendingFeatures)
            {
                if (!_dataHandler.FeaturesPending.Any())
                    OnWriteDone(Success.Warning, DataHandlerStrings.DH_FormatException_StillReadingWrite);
            }
        }
    }

    /// <summary>
    /// Unlike Read and Write, it neither clears RecoverableErrorDetectedDuringRead nor builds a
    /// TempModel, and it needs both write privileges at once; with only one, it fails with the
    /// reset-privilege message. The resetting state routes every result through WriteDone with a
    /// Reset action.
    /// </summary>
    public void Reset()
    {
        _dataHandler.State = ReadWriteStatus.Resetting;
        OnSending();

        if (_dataHandler.Script == null)
        {
            OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_ScriptNotFound);
            return;
        }

        if (_privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_DisconnectedState) && _privileges.IsOperationAllowedOnFeature(_privilegesFeature, PrivilegeKind.CanWrite_ConnectedState))
            try
            {
                _dataHandler.ResetConfiguration();
            }
            catch (InvalidCastException)
            {
                OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteScript);
                return;
            }
            catch (ArgumentException)
            {
                OnWriteDone(Success.Failure, DataHandlerStrings.DH_FormatException_InvalidWriteCommand);
                return;
            }
        else
        {
            OnWriteDone(Success.Failure, DataHandlerStrings.DH_Error_InvalidResetPrivilege);
            return;
        }

        // Same empty-pending check as Read and Write, with its own warning text.
        var pendingFeatures = _dataHandler.FeaturesPending;
        lock(pendingFeatures)
        {
            if(!_dataHandler.FeaturesPending.Any())
                OnWriteDone(Success.Warning, DataHandlerStrings.DH_FormatException_StillReadingWriting);
        }
    }
    #endregion

    #region EventHandling

    /// <summary>
    /// Called for each feature read back. ReadWriteResult is ANDed, so one failed feature keeps it
    /// false for the rest of the operation: results true, false, true leave it false. The data
    /// handler processes the feature's data before logging, and the feature leaves the pending list
    /// last, so the final removal happens after all received data has been handled.
    /// </summary>
    public void OnDataReceived(object sender, FeatureEventArgs e)
    {
        _dataHandler.ReadWriteResult = _dataHandler.ReadWriteResult && e.Result;

        _dataHandler.HandleFeatureDataReceived(e.FeatureName);
        OnWriteDone(e.Result, CommunicationState.Read, Utility.FeatureSet.GetDisplayName(e.FeatureName), ReadNode.Address, DateTime.Now);
        OnWriteDone(e.FeatureName);
    }

    /// <summary>
    /// Same accumulation as OnDataReceived, but it logs against WriteNode with Reset state and does
    /// not ask the data handler to process the feature's data.
    /// </summary>
    protected void OnDataReset(object sender, FeatureEventArgs e)
    {
        _dataHandler.ReadWriteResult = _dataHandler.ReadWriteResult && e.Result;

        OnWriteDone(e.Result, CommunicationState.Reset, Utility.FeatureSet.GetDisplayName(e.FeatureName), WriteNode.Address, DateTime.Now);
        OnWriteDone(e.FeatureName);
    }

    /// <summary>
    /// Write counterpart of OnDataReceived, logged against WriteNode with Write state and without
    /// processing the data.
    /// </summary>
    private void OnDataWritten(object sender, FeatureEventArgs e)
    {
        _dataHandler.ReadWriteResult = _dataHandler.ReadWriteResult && e.Result;

        OnWriteDone(e.Result, CommunicationState.Write, Utility.FeatureSet.GetDisplayName(e.FeatureName), WriteNode.Address, DateTime.Now);
        OnWriteDone(e.FeatureName);
    }

    /// <summary>
    /// Removes the specified feature name from the pending list and reports the result if the pending list is empty.
    /// </summary>
    private void OnWriteDone(string name)
    {
        // Even when name is not in the list, the empty check still runs, so any callback arriving
        // while the list is empty raises a completion result.
        var pendingFeatures = _dataHandler.FeaturesPending;
        lock (pendingFeatures)
        {
            if(_dataHandler.FeaturesPending.Contains(name))
                _dataHandler.FeaturesPending.Remove(name);

            if (!_dataHandler.FeaturesPending.Any())
            {
                // Only a read compares the cloned TempModel with the current model; a mismatch
                // raises an error message but does not change the result reported below.
                if (_dataHandler.State == ReadWriteStatus.Reading)
                {
                    UpdateTempModel();                        
                }

                // When ActionResult is true, the status message is replaced by one of two success
                // strings chosen by ReadWriteResult; when it is false, the message already held is
                // kept and reported as a failure.
                if (_dataHandler.ActionResult)
                    _dataHandler.StatusMessage = _dataHandler.ReadWriteResult ? DataHandlerStrings.DH_SUCCESS_ReadWrite : DataHandlerStrings.DH_SUCCESS_Read;

                // Communication layer reports success but all is not well on the script level so overwrite the message in case of a failure
                if (!_dataHandler.ActionResult || !(_dataHandler.ReadWriteResult))
                {
                    OnWriteDone(Success.Failure, _dataHandler.StatusMessage);
                }
                else
                {
                    OnWriteDone(Success.Ok, _dataHandler.StatusMessage);
                }
            }
        }
    }

    /// <summary>
    /// Validates TempModel, then asks ModelComparer, using the application profile, whether it
    /// matches Model; on a mismatch an error formatted with FeatureId goes through the data
    /// handler's InvokeErrorMessage.
    /// </summary>
    private void UpdateTempModel()
    {
        // Compare the new temp model against the current model to ensure it's valid.
        var tempModel = _dataHandler.TempModel;
        tempModel.Validate();
        if (!ModelComparer.CompareSettingVirtually(_applicationProfile, _dataHandler.TempModel, this.Model))
        {
            _dataHandler.InvokeErrorMessage(string.Format(DataHandlerStrings.DH_FormatException_InvalidDataForMasterDevice, FeatureId), null);
        }
    }
    
    /// <summary>
    /// Clears all feature data in preperation of a read, write or reset operation.
    /// </summary>
    private void OnSending()
    {
        // Every request starts from this state: an empty pending list, both result flags true and
        // an empty status message. The flags start true because completion callbacks only AND into
        // ReadWriteResult, so it can only fall from true to false.
        List <string> pendingFeatures = _dataHandler.FeaturesPending;
        lock (pendingFeatures)
        {
            _dataHandler.FeaturesPending.Clear();
        }

        _dataHandler.ReadWriteResult = true;
        _dataHandler.ActionResult = true;
        _dataHandler.StatusMessage = string.Empty;
    }

    /// <summary>
    /// Raises the read-done or write-done event.
    /// </summary>
    private void OnWriteDone(Success result, string message)
    {
        // Chooses the event from State: Reading gives ReadDone with a Read action, Resetting gives
        // WriteDone with Reset, and any other state, including Writing, gives WriteDone with
        // Write.
        EventHandler<ResultEventArgs> eventHandler;
        CommunicationAction action;
        // A read action is currently being performed.
        if (_dataHandler.State == ReadWriteStatus.Reading)
        {
            eventHandler = ReadDone;
            action = CommunicationAction.Read;
        }
        else if (_dataHandler.State == ReadWriteStatus.Resetting)
        {
            eventHandler = WriteDone;
            action = CommunicationAction.Reset;
        }
        else
        {
            eventHandler = WriteDone;
            action = CommunicationAction.Write;
        }

        // Subscribers run synchronously on the calling thread; when reached from
        // OnWriteDone(string), this runs while the pending-list lock is still held.
        if (eventHandler != null)
            eventHandler(this, new ResultEventArgs(FeatureId, result, message, action));
    }

    /// <summary>
    /// Raises the high level logging event
    /// </summary>
    private void OnWriteDone(bool succes, CommunicationState state, string feature, NetworkAddress addr, DateTime timeStamp)
    {
        // FeatureName takes this handler's long name, while FeatureSet takes the display name
        // passed in for the individual feature.
        HighLevelLoggingEventArgs args = new HighLevelLoggingEventArgs();
        args.Addr = addr;
        args.FeatureName = FeatureLongName;
        args.Succes = succes;
        args.State = state;
        args.FeatureSet = feature;
        args.TimeStamp = timeStamp;

        // Copied to a local before the null check, so a subscriber detaching in between cannot
        // cause a null invocation.
        EventHandler<HighLevelLoggingEventArgs> handler = HighLevelLogging;
        if (handler == null)
            return;

        handler(this, args);
    }

    #endregion
}
