using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.DataHandler;

namespace FeaturesHandler.DataHandler
{
    /// <summary>
    /// The handlers of a feature behind one front that checks the feature's privileges.
    /// </summary>
    public interface IFeatureDataHandlerFacade
    {
        event EventHandler<ResultEventArgs> ReadDone;

        event EventHandler<ResultEventArgs> WriteDone;

        event EventHandler<ResultEventArgs> VerifyDone;

        event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

        event EventHandler<ResultEventArgs> ErrorMessage;

        bool CanRead { get; }

        bool CanWrite { get; }

        bool CanSave { get; }

        bool CanLoad { get; }

        bool CanReset { get; }

        List<IScriptDataHandler> ScriptHandlers { get; }

        void Read();

        void Write();

        void Reset();

        void WriteAndVerify();

        void Verify();

        bool IsDataValidForSaving();

        /// <summary>
        /// Loads file data into the feature; false when it cannot be loaded.
        /// </summary>
        bool SetFeatureData(FeatureData data, bool ignorePrivileges);

        /// <summary>
        /// Collects the feature's data for saving; false when it cannot be saved.
        /// </summary>
        bool GetFeatureData(out IList<FeatureData> features);
    }
}
