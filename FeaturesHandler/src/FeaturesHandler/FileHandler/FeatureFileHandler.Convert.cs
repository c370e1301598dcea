using System;
using System.Collections.Generic;

using DeviceLayerInterface;
using FeatureGenerics.FileHandler;

namespace FeaturesHandler.FileHandler
{
    public static partial class FeatureFileHandler
    {
        /// <summary>
        /// Brings the data of an older file up to the current save version; the warnings of the
        /// upgrade are returned in <paramref name="messages"/>. A version outside the supported
        /// range gives an InvalidOperationException.
        /// </summary>
        public static void ConvertFeatureData(SaveData data, bool ledOutdoor, IDevice device, ref List<string> messages)
        {
            // IsUnsupportedSaveVersion is true for a version inside the supported range.
            if (!SaveDataUpgrader.IsUnsupportedSaveVersion(data))
            {
                throw new InvalidOperationException($"Save data version {data.Version} is not supported.");
            }

            messages = new List<string>();
            SaveDataUpgrader.UpgradeSaveData(data, ledOutdoor, device, messages);
        }
    }
}
