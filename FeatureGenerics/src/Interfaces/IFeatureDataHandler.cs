using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureGenerics.Interfaces
{
    /// <summary>
    /// What the features handler drives on a feature's data handler: nodes, script, models, the
    /// read/write/reset calls and the state those calls leave behind.
    /// </summary>
    public interface IFeatureDataHandler
    {
        event EventHandler<ResultEventArgs> ErrorMessage;
        event EventHandler<FeatureEventArgs> FeatureDataReceived;
        event EventHandler<FeatureEventArgs> FeatureDataReset;
        event EventHandler<FeatureEventArgs> FeatureDataWritten;

        string FeatureId { get; }
        string FeatureLongName { get; }
        NetworkNode ReadNode { get; set; }
        NetworkNode WriteNode { get; set; }
        IFeatureScript Script { get; set; }
        FeatureViewModel Model { get; }
        FeatureViewModel TempModel { get; set; }
        List<ushort> FeatureMemoryBanks { get; }
        List<string> FeaturesPending { get; }
        bool RecoverableErrorDetectedDuringRead { get; set; }
        ReadWriteStatus State { get; set; }
        bool ReadWriteResult { get; set; }
        bool ActionResult { get; set; }
        string StatusMessage { get; set; }

        void SetActionResultStatus(bool result, string message);
        void InvokeErrorMessage(string message, string title = null);
        void HandleFeatureDataReceived(string featureName);
        void ReadEnabled();
        void ReadConfiguration();
        void WriteEnabled();
        void WriteConfiguration();
        void ResetConfiguration();
    }
}
