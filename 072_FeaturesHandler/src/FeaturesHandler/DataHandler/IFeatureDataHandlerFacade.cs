using System;
using System.Collections.Generic;
using FeatureGenerics;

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
    }
}
