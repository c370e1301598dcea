/*
 * Uses the same memory-bank layout as version 1 with room for 30 curves, so a read fetches 8 + 1 +
 * 30 × 4 = 129 bytes and parses 30 curve records.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    public class CctMultiChannelScriptV2 : CctMultiChannelScriptV1
    {
        public const string GET_CCT_SCRIPT_DATA_VERSION_2 = "GET_CCT_SCRIPT_DATA_VERSION_2";

        private const int NUMBER_MAX_CURVES = 30;

        public CctMultiChannelScriptV2(ICommunicationManager commManager) : base(commManager)
        {
        }

        public override int NumberMaxCurves => NUMBER_MAX_CURVES;
    }
}
