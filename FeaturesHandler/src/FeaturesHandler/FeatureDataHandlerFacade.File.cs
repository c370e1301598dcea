namespace FeaturesHandler
{
    using System.Collections.Generic;

    using FeatureGenerics;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.ViewModel;

    using FeaturesHandler.DataHandler;

    /// <summary>
    /// The file side of the facade: loading from and saving to feature data, and checking a
    /// read-back against the written settings.
    /// </summary>
    public partial class FeatureDataHandlerFacade
    {
        /// <summary>
        /// Loads the data into the model of the handler it belongs to. Without
        /// <paramref name="ignorePrivileges"/> the enabled state and the configuration are
        /// loaded only as far as the load privileges allow.
        /// </summary>
        /// <returns>False when the data cannot be loaded.</returns>
        public bool SetFeatureData(FeatureData data, bool ignorePrivileges)
        {
            for (int i = 0; i < _scriptHandlers.Count && i < _fileHandlers.Count; i++)
            {
                var scriptHandler = _scriptHandlers[i];
                var fileHandler = _fileHandlers[i];

                // With several handlers the data goes to the one of its feature.
                if (_scriptHandlers.Count > 1 && scriptHandler.FeatureId != data.FeatureId)
                {
                    continue;
                }

                if (fileHandler == null)
                {
                    return false;
                }

                var newModel = fileHandler.SetFeatureData(
                    data,
                    ignorePrivileges || scriptHandler.PrivilegesAllowLoadingEnabled(),
                    ignorePrivileges || scriptHandler.PrivilegesAllowLoadingConfiguration());
                if (newModel == null)
                {
                    return false;
                }

                scriptHandler.Model.Copy(newModel);
                scriptHandler.Model.Validate();
                scriptHandler.Model.InvokeViewModelChanged();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the data of every handler for saving, as far as the save privileges allow.
        /// </summary>
        /// <returns>False when the data of a handler cannot be got.</returns>
        public bool GetFeatureData(out IList<FeatureData> features)
        {
            features = new List<FeatureData>();
            if (_fileHandlers.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < _fileHandlers.Count; i++)
            {
                var fileHandler = _fileHandlers[i];
                if (fileHandler == null)
                {
                    return false;
                }

                bool allowSaving = i < _scriptHandlers.Count && _scriptHandlers[i].PrivilegesAllowSaving();
                var data = fileHandler.GetFeatureData(allowSaving);
                if (data == null)
                {
                    return false;
                }

                features.Add(data);
            }

            return true;
        }

        /// <summary>
        /// Compares the models read back with those stored before the write or verify, and ends
        /// the operation: a verified write with WriteDone, a verify with VerifyDone.
        /// </summary>
        private void VerifyWrittenViewModels(ResultEventArgs resultEventArgs)
        {
            bool equal = _writtenViewModels.Count == _scriptHandlers.Count;
            for (int i = 0; equal && i < _scriptHandlers.Count; i++)
            {
                equal = _writtenViewModels[i].Equals(_scriptHandlers[i].Model);
            }

            if (!equal)
            {
                resultEventArgs.Message = DataHandlerStrings.VerifyMismatch;
                resultEventArgs.Success = Success.Error;
            }

            var state = _state;
            _state = OperationState.Other;
            if (state == OperationState.ReadingBeforeVerifyAfterWriting)
            {
                OnWriteDone(resultEventArgs);
            }
            else
            {
                OnVerifyDone(resultEventArgs);
            }
        }
    }
}
