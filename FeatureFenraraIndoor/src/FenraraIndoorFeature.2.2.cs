using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureFenraraIndoor;
using Utility;

partial class FenraraIndoorFeature
{
    // will take in a communciation message always as a response
    private void NtcRead_UpdateView(CommunicationMessage message)
    {
        // temporary array.
        List<NtcSetting> session = new List<NtcSetting>();
        // parse data out as bit array
        BitArray readData = new BitArray(message.Data);
        int index;

        // Bit positions map to _settingLookUp by index, so the table order must match the node's
        // bit layout.
        for (index = 0; index < ConstantLookup.Get(30); index++)
        {
            if (readData[index])
                session.Add(_settingLookUp[index]);
        }

        // only a single selected setting is taken, anything else falls back to the default
        NtcSetting setting = session.Count <= 1 && session.Any() ? session.First() : (NtcSetting)1;
        // Append setting to gridview
        FeatureData[FeatureSet.FenraraIndoor.SelectedNtcSetting].Rows.Add(new object[] { setting });
    }
}
