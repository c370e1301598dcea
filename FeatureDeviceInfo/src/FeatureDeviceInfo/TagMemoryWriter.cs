/*
 * Stores six text fields of a device in one application memory bank and reads them back for
 * display. Each node event handler starts an asynchronous read of one fixed span of the bank, and
 * the matching message handler decodes the returned bytes as ASCII and hands the text to a
 * row-adding method of the base class. Each change handler pads the new text to its span's width,
 * encodes it as ASCII and writes it between unlock and lock calls on that bank.
 */
using System;
using System.Text;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using DeviceLayerInterface;
using Utility;

namespace FeatureDeviceInfo
{
    class TagMemoryWriter : DeviceInfoScript
    {
        // The bank's number is given nowhere in this source tree; 2 is the first DALI bank free
        // for application data (0 and 1 are the standard ones).
        private const ushort BANK_APP = 2;

        public TagMemoryWriter(ICommunicationManager commManager)
          : base(commManager) { }

        /// <summary>
        /// Returns a new list holding only the application bank, the one bank that every read and
        /// write in this class addresses.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { BANK_APP };
        }

        protected override void OnNodeRefreshed(NetworkNode node)
        {
            // This reads 9 bytes from offset 4, matching the 9 bytes that OnDeviceModelChanged writes
            // there.
            ReadMemoryBank(BANK_APP, 4, 9, OnDeviceModelMessage, node);
        }

        protected override void OnDeviceModelChanged(string deviceModel, NetworkNode node)
        {
            // Padding brings short input up to the 9-byte span, so the write covers any older,
            // longer value: "AB" becomes "AB" followed by seven spaces. Input that is already 9 or
            // more characters long is left as it is.
            deviceModel = Pad(deviceModel, 9, ' ');
            byte[] dataBytes;
            // ASCII gives one byte per character, so the array is as long as the padded string.
            // Characters outside ASCII are encoded as '?'.
            dataBytes = Encoding.ASCII.GetBytes(deviceModel);
            // The write sits between unlocking and relocking the same bank, so every change ends
            // with a lock call on the bank, as in each of the change handlers here.
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 4, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }

        protected override void OnNodeSynced(NetworkNode node)
        {
            // The label is read once the node is synced, from offset 20, which is the span that
            // OnDeviceLabelChanged writes.
            ReadMemoryBank(BANK_APP, 20, 9, OnDeviceLabelMessage, node);
        }

        protected override void OnDeviceLabelChanged(string deviceLabel, NetworkNode node)
        {
            deviceLabel = Pad(deviceLabel, 9, ' ');
            byte[] dataBytes;
            dataBytes = Encoding.ASCII.GetBytes(deviceLabel);
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 20, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }


        protected override void OnNodeCommitted(NetworkNode node)
        {
            // This reads 12 bytes from offset 28, the same span that OnOrderCodeChanged fills.
            ReadMemoryBank(BANK_APP, 28, 12, OnOrderCodeMessage, node);
        }

        protected override void OnOrderCodeChanged(string orderCode, NetworkNode node)
        {
            // Unlike the other fields, the order code is padded with NUL bytes rather than spaces.
            // This gives 12 bytes for the 12-byte span that OnNodeCommitted reads back.
            orderCode = Pad(orderCode, 12, (char)0x00);
            byte[] dataBytes;
            dataBytes = Encoding.ASCII.GetBytes(orderCode);
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 28, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }

        protected override void OnNodeValidated(NetworkNode node)
        {
            // This reads 14 bytes from offset 46, the same span that OnLedRefBinChanged fills.
            ReadMemoryBank(BANK_APP, 46, 14, OnLedRefBinMessage, node);
        }

        protected override void OnLedRefBinChanged(string ledRefBinCode, NetworkNode node)
        {
            ledRefBinCode = Pad(ledRefBinCode, 14, ' ');
            byte[] dataBytes;
            dataBytes = Encoding.ASCII.GetBytes(ledRefBinCode);
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 46, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }

        protected override void OnNodeColorChanged(NetworkNode node)
        {
            // This reads 5 bytes from offset 60, the same span that OnLedColorChanged fills.
            ReadMemoryBank(BANK_APP, 60, 5, OnLedColorMessage, node);
        }

        protected override void OnLedColorChanged(string ledColorCode, NetworkNode node)
        {
            ledColorCode = Pad(ledColorCode, 5, ' ');
            byte[] dataBytes;
            dataBytes = Encoding.ASCII.GetBytes(ledColorCode);
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 60, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }

        protected override void OnNodeBinChanged(NetworkNode node)
        {
            // This reads 14 bytes from offset 64, the same span that OnLedBinChanged fills.
            ReadMemoryBank(BANK_APP, 64, 14, OnLedBinMessage, node);
        }

        protected override void OnLedBinChanged(string ledBinCode, NetworkNode node)
        {
            ledBinCode = Pad(ledBinCode, 14, ' ');
            byte[] dataBytes;
            dataBytes = Encoding.ASCII.GetBytes(ledBinCode);
            UnlockMemoryBank(BANK_APP, node);
            WriteMemoryBank(BANK_APP, 64, dataBytes, node);
            LockMemoryBank(BANK_APP, node);
        }


        #region Inputs complete (Asynchronous result)

        protected override void OnDeviceModelMessage(CommunicationMessage message)
        {
            string readDeviceModel = Encoding.ASCII.GetString(message.Data);
            // Trim removes NUL characters only, at both ends, so "AB\0\0" becomes "AB".
            readDeviceModel = readDeviceModel.Trim((char)0x00);
            AddDeviceModelRow(readDeviceModel);
        }

        protected override void OnDeviceLabelMessage(CommunicationMessage message)
        {
            string readDeviceLabel = Encoding.ASCII.GetString(message.Data);
            readDeviceLabel = readDeviceLabel.Trim((char)0x00);
            AddDeviceLabelRow(readDeviceLabel);
        }

        protected override void OnOrderCodeMessage(CommunicationMessage message)
        {
            string readOrderCode = Encoding.ASCII.GetString(message.Data);
            AddOrderCodeRow(readOrderCode);
        }

        protected override void OnLedRefBinMessage(CommunicationMessage message)
        {
            string readLedRefBinCode = Encoding.ASCII.GetString(message.Data);
            readLedRefBinCode = readLedRefBinCode.Trim((char)0x00);
            AddLedRefBinRow(readLedRefBinCode);
        }

        protected override void OnLedColorMessage(CommunicationMessage message)
        {
            string readLedColorCode = Encoding.ASCII.GetString(message.Data);
            readLedColorCode = readLedColorCode.Trim((char)0x00);
            AddLedColorRow(readLedColorCode);
        }

        protected override void OnLedBinMessage(CommunicationMessage message)
        {
            string readLedBinCode = Encoding.ASCII.GetString(message.Data);
            readLedBinCode = readLedBinCode.Trim((char)0x00);
            AddLedBinRow(readLedBinCode);
        }
        #endregion

        /// <summary>
        /// Returns inputStr right-padded with paddingChar to length characters, so Pad("R1", 5, '
        /// ') gives "R1   ". Strings of length or more come back unchanged, not cut. A null
        /// inputStr throws NullReferenceException at the Length check.
        /// </summary>
        private string Pad(string inputStr, int length, char paddingChar)
        {
            if (inputStr.Length < length)
            {
                inputStr = inputStr.PadRight(length, paddingChar);
            }
            return inputStr;
        }
    }
}
