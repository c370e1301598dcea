using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;

namespace FeaturesHandler.MasterFeatureHandler
{
    /// <summary>
    /// Reads, writes and verifies a group of features of one device in the order the group needs.
    /// </summary>
    public interface IMasterFeatureHandler
    {
        List<IFeatureInfo> FeatureInfos { get; }

        event EventHandler<MasterFeatureHandlerResultEventArgs> ActionDone;

        void AddFeatureInfo(IFeatureInfo featureInfo);

        IFeatureInfo GetFeatureInfo(string featureId);

        void SetDataHandlerFacadeEvents(IFeatureInfo featureInfo, EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null, EventHandler<ResultEventArgs> errorMessageHandler = null);

        void RemoveDataHandlerFacadeEvents(IFeatureInfo featureInfo, EventHandler<HighLevelLoggingEventArgs> highLevelLoggingHandler = null, EventHandler<ResultEventArgs> errorMessageHandler = null);

        void HandleFeatureInfos(ReadWriteStatus status, bool recoveryExecuting, bool writeAndVerify, bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false);

        bool CanRead();

        bool CanWrite();

        bool CanReset();

        bool CanLoad();

        bool CanSave();
    }
}
