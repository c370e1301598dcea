/*
 * Runs the Art-Net firmware update phases: writing the update mode to devices, setting firmware
 * passwords, reading device configurations and streaming firmware packets. Each phase subscribes a
 * handler to a data-handler script event, issues a write or read for one device or packet, and
 * blocks on _waitPulse before reporting progress and moving on. Cancellation is checked after each
 * step. Each phase then unsubscribes and calls ContinueUpdate. The flag
 * _startTransferPacketsCurrentRunningModeIncreased is cleared by ReadDeviceConfigurations and set
 * after a transfer, so device mode counters advance once per transfer cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureSoftwareUpdateArtNet;
using SecurityInterface;
using SoftwareUpdateInterface;
using Utility;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Packets are sliced with the first device's UpdateParams, but each write goes to
        /// ViewModel.DeviceInProgress.
        /// </summary>
        private void TransferPacketsToDevices(List<IUpdateDevice> devices,
            byte[] data, ProgrammingState programmingState, byte[] missingPacketIds)
        {
            using (var dev = devices.GetEnumerator())
            {
                while (dev.MoveNext())
                {
                    var device = dev.Current;

                    // A second call before ReadDeviceConfigurations clears the flag leaves the
                    // mode counters unchanged.
                    if (_startTransferPacketsCurrentRunningModeIncreased == false)
                    {
                        device.CurrentRunningUpdateMode++;
                    }
                }
            }

            var firstDevice = devices.First();

            BitArray receivedPacketIdBitArray = null;
            if (programmingState == ProgrammingState.Resume)
            {
                // Bits are indexed from the least significant bit of the first byte, and a set bit
                // means the packet is skipped (see the check below). For example, a single byte
                // 0x05 sets bits 0 and 2, so packets 0 and 2 are not resent.
                receivedPacketIdBitArray = new BitArray(missingPacketIds.ToArray());
            }
            _dataHandler.Script.FeatureWritten += OnFeatureSetCompleted;

            switch (programmingState)
            {
                case ProgrammingState.Resume:
                    {
                        // Progress length is the number of clear bits in the whole array; the byte
                        // 0x05 gives 8 bits, 2 set, so 6.
                        var length = receivedPacketIdBitArray.Cast<bool>().Count(bit => bit == false);
                        InitializeUpdate(length);
                        break;
                    }
                default:
                    {
                        InitializeUpdate(firstDevice.UpdateParams.CalculatedNumberOfPackets);
                        break;
                    }
            }

            for (ushort i = 0; i < firstDevice.UpdateParams.CalculatedNumberOfPackets; i++)
            {
                if (receivedPacketIdBitArray != null)
                {
                    // On resume, packet ids past the end of the bitmap are never sent, and the
                    // loop ends there.
                    if (i >= receivedPacketIdBitArray.Length)
                    {
                        break;
                    }
                    if (receivedPacketIdBitArray.Get(i))
                    {
                        continue;
                    }
                }
                TransferPacket(i, data, firstDevice);
                // The packet already written has completed its wait before cancellation is
                // checked.
                if (IsUpdateCancelled(_cancellationToken))
                {
                    break;
                }
            }

            // Reached on both normal completion and cancellation, so the handler is always removed
            // before ContinueUpdate.
            _startTransferPacketsCurrentRunningModeIncreased = true;
            _dataHandler.Script.FeatureWritten -= OnFeatureSetCompleted;
            ContinueUpdate();
        }

        private void TransferPacket(ushort packetId, byte[] data, IUpdateDevice device)
        {
            // The last packet may be short. With PacketSize 256 and 600 data bytes, packet 2 has
            // 512+256=768>600, so bytesToCopy is 88 and bytes 88 to 255 stay zero.
            var bytesToCopy = device.UpdateParams.PacketSize;
            var dataPacket = new byte[device.UpdateParams.PacketSize];
            {
                if (packetId * device.UpdateParams.PacketSize +
                    device.UpdateParams.PacketSize > data.Length)
                {
                    bytesToCopy = (ushort)(data.Length - packetId * device.UpdateParams.PacketSize);
                }

                Array.Copy(data, packetId * device.UpdateParams.PacketSize,
                    dataPacket,
                    0, bytesToCopy);
            }

            // The CRC covers the whole zero-padded packet, not only the copied bytes.
            var crc = Calculation.Calculate16BitCrc(dataPacket);

            // Packet fields are set only on an Art-Net device, but the configuration write happens
            // either way.
            if (ViewModel.DeviceInProgress is ISoftwareUpdateArtNetDevice device1)
            {
                device1.PacketId = packetId;
                device1.TransferDataBytes = dataPacket;
                device1.Crc = crc;
            }
            {
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateInProgress;
                _dataHandler.WriteConfiguration();
            }
            // The next packet is not built until _waitPulse is released.
            _waitPulse.Wait();
            ReportProgress();
        }

        private void ReadDeviceConfigurations(List<IUpdateDevice> devices)
        {
            // Clearing the flag lets the next TransferPacketsToDevices advance each device's mode
            // again.
            _startTransferPacketsCurrentRunningModeIncreased = false;

            InitializeUpdate(devices.Count);
            _dataHandler.Script.FeatureReceived += HandleUpdateStatusFeature;
            // Cast throws InvalidCastException when it reaches a device that does not implement
            // ISoftwareUpdateArtNetDevice.
            foreach (ISoftwareUpdateArtNetDevice device in devices.Cast<ISoftwareUpdateArtNetDevice>())
            {
                device.CurrentRunningUpdateMode++;
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateSent;
                _dataHandler.ReadConfiguration();
                _waitPulse.Wait();
                ReportProgress();
                if (IsUpdateCancelled(_cancellationToken))
                {
                    break;
                }
            }

            _dataHandler.Script.FeatureReceived -= HandleUpdateStatusFeature;
            ContinueUpdate();
        }

        private void ProcessDeviceUpdates(List<IUpdateDevice> devices)
        {
            InitializeUpdate(devices.Count);
            ViewModel.SoftwareUpdateState = SoftwareUpdateState.PreparingUpdate;
            _dataHandler.WriteConfiguration();
            // WaitTimeAfterSwitch is multiplied into milliseconds, so 5 blocks the thread for 5000
            // ms. Only the first device's value is used.
            Thread.Sleep(devices.First().UpdateParams.WaitTimeAfterSwitch * 1000);
            _orpStrategy.PasswordSet += HandleOemProtectionFailure;
            _dataHandler.Script.FeatureReceived += OnStatusRegisterChanged;
            foreach (ISoftwareUpdateArtNetDevice device in devices.Cast<ISoftwareUpdateArtNetDevice>())
            {
                device.CurrentRunningUpdateMode++;
                ViewModel.DeviceInProgress = device;
                SetFirmwarePassword();
                _waitPulse.Wait();
                ReportProgress();
                if (IsUpdateCancelled(_cancellationToken))
                {
                    break;
                }
            }

            _dataHandler.Script.FeatureReceived -= OnStatusRegisterChanged;
            _orpStrategy.PasswordSet -= HandleOemProtectionFailure;
            ContinueUpdate();
        }

        /// <summary>
        /// Returns false when not cancelled; otherwise it marks devices Aborted, stops
        /// communication and returns true.
        /// </summary>
        private bool RunUnlessCancelled(CancellationToken cancellationToken, IEnumerable<IUpdateDevice> devices)
        {
            var stop = IsUpdateCancelled(cancellationToken);
            if (!stop)
            {
                return false;
            }
            StopUpdateProcess(devices);
            return true;
        }

        private void StopUpdateProcess(IEnumerable<IUpdateDevice> devices)
        {
            SetDevicesUpdateState(devices, UpdateProcessState.Aborted);
            CommunicationManager.Instance.GetCommunicationHandler(CommType.UPDATE).AbortCommunication();
        }

        /// <summary>
        /// Differs from StopUpdateProcess only in the state recorded: Cancelled instead of Aborted.
        /// </summary>
        private void AbortUpdateProcess(IEnumerable<IUpdateDevice> devices)
        {
            SetDevicesUpdateState(devices, UpdateProcessState.Cancelled);
            CommunicationManager.Instance.GetCommunicationHandler(CommType.UPDATE).AbortCommunication();
        }

        private void StartUpdateMode(int updateModeId, ushort modeCrc, List<IUpdateDevice> devices)
        {
            // Does nothing for an empty list or one with no SoftwareUpdateArtNetDevice instance.
            var anyDevice = devices.Any();
            if (anyDevice == false)
            {
                return;
            }
            var noArtNetDevice = devices.All(device => !(device is SoftwareUpdateArtNetDevice));
            if (noArtNetDevice)
            {
                return;
            }
            // The state stays Handling while the mode is applied and the password is set, and
            // returns to Idle before RunDeviceUpdate. Each stage blocks on _waitPulse.
            CurrentState = HandlerState.Handling;
            ApplyUpdateModeToDevices(updateModeId, devices, GetUniqueFlashId(), modeCrc);
            _waitPulse.Wait();
            ApplyAccessPasswordIfSet();
            CurrentState = HandlerState.Idle;
            RunDeviceUpdate(devices, updateModeId);
            _waitPulse.Wait();
        }

        private void ApplyUpdateModeToDevices(int modeId, List<IUpdateDevice> devices, byte[] uniqueId, ushort crc)
        {
            // Progress counts all devices, although only SoftwareUpdateArtNetDevice instances are
            // written below.
            InitializeUpdate(devices.Count);
            _dataHandler.Script.FeatureWritten += OnPartCountFeatureWritten;
            foreach (SoftwareUpdateArtNetDevice device in devices.Where(device => device is SoftwareUpdateArtNetDevice).Cast<SoftwareUpdateArtNetDevice>())
            {
                device.UniqueId = uniqueId;
                // Only the low byte of modeId is stored.
                device.ModeId = (byte)modeId;
                device.Crc = crc;
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdatePreparedForCurrentDevice;
                _dataHandler.WriteConfiguration();
                _waitPulse.Wait();
            }
            _dataHandler.Script.FeatureWritten -= OnPartCountFeatureWritten;
            // Runs after every device write has been released from its wait.
            WaitForRestart();
        }
    }
}
