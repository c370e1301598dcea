/*
 * Wraps one or more script and file data handlers of a feature behind one interface. Read, write,
 * reset and verify calls go to the script handlers only when every handler reports it can do the
 * operation; otherwise an error result is raised that names the refusing handlers. The constructor
 * maps feature ids to privilege codes, which back the save and load checks, and subscribes to
 * every script handler's events. A private state field ties the asynchronous steps together:
 * WriteAndVerify writes, the write completion starts a read, and the read completion passes the
 * result to VerifyWrittenViewModels, while in other states completions are forwarded unchanged to
 * the facade's own events.
 */
namespace FeaturesHandler
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FeatureGenerics;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.ViewModel;

    using FeaturesHandler.DataHandler;

    /// <summary>
    /// A facade class for a feature.
    /// The Facade holds the script and file data handlers of the feature and checks the privileges
    /// of the feature before the handlers are used.
    /// </summary>
    public partial class FeatureDataHandlerFacade : IFeatureDataHandlerFacade
    {
        /// <summary>
        /// Script handlers in construction order; every Can property except CanSave and CanLoad,
        /// and every operation, loops over all of them.
        /// </summary>
        private readonly List<IScriptDataHandler> _scriptHandlers = new List<IScriptDataHandler>();

        private readonly List<IFileDataHandler> _fileHandlers = new List<IFileDataHandler>();

        /// <summary>
        /// Privilege codes checked by CanSave and CanLoad; filled once in the constructor and
        /// holding at least one code after a successful construction.
        /// </summary>
        private readonly List<FeatureCode> _privilegesFeatures = new List<FeatureCode>();

        /// <summary>
        /// Clones of each script handler's model, one per handler in handler order, taken before a
        /// write or verify and available to VerifyWrittenViewModels when the read-back completes.
        /// </summary>
        private readonly List<FeatureViewModel> _writtenViewModels = new List<FeatureViewModel>();

        private readonly IPrivileges _privileges;

        private readonly string _featureId;

        /// <summary>
        /// Which step of a multi-step operation is in progress; Feature_ReadDone, Feature_WriteDone
        /// and the error-reporting methods read it to decide how to label and route a result.
        /// </summary>
        private OperationState _state;

        /// <summary>
        /// Convenience overload that wraps a single script handler and a single file handler in
        /// one-element lists; with one script handler the privilege code comes from featureId.
        /// </summary>
        internal FeatureDataHandlerFacade(
            string featureId,
            IScriptDataHandler scriptHandler,
            IFileDataHandler fileHandler,
            IPrivileges privileges)
                : this(
                    featureId,
                    new List<IScriptDataHandler>
                        {
                            scriptHandler
                        },
                    new List<IFileDataHandler>
                        {
                            fileHandler
                        },
                    privileges)
        {
        }

        internal FeatureDataHandlerFacade(
            string featureId,
            IEnumerable<IScriptDataHandler> scriptHandlers,
            IEnumerable<IFileDataHandler> fileHandlers,
            IPrivileges privileges)
        {
            _featureId = featureId;

            // Reuses the sequence if it is already an array, so it is enumerated only once even
            // though it is read again below for the count and the loop.
            var scriptHandlersArray = scriptHandlers as IScriptDataHandler[] ?? scriptHandlers.ToArray();

            _scriptHandlers.AddRange(scriptHandlersArray);

            _fileHandlers.AddRange(fileHandlers);

            _privileges = privileges;

            // With several script handlers each contributes its own privilege code, so handlers
            // with ids for X and Y give two codes; with one or zero handlers only the facade's
            // featureId is mapped. An id the mapper cannot resolve throws here and aborts
            // construction.
            if (scriptHandlersArray.Count() > 1)
            {
                foreach (var scriptHandler in scriptHandlersArray)
                {
                    AddPrivilegeValueToFeaturesList(scriptHandler.FeatureId);
                }
            }
            else
            {
                AddPrivilegeValueToFeaturesList(_featureId);
            }

            // Routes all handler events through the facade so completions can be relabeled or
            // chained according to _state before callers see them.
            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.HighLevelLogging += Feature_HighLevelLogging;
                scriptHandler.ReadDone += Feature_ReadDone;
                scriptHandler.WriteDone += Feature_WriteDone;
                scriptHandler.ErrorMessage += Feature_ErrorMessage;
            }

            _state = OperationState.Other;
        }

        public event EventHandler<ResultEventArgs> ReadDone;

        public event EventHandler<ResultEventArgs> WriteDone;

        public event EventHandler<ResultEventArgs> VerifyDone;

        public event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

        public event EventHandler<ResultEventArgs> ErrorMessage;

        /// <summary>
        /// True only when there is at least one script handler and each one reports it can read; an
        /// empty handler list gives false, so Read takes the error path.
        /// </summary>
        public bool CanRead
        {
            get
            {
                return (_scriptHandlers.Count != 0) && _scriptHandlers.All(scriptHandler => scriptHandler.CanRead());
            }
        }

        public bool CanWrite
        {
            get
            {
                return (_scriptHandlers.Count != 0) && _scriptHandlers.All(scriptHandler => scriptHandler.CanWrite());
            }
        }

        /// <summary>
        /// Decided from the privilege codes rather than from the handlers themselves.
        /// </summary>
        public bool CanSave
        {
            get
            {
                return CanSaveInternal();
            }
        }

        public bool CanLoad
        {
            get
            {
                return CanLoadInternal();
            }
        }

        public bool CanReset
        {
            get
            {
                return (_scriptHandlers.Count != 0) && _scriptHandlers.All(scriptHandler => scriptHandler.CanReset());
            }
        }

        /// <summary>
        /// Returns the internal list itself, so additions or removals by a caller change which
        /// handlers the facade drives.
        /// </summary>
        public List<IScriptDataHandler> ScriptHandlers
        {
            get
            {
                return _scriptHandlers;
            }
        }

        /// <summary>
        /// Setting Other makes every read completion go straight to ReadDone.
        /// </summary>
        public void Read()
        {
            _state = OperationState.Other;
            ReadInternal();
        }
        
        public void Write()
        {
            _state = OperationState.Other;

            // Takes the snapshot even for a plain write; with the state at Other the write
            // completion is only forwarded.
            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel)scriptHandler.Model.Clone());
            }

            WriteInternal();
        }

        public void Reset()
        {
            _state = OperationState.Other;
            ResetInternal();
        }

        /// <summary>
        /// First step of a chain: WritingBeforeVerify makes Feature_WriteDone start a read-back
        /// instead of forwarding the write result.
        /// </summary>
        public void WriteAndVerify()
        {
            _state = OperationState.WritingBeforeVerify;

            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel)scriptHandler.Model.Clone());
            }

            WriteInternal();
        }

        /// <summary>
        /// Snapshots the models as they are now and reads the device; VerifyInternal switches the
        /// state to ReadingBeforeVerify so the read completion is checked rather than forwarded.
        /// </summary>
        public void Verify()
        {
            _state = OperationState.Other;
            StoreWrittenViewModels();
            VerifyInternal();
        }

        /// <summary>
        /// An empty file handler list gives true because All holds when there is nothing to check.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            return _fileHandlers.All(fileHandler => fileHandler.IsDataValidForSaving());
        }

        private void StoreWrittenViewModels()
        {
            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel)scriptHandler.Model.Clone());
            }
        }

        /// <summary>
        /// Maps a feature id to its privilege code; a null result from the mapper throws
        /// InvalidOperationException with the unknown-privilege text.
        /// </summary>
        private void AddPrivilegeValueToFeaturesList(string featureId)
        {
            var privilegesFeature = FeatureMapper.FromFeatureId(featureId);
            if (privilegesFeature == (FeatureCode?)null)
            {
                throw new InvalidOperationException(DataHandlerStrings.UnknownFeaturePrivilege);
            }

            _privilegesFeatures.Add(privilegesFeature.Value);
        }

        /// <summary>
        /// All-or-nothing: if any handler cannot write, none writes and one error WriteDone is
        /// raised instead.
        /// </summary>
        private void WriteInternal()
        {
            if (CanWrite)
            {
                foreach (var scriptHandler in _scriptHandlers)
                {
                    scriptHandler.Write();
                }
            }
            else
            {
                WriteWithFile();
            }
        }

        private void VerifyInternal()
        {
            _state = OperationState.ReadingBeforeVerify;

            if (CanRead)
            {
                foreach (var scriptHandler in _scriptHandlers)
                {
                    scriptHandler.Read();
                }
            }
            else
            {
                // Reported as a ReadDone error labeled as a verify read, naming the handlers that
                // refuse to read.
                var resultEventArgs = new ResultEventArgs();
                resultEventArgs.FeatureName = _featureId;
                resultEventArgs.Message = string.Format(DataHandlerStrings.NoVerifyPrivilege, GetNamesOfUnreadableFeatures());
                resultEventArgs.Success = Success.Error;
                resultEventArgs.CommunicationAction = CommunicationAction.VerifyingReadFromDevice;

                OnReadDone(resultEventArgs);
            }
        }

        /// <summary>
        /// Shared by Read and by the read-back of WriteAndVerify; the refusal path reports through
        /// ReadDone or WriteDone depending on _state.
        /// </summary>
        private void ReadInternal()
        {
            if (CanRead)
            {
                foreach (var scriptHandler in _scriptHandlers)
                {
                    scriptHandler.Read();
                }
            }
            else
            {
                ReadWithFile();
            }
        }

        /// <summary>
        /// Resets through the script handlers only when every one can reset; otherwise a single
        /// error result names those that cannot.
        /// </summary>
        private void ResetInternal()
        {
            if (CanReset)
            {
                foreach (var scriptHandler in _scriptHandlers)
                {
                    scriptHandler.Reset();
                }
            }
            else
            {
                ResetWithFile();
            }
        }
        
        private void WriteWithFile()
        {
            var resultEventArgs = new ResultEventArgs();
            
            // Labels the refusal as part of write-and-verify when that chain started it, otherwise
            // as a plain write.
            resultEventArgs.CommunicationAction = _state == OperationState.WritingBeforeVerify
                                                  ? CommunicationAction.WritingVerificationToDevice
                                                  : CommunicationAction.WritingFeatureToDevice;
            
            resultEventArgs.FeatureName = _featureId;
            resultEventArgs.Success = Success.Error;
            resultEventArgs.Message = string.Format(DataHandlerStrings.NoWritePrivilege, GetNamesOfUnwritableFeatures());

            OnWriteDone(resultEventArgs);
        }

        private void ReadWithFile()
        {
            var resultEventArgs = new ResultEventArgs();

            resultEventArgs.FeatureName = _featureId;

            // During the read-back of WriteAndVerify the refusal is worded as a verify failure and
            // raised through WriteDone, since the caller is waiting for a write result; otherwise
            // it is a read refusal raised through ReadDone.
            var message = _state == OperationState.ReadingBeforeVerifyAfterWriting
                              ? DataHandlerStrings.NoVerifyPrivilege
                              : DataHandlerStrings.NoReadPrivilege;

            resultEventArgs.Message = string.Format(message, GetNamesOfUnreadableFeatures());
            resultEventArgs.Success = Success.Error;

            if (_state == OperationState.ReadingBeforeVerifyAfterWriting)
            {
                resultEventArgs.CommunicationAction = CommunicationAction.ReadingVerificationFromDevice;
                OnWriteDone(resultEventArgs);
            }
            else
            {
                resultEventArgs.CommunicationAction = CommunicationAction.ReadingFeatureFromDevice;
                OnReadDone(resultEventArgs);
            }
        }

        private void ResetWithFile()
        {
            var resultEventArgs = new ResultEventArgs();
            // A reset refusal is raised through WriteDone with the WritingVerificationToDevice
            // label.
            resultEventArgs.CommunicationAction = CommunicationAction.WritingVerificationToDevice;
            resultEventArgs.FeatureName = _featureId;
            resultEventArgs.Message = string.Format(DataHandlerStrings.NoResetPrivilege, GetNamesOfUnresettableFeatures());
            resultEventArgs.Success = Success.Error;

            OnWriteDone(resultEventArgs);
        }

        /// <summary>
        /// Collects the handlers that cannot write, joined with the localized delimiter, for the
        /// error message. For handlers A and B where only B is
        /// refused, the result is B's long name alone.
        /// </summary>
        private string GetNamesOfUnwritableFeatures()
        {
            var delimiter = DataHandlerStrings.Delimiter;
            var unwritableFeatures = _scriptHandlers.FindAll(l => l.CanWrite() == false);
            return string.Join(delimiter, unwritableFeatures.Select(l => l.FeatureLongName).ToArray());
        }

        /// <summary>
        /// Same pattern as GetNamesOfUnwritableFeatures: with handlers A, B and C where A and C
        /// cannot read, the result is A's and C's long names joined by the delimiter; if none
        /// refuse, the result is an empty string.
        /// </summary>
        private string GetNamesOfUnreadableFeatures()
        {
            var delimiter = DataHandlerStrings.Delimiter;
            var unreadableFeatures = _scriptHandlers.FindAll(l => l.CanRead() == false);
            return string.Join(delimiter, unreadableFeatures.Select(l => l.FeatureLongName).ToArray());
        }

        private string GetNamesOfUnresettableFeatures()
        {
            var delimiter = DataHandlerStrings.Delimiter;
            var unresettableFeatures = _scriptHandlers.FindAll(l => l.CanReset() == false);
            return string.Join(delimiter, unresettableFeatures.Select(l => l.FeatureLongName).ToArray());
        }

        /// <summary>
        /// Sets the state before ReadInternal because Feature_ReadDone and ReadWithFile decide
        /// their routing from it. On a failed result it returns to Other and forwards the result as
        /// a write completion.
        /// </summary>
        private void ReadFeature(ResultEventArgs resultEventArgs)
        {
            _state = OperationState.ReadingBeforeVerifyAfterWriting;

            if (resultEventArgs.Success == Success.OK || resultEventArgs.Success == Success.Warning)
            {
                ReadInternal();
            }
            else
            {
                _state = OperationState.Other;
                OnWriteDone(resultEventArgs);
            }
        }

        /// <summary>
        /// In either verify-read state, an OK or Warning read goes to VerifyWrittenViewModels with
        /// its action relabeled, and a failed read becomes an error WriteDone carrying the
        /// verify-read-failed text. Any other state forwards the result to ReadDone unchanged.
        /// </summary>
        private void Feature_ReadDone(object sender, ResultEventArgs resultEventArgs)
        {
            switch (_state)
            {
                case OperationState.ReadingBeforeVerifyAfterWriting:
                case OperationState.ReadingBeforeVerify:
                    resultEventArgs.CommunicationAction = _state == OperationState.ReadingBeforeVerifyAfterWriting
                                                          ? CommunicationAction.ReadingVerificationFromDevice
                                                          : CommunicationAction.VerifyingReadFromDevice;

                    if (resultEventArgs.Success == Success.OK || resultEventArgs.Success == Success.Warning)
                    {
                        VerifyWrittenViewModels(resultEventArgs);
                    }
                    else
                    {
                        resultEventArgs.Message = DataHandlerStrings.VerifyReadFailed;
                        resultEventArgs.Success = Success.Error;
                        OnWriteDone(resultEventArgs);
                    }

                    break;
                default:
                    OnReadDone(resultEventArgs);
                    break;
            }
        }

        /// <summary>
        /// Only WritingBeforeVerify is intercepted: OK or Warning starts the read-back, and
        /// anything else becomes an error WriteDone. In any other state, including after
        /// ReadFeature has switched it, a WriteDone from a handler is forwarded as it is.
        /// </summary>
        private void Feature_WriteDone(object sender, ResultEventArgs resultEventArgs)
        {
            switch (_state)
            {
                case OperationState.WritingBeforeVerify:
                    resultEventArgs.CommunicationAction = CommunicationAction.WritingVerificationToDevice;

                    if (resultEventArgs.Success == Success.OK || resultEventArgs.Success == Success.Warning)
                    {
                        ReadFeature(resultEventArgs);
                    }
                    else
                    {
                        resultEventArgs.Message = DataHandlerStrings.WriteBeforeVerifyFailed;
                        resultEventArgs.Success = Success.Error;
                        OnWriteDone(resultEventArgs);
                    }

                    break;
                default:
                    OnWriteDone(resultEventArgs);
                    break;
            }
        }

        private void Feature_HighLevelLogging(object sender, HighLevelLoggingEventArgs highLevelLoggingEventArgs)
        {
            OnHighLevelLogging(highLevelLoggingEventArgs);
        }

        private void Feature_ErrorMessage(object sender, ResultEventArgs resultEventArgs)
        {
            OnErrorMessage(resultEventArgs);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null invocation.
        /// </summary>
        private void OnReadDone(ResultEventArgs e)
        {
            var handler = ReadDone;

            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        private void OnWriteDone(ResultEventArgs e)
        {
            var handler = WriteDone;

            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        private void OnVerifyDone(ResultEventArgs e)
        {
            var handler = VerifyDone;

            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        private void OnHighLevelLogging(HighLevelLoggingEventArgs e)
        {
            var handler = HighLevelLogging;

            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        private void OnErrorMessage(ResultEventArgs e)
        {
            var handler = ErrorMessage;

            if (handler == null)
            {
                return;
            }

            handler(this, e);
        }

        private bool CanReadInternal()
        {
            return _privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanReadInternalAux);
        }

        private bool CanWriteInternal()
        {
            return _privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanWriteInternalAux);
        }

        private bool CanVerifyInternal()
        {
            return _privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanVerifyInternalAux);
        }

        private bool CanResetInternal()
        {
            return _privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanResetInternalAux);
        }

        /// <summary>
        /// True if every code allows Load, or else if every code allows LoadFromFile. A mix fails:
        /// codes X with Load only and Y with LoadFromFile only fail both checks and give false.
        /// </summary>
        private bool CanLoadInternal()
        {
            if (_privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanLoadInternalAux))
            {
                return true;
            }

            if (_privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanLoadFromFileInternalAux))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Every code must allow Save; an empty code list gives false.
        /// </summary>
        private bool CanSaveInternal()
        {
            return _privilegesFeatures.Count > 0 && _privilegesFeatures.All(CanSaveInternalAux);
        }

        private bool CanReadInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Read);
        }

        private bool CanWriteInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Write);
        }

        private bool CanVerifyInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Verify);
        }

        private bool CanResetInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Reset);
        }

        private bool CanLoadInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Load);
        }

        private bool CanLoadFromFileInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.LoadFromFile);
        }

        private bool CanSaveInternalAux(FeatureCode privilegesFeature)
        {
            return _privileges.IsOperationAllowedOnFeature(privilegesFeature, PrivilegeKind.Save);
        }

        /// <summary>
        /// States of the operation chain: Other forwards completions, WritingBeforeVerify marks the
        /// write of WriteAndVerify, ReadingBeforeVerifyAfterWriting marks its read-back, and
        /// ReadingBeforeVerify marks the read started by Verify.
        /// </summary>
        private enum OperationState
        {
            Other,

            ReadingBeforeVerifyAfterWriting,

            WritingBeforeVerify,

            ReadingBeforeVerify
        }
    }
}
