/*
 * Runs a remote software update on one network node through six memory banks. It reads update
 * parameters and update status, and writes commands that verify an image version, start a file
 * transfer, send packets and switch to the new image. Each public method clears its DataTable in
 * FeatureData and queues a lambda. When that lambda runs, a read passes a callback that decodes
 * the reply into one row of the same table. A write builds a payload starting with ACTIVATED_CMD
 * and writes it at offset 4, between unlock and lock calls on that bank. Nothing here orders the
 * steps; each call queues exactly one bank access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using SoftwareUpdateInterface;
using Utility;

namespace FeatureSoftwareUpdateDali
{
    /// <summary>
    /// Script class for software update feature.
    /// </summary>
    public class SoftwareUpdateDaliScript : FeatureScript, ISoftwareUpdateDaliScript
    {
        /// <summary>
        /// Memory bank ids used by this script. All six are returned by UsedMemoryBanks, and every
        /// read and write below places its payload at offset 4 within its bank.
        /// </summary>
        private const ushort MB_SW_UPDATE_PARAMETERS = 36352;
        private const byte UPDATE_PARAMS_DATA_ADDR = 4;
        /// <summary>
        /// Seven bytes in this order: packet size, wait between packets, wait after switch, then
        /// the four UU type bytes, as OnReadUpdateParams unpacks them.
        /// </summary>
        private const byte UPDATE_PARAMS_DATA_LENGTH = 7;
        private const ushort MB_VERIFY_SW_IMAGE_COMMAND = 35072;
        private const byte SW_IMAGE_DATA_ADDR = 4;
        private const ushort MB_SW_UPDATE_STATUS = 36096;
        private const byte STATUS_ADDR = 4;
        /// <summary>
        /// STATUS_LENGTH covers only the status and last-command bytes. STATUS_COMPLETE_LENGTH is
        /// the nine-byte fixed header of the update status bank, after which the per-packet bitmap
        /// begins.
        /// </summary>
        private const byte STATUS_LENGTH = 2;
        private const byte STATUS_COMPLETE_LENGTH = 9;
        private const ushort MB_TRANSFER_FILE_COMMAND = 35328;
        private const byte TRANSFER_FILE_START_ADDR = 4;
        private const byte TRANSFER_FILE_MODE_NEW_CMD = 0;
        /// <summary>
        /// Leading byte of every write payload built in this class.
        /// </summary>
        private const byte ACTIVATED_CMD = 1;
        private const ushort MB_TRANSFER_PACKET_COMMAND = 35584;
        private const byte TRANSFER_PACKET_START_ADDR = 4;
        private const ushort MB_SWITCH_TO_NEW_IMAGE_COMMAND = 35840;
        private const byte IMAGE_START_ADDR = 4;
        /// <summary>
        /// Zero is the default for every decoded field when a read does not return Ok. Like
        /// STATUS_MISSING_PACKET, it is also a status value that makes OnReadUpdateStatus copy the
        /// packet bitmap.
        /// </summary>
        private const byte STATUS_NONE = 0;
        private const byte STATUS_MISSING_PACKET = 42;
        private const byte BITS_IN_BYTE = 8;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commManager">Communication manager.</param>
        public SoftwareUpdateDaliScript(ICommunicationManager commManager) : base(commManager)
        {
            // Builds seven tables keyed by name in FeatureData. Each callback adds rows as
            // positional object arrays, so a table's column order must match the array its
            // callback builds; reordering columns means reordering those arrays too.
            DataTable newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.UpdateParameters);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.PacketSize, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.WaitTimeBetweenPackets, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.WaitTimeAfterSwitch, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.UuType, typeof(byte[]));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.UpdateParameters, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.ProductId, typeof(int));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.HwVersion, typeof(int));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.SwVersion, typeof(int));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.StatusRegister);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.Status, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.LastPerformedCommand, typeof(byte));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.StatusRegister, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.TransferFile);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.FileId, typeof(byte[]));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.NumberOfPackets, typeof(byte[]));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.TransferFile, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.TransferPacket);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.FileId, typeof(byte[]));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.PacketId, typeof(byte[]));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.Crc, typeof(byte[]));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.Data, typeof(byte[]));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.TransferPacket, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.UpdateStatus);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.Status, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.LastPerformedCommand, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.FileTransferComplete, typeof(byte));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.FileId, typeof(byte[]));
            // Typed ushort because OnReadUpdateStatus stores the decoded count rather than its two
            // raw bytes.
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.NumberOfPackets, typeof(ushort));
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.PacketStatusBytes, typeof(byte[]));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.UpdateStatus, newTable);

            newTable = new DataTable(FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage);
            newTable.Columns.Add(FeatureSet.RemoteSoftwareUpdate.FileId, typeof(byte[]));
            FeatureData.Add(FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage, newTable);
        }

        /// <summary>
        /// Reads update parameters.
        /// </summary>
        /// <param name="node">Target node.</param>
        public void ReadUpdateParams(NetworkNode node)
        {
            // Clearing before queueing means the table ends up holding only the row added by this
            // read's callback. Until that callback runs, anyone reading the table sees it empty.
            FeatureData[FeatureSet.RemoteSoftwareUpdate.UpdateParameters].Clear();
            Action readMethod = () => ReadUpdateParamsMemoryBank(node);
            // The lambda captures node, and no bank access happens until the queued action is
            // invoked.
            QueueAction(readMethod, FeatureSet.RemoteSoftwareUpdate.UpdateParameters, ReadWriteStatus.Read, node);
        }
        
        /// <summary>
        /// Reads status register.
        /// </summary>
        /// <param name="node">Target node.</param>
        public void ReadStatusRegister(NetworkNode node)
        {
            // Same pattern as ReadUpdateParams: after the queued read completes, the table holds
            // one row with status and last command.
            FeatureData[FeatureSet.RemoteSoftwareUpdate.StatusRegister].Clear();
            Action readMethod = () => ReadStatusRegisterMemoryBank(node);
            QueueAction(readMethod, FeatureSet.RemoteSoftwareUpdate.StatusRegister, ReadWriteStatus.Read, node);
        }
        
        /// <summary>
        /// Reads update status.
        /// </summary>
        /// <param name="node">Target node.</param>
        /// <param name="numberOfPackets">Number of packets.</param>
        public void ReadUpdateStatus(NetworkNode node, ushort numberOfPackets)
        {
            FeatureData[FeatureSet.RemoteSoftwareUpdate.UpdateStatus].Clear();
            // numberOfPackets only sets how many bytes are read so the packet bitmap fits. The
            // decoder relies on the packet count the device reports in its header, not on this
            // argument.
            Action readMethod = () => ReadMemoryBank(node, numberOfPackets);
            QueueAction(readMethod, FeatureSet.RemoteSoftwareUpdate.UpdateStatus, ReadWriteStatus.Read, node);
        }
        
        /// <summary>
        /// Writes SW image version.
        /// </summary>
        /// <param name="node">Target node.</param>
        /// <param name="uuType">UU type.</param>
        /// <param name="hwVersion">HW version.</param>
        /// <param name="swVersion">SW version.</param>
        public void WriteSwImageVersion(NetworkNode node, byte[] uuType, byte[] hwVersion, byte[] swVersion)
        {
            FeatureData[FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand].Clear();
            // The three version arrays are concatenated exactly as given, with no byte reordering,
            // so callers must pass them already in the device's byte order.
            Action writeMethod = () => WriteMemoryBank(uuType, hwVersion, swVersion, node);
            QueueAction(writeMethod, FeatureSet.RemoteSoftwareUpdate.VerifySwImageCommand, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Writes transfer file.
        /// </summary>
        /// <param name="node">Target node.</param>
        /// <param name="numberOfPackets">number of packets.</param>
        /// <param name="fileId">File id.</param>
        public void WriteTransferFile(NetworkNode node, ushort numberOfPackets, byte[] fileId)
        {
            FeatureData[FeatureSet.RemoteSoftwareUpdate.TransferFile].Clear();
            // The count is reordered inside the queued write, while fileId bytes are sent as
            // passed.
            Action writeMethod = () => WriteMemoryBank(numberOfPackets, fileId, node);
            QueueAction(writeMethod, FeatureSet.RemoteSoftwareUpdate.TransferFile, ReadWriteStatus.Write, node);
        }
        
        /// <summary>
        /// Writes transfer packet.
        /// </summary>
        /// <param name="node">Target node.</param>
        /// <param name="packetId">Packet id.</param>
        /// <param name="data">Packet data.</param>
        /// <param name="crc">Packet CRC.</param>
        /// <param name="fileId">File id.</param>
        public void WriteTransferPacket(NetworkNode node, ushort packetId, byte[] data, ushort crc, byte[] fileId)
        {
            FeatureData[FeatureSet.RemoteSoftwareUpdate.TransferPacket].Clear();
            // Arguments are captured now and packed when the action runs; the caller's data array
            // is not modified, because Concat builds a new array.
            Action writeMethod = () => WriteMemoryBank(packetId, data, crc, fileId, node);
            QueueAction(writeMethod, FeatureSet.RemoteSoftwareUpdate.TransferPacket, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Writes switch to new image command.
        /// </summary>
        /// <param name="node">Target node.</param>
        /// <param name="fileId">File id.</param>
        public void WriteSwitchToNewImage(NetworkNode node, byte[] fileId)
        {
            FeatureData[FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage].Clear();
            // Sends the switch command for the given file id; nothing is read back here.
            Action writeMethod = () => WriteMemoryBank(fileId, node);
            QueueAction(writeMethod, FeatureSet.RemoteSoftwareUpdate.SwitchToNewImage, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Method gets all used banks for script.
        /// </summary>
        /// <returns>All used banks for script.</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // One entry per MB_ bank constant; keep this list in step if a bank is added.
            List<ushort> usedBanks = new List<ushort>() { MB_SW_UPDATE_PARAMETERS, MB_VERIFY_SW_IMAGE_COMMAND,
                MB_TRANSFER_PACKET_COMMAND, MB_TRANSFER_FILE_COMMAND, MB_SWITCH_TO_NEW_IMAGE_COMMAND, MB_SW_UPDATE_STATUS };
            return usedBanks;
        }

        #region private methods

        private void ReadUpdateParamsMemoryBank(NetworkNode node)
        {
            // Reads seven bytes at offset 4 and hands the reply to OnReadUpdateParams.
            ReadMemoryBank(MB_SW_UPDATE_PARAMETERS, UPDATE_PARAMS_DATA_ADDR, UPDATE_PARAMS_DATA_LENGTH, OnReadUpdateParams, node);
        }

        private void ReadStatusRegisterMemoryBank(NetworkNode node)
        {
            // Reads only the first two status bytes, without the rest of the header or the bitmap,
            // and decodes them in OnReadStatusRegister.
            ReadMemoryBank(MB_SW_UPDATE_STATUS, STATUS_ADDR, STATUS_LENGTH, OnReadStatusRegister, node);
        }

        private void ReadMemoryBank(NetworkNode node, ushort numberOfPackets)
        {
            // Status read length is one bit per packet rounded up, plus the nine fixed header
            // bytes. Example: 20 packets gives ceil(20 / 8 + 9) = ceil(11.5) = 12 bytes. The
            // length is capped at 255, the largest value the byte counter can hold.
            byte bytesToRead = (byte)Math.Min(Math.Ceiling(numberOfPackets / new decimal(BITS_IN_BYTE) + new decimal(STATUS_COMPLETE_LENGTH)), byte.MaxValue);
            // Same bank and offset as the status register read, but long enough to include the
            // header and the bitmap.
            ReadMemoryBank(MB_SW_UPDATE_STATUS, STATUS_ADDR, bytesToRead, OnReadUpdateStatus, node);
        }

        /// <summary>
        /// Payload example: with a four-byte uuType and two-byte versions the bytes are 1, uuType,
        /// hwVersion, swVersion, 9 bytes in total, written at offset 4.
        /// </summary>
        private void WriteMemoryBank(byte[] uuType, byte[] hwVersion, byte[] swVersion, NetworkNode node)
        {
            byte[] data = { ACTIVATED_CMD };
            // The write sits between an unlock and a lock on the same bank; any added write step
            // belongs between them.
            UnlockMemoryBank(MB_VERIFY_SW_IMAGE_COMMAND, node);
            data = data.Concat(uuType).Concat(hwVersion).Concat(swVersion).ToArray();
            WriteMemoryBank(MB_VERIFY_SW_IMAGE_COMMAND, SW_IMAGE_DATA_ADDR, data, node);
            LockMemoryBank(MB_VERIFY_SW_IMAGE_COMMAND, node);
        }

        private void WriteMemoryBank(ushort numberOfPackets, byte[] fileId, NetworkNode node)
        {
            byte[] data = { ACTIVATED_CMD };
            byte[] mode = { TRANSFER_FILE_MODE_NEW_CMD };
            byte[] numberOfPacketsBytes = BitConverter.GetBytes(numberOfPackets);
            // On a little-endian host, GetBytes puts the low byte first, so reversing sends the
            // count most significant byte first: 300 (0x012C) becomes 01 2C. OnReadUpdateStatus
            // reads the count back in that order from Data[7] and Data[8].
            Array.Reverse(numberOfPacketsBytes);
            UnlockMemoryBank(MB_TRANSFER_FILE_COMMAND, node);
            // Layout: 1, file id, count high byte, count low byte, mode 0. With a four-byte file
            // id this is 8 bytes.
            data = data.Concat(fileId).Concat(numberOfPacketsBytes).Concat(mode).ToArray();
            WriteMemoryBank(MB_TRANSFER_FILE_COMMAND, TRANSFER_FILE_START_ADDR, data, node);
            LockMemoryBank(MB_TRANSFER_FILE_COMMAND, node);
        }

        private void WriteMemoryBank(ushort packetId, byte[] data, ushort crc, byte[] fileId, NetworkNode node)
        {
            byte[] command = { ACTIVATED_CMD };
            byte[] packetIdBytes = BitConverter.GetBytes(packetId);
            // Same reversal as the transfer file count. On a little-endian host, packet id 5
            // becomes 00 05 and CRC 0xBEEF becomes BE EF.
            Array.Reverse(packetIdBytes);
            byte[] crcBytes = BitConverter.GetBytes(crc);
            Array.Reverse(crcBytes);
            UnlockMemoryBank(MB_TRANSFER_PACKET_COMMAND, node);

            // Layout: 1, file id, packet id (2 bytes), CRC (2 bytes), then the packet data. With a
            // four-byte id the header before the data is 9 bytes.
            data = command.Concat(fileId).Concat(packetIdBytes).Concat(crcBytes).Concat(data).ToArray();
            WriteMemoryBank(MB_TRANSFER_PACKET_COMMAND, TRANSFER_PACKET_START_ADDR, data, node);
            LockMemoryBank(MB_TRANSFER_PACKET_COMMAND, node);
        }

        private void WriteMemoryBank(byte[] fileId, NetworkNode node)
        {
            byte[] data = { ACTIVATED_CMD };
            UnlockMemoryBank(MB_SWITCH_TO_NEW_IMAGE_COMMAND, node);
            // Payload is the command byte followed by the file id only.
            data = data.Concat(fileId).ToArray();
            WriteMemoryBank(MB_SWITCH_TO_NEW_IMAGE_COMMAND, IMAGE_START_ADDR, data, node);
            LockMemoryBank(MB_SWITCH_TO_NEW_IMAGE_COMMAND, node);
        }

        /// <summary>
        /// Decodes the update parameter reply into one row of UpdateParameters.
        /// </summary>
        private void OnReadUpdateParams(CommunicationMessage message)
        {
            byte packetSize = STATUS_NONE, waitTimeBetweenPackets = STATUS_NONE,
                waitTimeAfterSwitch = STATUS_NONE;
            byte[] uuType = new byte[4];
            // Any result other than Ok skips decoding, but the row is still added with zeros and a
            // zeroed four-byte uuType. A zero packet size in the table may therefore mean a failed
            // read.
            switch (message.Result)
            {
                case Result.Ok:
                    // Data index maps directly to the field: 0 to 2 are the single-byte settings,
                    // and 3 to 6 fill uuType in received order.
                    for (byte i = 0; i < UPDATE_PARAMS_DATA_LENGTH; ++i)
                    {
                        switch (i)
                        {
                            case 0:
                                packetSize = message.Data[i];
                                break;
                            case 1:
                                waitTimeBetweenPackets = message.Data[i];
                                break;
                            case 2:
                                waitTimeAfterSwitch = message.Data[i];
                                break;
                            case 3:
                                uuType[0] = message.Data[i];
                                break;
                            case 4:
                                uuType[1] = message.Data[i];
                                break;
                            case 5:
                                uuType[2] = message.Data[i];
                                break;
                            case 6:
                                uuType[3] = message.Data[i];
                                break;
                        }
                    }
                    break;
            }
            FeatureData[FeatureSet.RemoteSoftwareUpdate.UpdateParameters].Rows.Add(
                new object[] { packetSize, waitTimeBetweenPackets, waitTimeAfterSwitch, uuType });
        }

        private void OnReadStatusRegister(CommunicationMessage message)
        {
            byte status = STATUS_NONE, command = STATUS_NONE;
            // On any result other than Ok, the added row is (0, 0).
            switch (message.Result)
            {
                case Result.Ok:
                    status = message.Data[0];
                    command = message.Data[1];
                    break;
            }
            FeatureData[FeatureSet.RemoteSoftwareUpdate.StatusRegister].Rows.Add(
                new object[] { status, command });
        }

        private void OnReadUpdateStatus(CommunicationMessage message)
        {
            // Defaults kept when the read is not Ok: zeros, a four-byte zero file id and a
            // one-byte zero bitmap.
            byte status = STATUS_NONE, lastPerformedCommand = STATUS_NONE, fileTransferComplete = STATUS_NONE;
            byte[] fileId = new byte[4];
            ushort numberOfPackets = STATUS_NONE;
            byte[] packetStatusBytes = new byte[1];

            switch (message.Result)
            {
                case Result.Ok:
                    // Header layout: 0 status, 1 last command, 2 transfer-complete flag, 3 to 6
                    // file id, 7 to 8 packet count with the most significant byte first.
                    status = message.Data[0];
                    lastPerformedCommand = message.Data[1];
                    fileTransferComplete = message.Data[2];
                    fileId[0] = message.Data[3];
                    fileId[1] = message.Data[4];
                    fileId[2] = message.Data[5];
                    fileId[3] = message.Data[6];
                    // Example: Data[7] = 0x01 and Data[8] = 0x2C give 256 + 44 = 300 packets.
                    numberOfPackets = (ushort)((message.Data[7] << BITS_IN_BYTE) + message.Data[8]);
                    // The bitmap is copied only when status is 0 or 42. For any other status the
                    // row keeps the one-byte zero array.
                    if (status == STATUS_NONE || status == STATUS_MISSING_PACKET)
                    {
                        // One bit per packet, rounded up. For 300 packets, ceil(37.5) = 38 bytes,
                        // copied from Data[9] through Data[46]. Counts above 2040 need more than
                        // 255 bytes; bytesToCopy then becomes 0 and the stored bitmap is empty.
                        int numberOfBytes = (int)Math.Ceiling((decimal)numberOfPackets / BITS_IN_BYTE);
                        byte bytesToCopy = numberOfBytes > byte.MaxValue ? STATUS_NONE : (byte)numberOfBytes;
                        packetStatusBytes = new byte[bytesToCopy];
                        for (int index = 0; index < bytesToCopy; ++index)
                        {
                            packetStatusBytes[index] = message.Data[index + STATUS_COMPLETE_LENGTH];
                        }
                    }
                    break;
            }
            // Values are in the same order as the UpdateStatus columns declared in the
            // constructor.
            FeatureData[FeatureSet.RemoteSoftwareUpdate.UpdateStatus].Rows.Add(
                new object[] { status, lastPerformedCommand, fileTransferComplete, fileId, numberOfPackets, packetStatusBytes });
        }
        #endregion
    }
}
