/*
 * Reads and writes multi-channel CCT settings held in memory bank 0xC105 from address 4, with the
 * block size set by NumberMaxCurves so a subclass can change the curve count. ReadValuesData
 * requests the whole block and passes the reply to HandleValuesData. HandleValuesData splits the
 * reply into default values, a curve count and per-curve records in FeatureData tables.
 * WriteValuesData writes a caller-built byte array to the same bank between an unlock and a lock.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureCctMultiChannel
{
    public class CctMultiChannelScriptV1 : CctMultiChannelScript
    {
        public const string GET_CCT_SCRIPT_DATA_VERSION_1 = "GET_CCT_SCRIPT_DATA_VERSION_1";

        private const int NUMBER_MAX_CURVES = 10;

        private const ushort FEATURE_MB = 0xC105;

        private const byte START_ADDR = 4;
        private const int FIRST_BYTE_SHIFT = 8;

        private const int STEP_CCT_VALUE = 1;
        private const int STEP_WARM_PERCENTAGE = 2;
        private const int SET_COLD_PERCENTAGE = 3;

        private const int NUMBER_OF_BYTES_DEFAULT_VALUES = 8;
        private const int NUMBER_OF_BYTES_PER_CURVES_VALUES = 4;
        private const int NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE = 1;
        
        public CctMultiChannelScriptV1(ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// Virtual so a subclass can enlarge the block; both the read length and the parse loop
        /// derive from it.
        /// </summary>
        public virtual int NumberMaxCurves => NUMBER_MAX_CURVES;

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> {FEATURE_MB};
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            // 8 default bytes, 1 count byte and 4 bytes per curve: with 10 curves that is 49
            // bytes. Because of the byte cast, only counts up to 61 curves fit.
            byte bytesToRead = (byte)(NUMBER_OF_BYTES_DEFAULT_VALUES + NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE + (NumberMaxCurves * NUMBER_OF_BYTES_PER_CURVES_VALUES));
            ReadMemoryBank(FEATURE_MB, START_ADDR, bytesToRead , HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            // The bank is unlocked, written and locked in that order, so it is left locked
            // afterwards.
            UnlockMemoryBank(FEATURE_MB, node);
            WriteMemoryBank(FEATURE_MB, START_ADDR, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            // Index of the last byte read: with 10 curves, 40 + 8 = 48, the final byte of the
            // 49-byte reply.
            int endAddr = ((NumberMaxCurves * NUMBER_OF_BYTES_PER_CURVES_VALUES) + NUMBER_OF_BYTES_DEFAULT_VALUES);

            // Data[0] is the high byte, so bytes 0x12 and 0x34 give 0x1234.
            int firstDefault = (message.Data[0] << FIRST_BYTE_SHIFT) + message.Data[1];
            int secondDefault = (message.Data[2] << FIRST_BYTE_SHIFT) + message.Data[3];
            int thirdDefault = (message.Data[4] << FIRST_BYTE_SHIFT) + message.Data[5];
            int fourthDefault = message.Data[6];
            int fifthDefault = message.Data[7];
            FeatureData[FeatureSet.CctMultiChannel.DefaultValues].Rows.Add(firstDefault, secondDefault, thirdDefault, fourthDefault, fifthDefault);

            int numberOfCurves = message.Data[NUMBER_OF_BYTES_DEFAULT_VALUES];
            FeatureData[FeatureSet.CctMultiChannel.NumberOfCctCurves].Rows.Add(numberOfCurves);

            // Records start at byte 9 and step by 4; with 10 curves the address runs 9, 13, ...
            // 45, and that record ends at byte 48. Exactly NumberMaxCurves records are added,
            // whatever the stored curve count.
            for (int curveDataAddr = NUMBER_OF_BYTES_DEFAULT_VALUES + NUMBER_OF_BYTES_NUMBER_OF_CURVES_VALUE;
                 curveDataAddr <= endAddr;
                 curveDataAddr += NUMBER_OF_BYTES_PER_CURVES_VALUES)
            {
                int cctValue = (message.Data[curveDataAddr] << FIRST_BYTE_SHIFT) + message.Data[curveDataAddr + STEP_CCT_VALUE];
                int warmPer = message.Data[curveDataAddr + STEP_WARM_PERCENTAGE];
                int coldPer = message.Data[curveDataAddr + SET_COLD_PERCENTAGE];
                FeatureData[FeatureSet.CctMultiChannel.CurveRecords].Rows.Add(cctValue, warmPer, coldPer);
            }
        }
    }
}
