using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;


    /// <summary>
    /// Class containing the Lanralin features
    /// </summary>
    internal class LanralinFeatureNode : BankedMemoryDevice
    {
        #region Fields

        /// <summary>
        /// The last enabled flag read from the device
        /// </summary>
        private bool _enabledValue;

        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="commManager">The comm manager</param>
        public LanralinFeatureNode(ICommunicationManager commManager) :
            base(commManager)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Which memory banks do we use?
        /// </summary>
        /// <returns>List of memory banks</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // These are the banks this feature node reads and writes. The BRIRETEC reads in this class
            // use other banks.
            return new List<ushort>() {
                (ushort)ConstantTable.ol(6),
                (ushort)ConstantTable.ol(7),
            };
        }

        /// <summary>
        /// Read the enabled flag and the value
        /// </summary>
        /// <param name="node">the node</param>
        protected override void ReadInitialBanks(NetworkNode node)
        {
            // Both reads report to OnEnabledMessage. The enabled flag is requested first because
            // the value handler combines the value with the flag it stored. If the order is
            // reversed, the value is judged against the previous flag.
            ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), (byte)ConstantTable.ol(0), OnEnabledMessage, node);
            ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), OnEnabledMessage, node);
        }

        /// <summary>
        /// Read the value
        /// </summary>
        /// <param name="node">the node</param>
        protected override void _feedbackRequested(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), (byte)ConstantTable.ol(3), OnValueMessage, node);
        }

        /// <summary>
        /// Read the PWM settings
        /// </summary>
        /// <param name="node">the node</param>
        protected override void _updateAllFeatures(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), (byte)ConstantTable.ol(5), OnPwmMessage, node);
        }

        /// <summary>
        /// Called when the user changes the features enabled state
        /// </summary>
        /// <param name="enabled">the enabled value as specified by the user</param>
        /// <param name="node">the node</param>
        protected override void _featuresChanged(bool enabled, NetworkNode node)
        {
            bool enableValue = enabled;
            // The user's choice maps to one of two byte constants. The reader in OnEnabledMessage
            // treats only the first of them as enabled.
            byte data = (byte)(enableValue ? ConstantTable.ol(3) : ConstantTable.ol(1));
            // Every write is wrapped in unlock, write, lock on the same bank. The bank is left
            // locked even when only one byte changes.
            UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
            WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), new byte[] { data }, node);
            LockMemoryBank((ushort)ConstantTable.ol(7), node);
        }

        /// <summary>
        /// Write a new value
        /// </summary>
        /// <param name="value">the new value</param>
        /// <param name="node">the node</param>
        protected override void WriteUInt16Value(int value, NetworkNode node)
        {
            // Convert the new value to a byte array
            byte[] valueData = BitConverter.GetBytes(System.Convert.ToUInt16(value));
            // Make sure the bytes are in the right order
            if (BitConverter.IsLittleEndian == true)
                Array.Reverse(valueData);
            // prepare the data
            byte[] dataFrame = new byte[ConstantTable.ol(3)];
            // The bytes were reversed on little-endian hosts, so the value is sent
            // most-significant byte first whatever the host byte order.
            dataFrame[ConstantTable.ol(1)] = valueData[ConstantTable.ol(1)];
            dataFrame[ConstantTable.ol(0)] = valueData[ConstantTable.ol(0)];
            UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
            WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(9), dataFrame, node);
            LockMemoryBank((ushort)ConstantTable.ol(7), node);
        }

        /// <summary>
        /// Write the PWM settings
        /// </summary>
        /// <param name="featureEnabled">the PWM enabled flag</param>
        /// <param name="pwmWidthValue">the new pulse width</param>
        /// <param name="node">the node</param>
        protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
        {
            // Convert the period value to a byte array
            byte[] freqValueData = BitConverter.GetBytes(System.Convert.ToUInt16(ConstantTable.ol(4)));
            // Make sure the bytes are in the right order
            if (BitConverter.IsLittleEndian == false)
                Array.Reverse(freqValueData);
            // Convert the new pulse width to a byte array
            byte[] channelData = BitConverter.GetBytes(System.Convert.ToUInt16(pwmWidthValue));
            // Make sure the bytes are in the right order
            if (BitConverter.IsLittleEndian == false)
                Array.Reverse(channelData);
            // prepare the data
            byte[] dataFrame = new byte[ConstantTable.ol(5)];
            // The period and pulse-width bytes are reversed only on big-endian hosts. The frame
            // therefore carries these fields least-significant byte first, which is the opposite
            // order to the value in WriteUInt16Value.
            dataFrame[ConstantTable.ol(1)] = freqValueData[ConstantTable.ol(1)];
            dataFrame[ConstantTable.ol(0)] = freqValueData[ConstantTable.ol(0)];
            dataFrame[ConstantTable.ol(3)] = channelData[ConstantTable.ol(1)];
            // The enabled flag is packed into the same byte as the pulse width. It is set or
            // cleared with a mask, and OnPwmMessage strips it back out with the same clearing
            // mask.
            if (featureEnabled == true)
                dataFrame[ConstantTable.ol(10)] = (byte)(channelData[ConstantTable.ol(0)] | ConstantTable.ol(12));
            else
                dataFrame[ConstantTable.ol(10)] = (byte)(channelData[ConstantTable.ol(0)] & ConstantTable.ol(11));
            // The whole frame, with period, width and flag together, is written in one call so the
            // bank is unlocked only once.
            UnlockMemoryBank((ushort)ConstantTable.ol(6), node);
            WriteMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), dataFrame, node);
            LockMemoryBank((ushort)ConstantTable.ol(6), node);
        }

        #endregion

        #region Message Handlers

        /// <summary>
        /// Call-back for the enabled flag and the value
        /// </summary>
        /// <param name="message">the message</param>
        protected override void OnEnabledMessage(CommunicationMessage message)
        {
            // One callback serves two reads, so the bank and address decide which field the reply
            // holds. Replies from anywhere else are ignored.
            if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(8))
            {
                // Remember the enabled flag
                _enabledValue = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);
                return;
            }
            if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(9))
            {
                int value = (message.Data[ConstantTable.ol(1)] << 8) | message.Data[ConstantTable.ol(0)];
                // The feature is reported as enabled only when the stored flag is set and the
                // value differs from this constant. A set flag alone is not enough.
                bool features = _enabledValue && value != ConstantTable.ol(2);
                // Set the feature as enabled
                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(features);
            }
        }

        /// <summary>
        /// Call-back for the value
        /// </summary>
        /// <param name="message">the message</param>
        protected override void OnValueMessage(CommunicationMessage message)
        {
            // Make it a bit more readable
            byte[] data = message.Data;
            // Convert to UShort so we can play with it
            if (BitConverter.IsLittleEndian == true)
                Array.Reverse(data);
            // The reversal above works in place on the message buffer, so the offset is read from
            // the reversed bytes. Anything else using message.Data afterwards sees them reversed.
            int value = BitConverter.ToUInt16(data, ConstantTable.ol(1));
            // Set the value
            FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
        }

        /// <summary>
        /// Call-back for the PWM settings
        /// </summary>
        /// <param name="message">the message</param>
        protected override void OnPwmMessage(CommunicationMessage message)
        {
            // Make it a bit more readable
            byte[] data = message.Data;
            // Break down the message
            byte[] periodData = new byte[ConstantTable.ol(3)];
            periodData[ConstantTable.ol(1)] = data[ConstantTable.ol(1)];
            periodData[ConstantTable.ol(0)] = data[ConstantTable.ol(0)];
            byte[] widthData = new byte[ConstantTable.ol(3)];
            widthData[ConstantTable.ol(1)] = data[ConstantTable.ol(3)];
            widthData[ConstantTable.ol(0)] = data[ConstantTable.ol(10)];
            // Convert the message to a usable form
            if (BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(periodData);
                Array.Reverse(widthData);
            }
            // Convert to BitArray
            BitArray fieldStatus = new BitArray(widthData);
            // The enabled bit shares storage with the pulse width. It must be taken from the bit
            // array before the mask below clears it, or it would always read as off.
            bool pwmEnabled = fieldStatus[fieldStatus.Length - ConstantTable.ol(0)];
            // Strip the enabled bit from the pulse width
            widthData[ConstantTable.ol(0)] = (byte)(widthData[ConstantTable.ol(0)] & ConstantTable.ol(11));
            // Both fields are read as signed 16-bit values, unlike the unsigned value elsewhere in
            // this class.
            FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodData, ConstantTable.ol(1)));
            FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(widthData, ConstantTable.ol(1)));
            FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
        }

        #endregion

        #region Briretec

        /// <summary>
        /// Queue the reads of the BRIRETEC enabled state and the BRIRETEC value
        /// </summary>
        /// <param name="node">the node</param>
        internal void RefreshBriretecState(NetworkNode node)
        {
            FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
            // Each table is cleared before its read is queued. Only the fresh reply ends up in the
            // table, and no stale row from an earlier refresh remains.
            QueueAction(new Action(() => ReadBriretecEnabled(node)), FeatureSet.Lanralin.BriretecEnabled, (ReadWriteStatus)ConstantTable.ol(3), node);
            FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
            // This queues the same value read as RefreshBriretecValue, so a state refresh also
            // refreshes the value.
            QueueAction(new Action(() => ReadBriretecValueBank(node)), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantTable.ol(3), node);
        }

        /// <summary>
        /// Read the BRIRETEC enabled state
        /// </summary>
        /// <param name="node">the node</param>
        internal void ReadBriretecEnabled(NetworkNode node)
        {
            // Only one byte is requested, and the callback reads just the first byte of the reply.
            ReadMemoryBank((ushort)ConstantTable.ol(13), (byte)ConstantTable.ol(5), (byte)ConstantTable.ol(0), OnBriretecEnabledMessage, node);
        }

        /// <summary>
        /// Call-back for the BRIRETEC enabled state
        /// </summary>
        /// <param name="message">the message</param>
        internal void OnBriretecEnabledMessage(CommunicationMessage message)
        {
            byte x = message.Data[ConstantTable.ol(1)];
            // The state counts as enabled only when the byte equals this constant. Any other byte
            // is stored as disabled.
            FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(x == ConstantTable.ol(0));
        }

        /// <summary>
        /// Queue the read of the BRIRETEC value
        /// </summary>
        /// <param name="node">the node</param>
        internal void RefreshBriretecValue(NetworkNode node)
        {
            FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
            QueueAction(new Action(() => ReadBriretecValueBank(node)), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantTable.ol(3), node);
        }

        /// <summary>
        /// Read the BRIRETEC value
        /// </summary>
        /// <param name="node">the node</param>
        internal void ReadBriretecValueBank(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.ol(13), (byte)ConstantTable.ol(8), (byte)ConstantTable.ol(0), OnBriretecValueMessage, node);
        }

        /// <summary>
        /// Call-back for the BRIRETEC value
        /// </summary>
        /// <param name="message">the message</param>
        internal void OnBriretecValueMessage(CommunicationMessage message)
        {
            byte x = message.Data[ConstantTable.ol(1)];
            FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(x);
        }

        /// <summary>
        /// Queue the read of the BRIRETEC PWM enabled state
        /// </summary>
        /// <param name="node">the node</param>
        internal void RefreshBriretecPwmEnabled(NetworkNode node)
        {
            FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
            QueueAction(new Action(() => ReadBriretecPwmEnabledBank(node)), FeatureSet.Lanralin.BriretecPwmEnabled, (ReadWriteStatus)ConstantTable.ol(3), node);
        }

        /// <summary>
        /// Read the BRIRETEC PWM enabled state
        /// </summary>
        /// <param name="node">the node</param>
        internal void ReadBriretecPwmEnabledBank(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.ol(14), (byte)ConstantTable.ol(15), (byte)ConstantTable.ol(0), OnBriretecPwmEnabledMessage, node);
        }

        /// <summary>
        /// Call-back for the BRIRETEC PWM enabled state
        /// </summary>
        /// <param name="message">the message</param>
        internal void OnBriretecPwmEnabledMessage(CommunicationMessage message)
        {
            byte x = message.Data[ConstantTable.ol(1)];
            // The stored flag compares against a constant, but the follow-up decision below uses
            // any non-zero byte. The two can disagree for bytes other than these.
            bool features = message.Data[ConstantTable.ol(1)] == ConstantTable.ol(3);
            // Add the result
            FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(features);
            // Now read the BRIRETEC state
            if (x != 0)
                RefreshBriretecState(message.Node);
        }

        #endregion
    }
