/*
 * Version 1 of the motor control script, bound to one memory bank. A read fetches 30 bytes from
 * address 4 and parses them as three 10-byte motor records. A write unlocks the bank, writes the
 * caller's raw bytes at address 4, and then locks it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureMotorControl
{
    public class MotorControlScriptV1 : MotorControlScript
    {
        private const ushort FEATURE_MB = 0xC703;
        private const int BYTES_PER_MOTOR = 10;
        private const int TOTAL_MOTORS = 3;
        private const byte START_ADDR = 4;
        /// <summary>
        /// 30 equals TOTAL_MOTORS times BYTES_PER_MOTOR, so a read covers exactly the three motor
        /// records.
        /// </summary>
        private const byte TOTAL_ADDR = 30;
        private const int ENABLE_POS = 0;
        private const int MIN_RANGE_POS = 1;
        private const int MAX_RANGE_POS = 3;
        private const int STEPS_POS = 5;
        private const int MIN_SPEED_POS = 7;
        private const int MAX_SPEED_POS = 8;
        private const int CUR_SPEED_POS = 9;
        /// <summary>
        /// Range values are stored shifted up by this amount: a stored 0 decodes to -32000, and a
        /// stored 65535 decodes to 33535.
        /// </summary>
        private const int RANGE_OFFSET = 32000;
        private const int FIRST_BYTE_SHIFT = 8;

        public MotorControlScriptV1(ICommunicationManager commManager)
            : base(commManager)
        {
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>
            {
                FEATURE_MB
            };
        }

        protected override void ReadValuesData(NetworkNode node)
        {
            ReadMemoryBank(FEATURE_MB, START_ADDR, TOTAL_ADDR, HandleValuesData, node);
        }

        protected override void WriteValuesData(byte[] values, NetworkNode node)
        {
            UnlockMemoryBank(FEATURE_MB, node);
            // The bytes go out unchanged, so the caller must encode the record layout, including
            // the range offset, that HandleValuesData decodes.
            WriteMemoryBank(FEATURE_MB, START_ADDR, values, node);
            LockMemoryBank(FEATURE_MB, node);
        }

        protected override void HandleValuesData(CommunicationMessage message)
        {
            // Motor i's record starts at byte i times 10; for example, motor 2 starts at byte 20,
            // and its steps are in bytes 25 and 26.
            for (int iMotor = 0; iMotor < TOTAL_MOTORS; iMotor++)
            {
                // Only a byte equal to exactly 1 counts as enabled; any other value reads as
                // false.
                bool enable = (message.Data[iMotor * BYTES_PER_MOTOR + ENABLE_POS] == 1);
                // Two-byte fields are high byte first: bytes 0x7D and 0x00 give 32000, which
                // becomes 0 after the offset.
                int minRange = (message.Data[iMotor * BYTES_PER_MOTOR + MIN_RANGE_POS] << FIRST_BYTE_SHIFT) + message.Data[iMotor * BYTES_PER_MOTOR + MIN_RANGE_POS + 1];
                int maxRange = (message.Data[iMotor * BYTES_PER_MOTOR + MAX_RANGE_POS] << FIRST_BYTE_SHIFT) + message.Data[iMotor * BYTES_PER_MOTOR + MAX_RANGE_POS + 1];

                minRange -= RANGE_OFFSET;
                maxRange -= RANGE_OFFSET;

                int steps = (message.Data[iMotor * BYTES_PER_MOTOR + STEPS_POS] << FIRST_BYTE_SHIFT) + message.Data[iMotor * BYTES_PER_MOTOR + STEPS_POS + 1];
                // Each speed is a single unsigned byte, so it lies in the range 0 to 255.
                int minSpeed = message.Data[iMotor * BYTES_PER_MOTOR + MIN_SPEED_POS];
                int maxSpeed = message.Data[iMotor * BYTES_PER_MOTOR + MAX_SPEED_POS];
                int curSpeed = message.Data[iMotor * BYTES_PER_MOTOR + CUR_SPEED_POS];

                // The array order must match the column order set up in the base constructor.
                FeatureData[FeatureSet.MotorControl.Values].Rows.Add(new object[] { enable, minRange, maxRange, steps, minSpeed, maxSpeed, curSpeed });
            }
        }
    }
}
