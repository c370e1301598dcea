/*
 * Handles the device's replies during an Art-Net software update and decodes the loaded update
 * file into tags. The two feature event handlers read a one-row DataTable from the data handler's
 * script, set failure flags and reasons on the device in progress, and release the waiting update
 * sequence through `_waitPulse`. When update parameters are read, the device details are filled
 * from the tags of the parsed file, so `ParseUuFile` has to run before that point. The parsed tags
 * are kept in `_uuFileFormat`, and `UpdateValid` reports whether the whole file was parsed.
 */
using System;
using System.Data;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureSoftwareUpdateArtNet;
using SecurityInterface;
using SoftwareUpdateInterface;
using Utility;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        private void OnStatusRegisterChanged(object sender, FeatureEventArgs args)
        {
            if (args.FeatureName != FeatureSet.RemoteSoftwareUpdate.StatusRegister)
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                    FeatureSet.RemoteSoftwareUpdate.StatusRegister, args.FeatureName));

            // A failed read marks the device as failed before the table is inspected; a non-zero
            // status byte can also set this flag, but nothing here clears it.
            ViewModel.DeviceInProgress.DeviceFailed = !args.Result;

            DataTable dt = _dataHandler.Script.GetData(args.FeatureName);

            // Any row count other than one skips the status check, and the waiter is still
            // released.
            if (dt.Rows.Count == 1)
            {
                byte statusValue = (byte)dt.Rows[0][FeatureSet.RemoteSoftwareUpdate.Status];

                if (statusValue != 0)
                {
                    ViewModel.DeviceInProgress.DeviceFailed = true;

                    try
                    {
                        ViewModel.DeviceInProgress.UpdateProcessFailureReason = (UpdateProcessFailureReason) statusValue;
                    }
                    catch (InvalidCastException)
                    {
                        ViewModel.DeviceInProgress.UpdateProcessFailureReason = UpdateProcessFailureReason.InvalidCommandMode;
                    }
                }
            }

            // The waiter is released on every path, whether the device succeeded or failed.
            _waitPulse.Pulse();
        }

        private void OnDeviceFeatureChanged(object sender, FeatureEventArgs args)
        {
            if (args.FeatureName != FeatureSet.RemoteSoftwareUpdate.UpdateParameters &&
                args.FeatureName != FeatureSet.RemoteSoftwareUpdate.StatusRegister)
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                    FeatureSet.RemoteSoftwareUpdate.UpdateParameters + " / " +
                    FeatureSet.RemoteSoftwareUpdate.StatusRegister, args.FeatureName));

            // The flag starts from the read result, and `ApplyStatusRegister` may then set it, so
            // the failure block below also handles a non-zero status.
            ViewModel.DeviceInProgress.DeviceFailed = !args.Result;

            DataTable dt = _dataHandler.Script.GetData(args.FeatureName);

            if (args.Result)
            {
                if (args.FeatureName == FeatureSet.RemoteSoftwareUpdate.UpdateParameters)
                    ApplyUpdateParameters(dt);
                else if (args.FeatureName == FeatureSet.RemoteSoftwareUpdate.StatusRegister)
                    ApplyStatusRegister(dt);
            }

            // On failure the device is marked as having its information retrieved but deselected,
            // so the sequence can move past it. This is the only place in this handler that
            // pulses; a successful status read pulses inside `ApplyStatusRegister`, and a
            // successful parameter read does not pulse.
            if (ViewModel.DeviceInProgress.DeviceFailed)
            {
                ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
                ViewModel.DeviceInProgress.Selected = false;
                ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.NotSupported;
                _waitPulse.Pulse();
            }
        }

        private void ApplyUpdateParameters(DataTable table)
        {
            // These stay zero when the table does not hold exactly one row, which gives a packet
            // size of 2^0 = 1.
            byte packetSizeCode = 0;
            byte waitTimeBetweenPackets = 0;
            byte waitTimeAfterSwitch = 0;

            if (table.Rows.Count == 1)
            {
                packetSizeCode = (byte)table.Rows[0][FeatureSet.RemoteSoftwareUpdate.PacketSize];
                waitTimeBetweenPackets = (byte)table.Rows[0][FeatureSet.RemoteSoftwareUpdate.WaitTimeBetweenPackets];
                waitTimeAfterSwitch = (byte) table.Rows[0][FeatureSet.RemoteSoftwareUpdate.WaitTimeAfterSwitch];
            }

            // The packet size arrives as a power-of-two exponent, so a code of 9 gives 2^9 = 512.
            ViewModel.DeviceInProgress.UpdateParams = new UpdateParameters((ushort)Math.Pow(2, packetSizeCode),
                waitTimeBetweenPackets, waitTimeAfterSwitch);

            // `ApplyDeviceDetails` first sets the state to DeviceSelected and writes the
            // configuration. The two lines after it then move the state on to UpdateSelected and
            // read the configuration.
            ApplyDeviceDetails();
            ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateSelected;
            _dataHandler.ReadConfiguration();
        }

        private void ApplyStatusRegister(DataTable table)
        {
            // With a missing or duplicated row both values stay 0, so the device counts as ready.
            byte statusValue = 0;
            byte lastPerformedCommand = 0;

            if (table.Rows.Count == 1)
            {
                statusValue = (byte)table.Rows[0][FeatureSet.RemoteSoftwareUpdate.Status];
                lastPerformedCommand =
                    (byte)table.Rows[0][FeatureSet.RemoteSoftwareUpdate.LastPerformedCommand];
            }

            try
            {
                ViewModel.DeviceInProgress.UpdateProcessFailureReason = (UpdateProcessFailureReason)statusValue;
            }
            catch (InvalidCastException)
            {
                ViewModel.DeviceInProgress.UpdateProcessFailureReason = UpdateProcessFailureReason.InvalidCommandMode;
            }

            // A non-zero status or a non-zero last command stops here with only the failure flag
            // set; the calling handler then deselects the device and pulses.
            if (lastPerformedCommand != 0 || statusValue != 0)
            {
                ViewModel.DeviceInProgress.DeviceFailed = true;
                return;
            }

            ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
            ViewModel.DeviceInProgress.Selected = true;
            ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.CRC;
            _waitPulse.Pulse();
        }

        /// <summary>
        /// The password comes from the first access level that is set, checked in this order: the
        /// firmware update level, then the custom level, then a new `AccessLevel(0, null)`.
        /// </summary>
        private void SetFirmwarePassword()
        {
            var orpLevel = ViewModel.DeviceInProgress.Device.FirmwareUpdateAccessLevel;

            if (orpLevel != null)
            {
                _orpStrategy.SetPassword(orpLevel, ViewModel.DeviceInProgress.Device.Node);
                return;
            }

            if (ViewModel.DeviceInProgress.Device.CustomAccessLevel != null)
            {
                _orpStrategy.SetPassword(ViewModel.DeviceInProgress.Device.CustomAccessLevel,
                    ViewModel.DeviceInProgress.Device.Node);
                return;
            }

            _orpStrategy.SetPassword(
                new AccessLevel(0, null),
                ViewModel.DeviceInProgress.Device.Node);
        }

        private void ApplyDeviceDetails()
        {
            var selectedDevice = ViewModel.DeviceInProgress;
            // This state is set even when the device is not an Art-Net device and the method
            // returns early.
            selectedDevice.SupportedState = UpdateSupportedState.NotInBootloader;

            var artNetDevice = ViewModel.DeviceInProgress as ISoftwareUpdateArtNetDevice;
            if (artNetDevice == null)
                return;

            // `First` throws `InvalidOperationException` if the parsed file has no tag 4, 29 or
            // 30. The parsed file therefore has to contain these tags.
            var typeTag = UUDetails.Tags.First(x => (int)x.Tag == 4);
            artNetDevice.UuType = typeTag.Value;

            var firstTag = UUDetails.Tags.First(x => (int)x.Tag == 29);
            var hw = new byte[2];
            // Only bytes 2 and 6 of tag 29 are taken, so that tag's value must be at least 7 bytes
            // long.
            hw[0] = firstTag.Value[2];
            hw[1] = firstTag.Value[6];
            artNetDevice.HwVersion = hw;

            var softwareVersion = UUDetails.Tags.First(x => (int)x.Tag == 30);
            artNetDevice.SwVersion = softwareVersion.Value;

            ViewModel.SoftwareUpdateState = SoftwareUpdateState.DeviceSelected;
            _dataHandler.WriteConfiguration();
        }

        #region Decoding UU
        /// <summary>
        /// The file is a series of entries, each made of a 1-byte tag, an 8-byte big-endian size
        /// and that many value bytes. For example, `04 00 00 00 00 00 00 00 02 AA BB` gives tag 4
        /// with the value `AA BB`.
        /// </summary>
        private void ParseUuFile()
        {
            byte lastTag = 0;
            UuFileFormat uuFileFormat = new UuFileFormat();

            int i = 0;

            while (i < _fileData.Length)
            {
                var currentByte = _fileData[i];
                UuTags headerTag = new UuTags() {Tag = (UuFileTags)currentByte};

                // Tags must not decrease, though the same tag may appear more than once. On any
                // error the tags read so far are still stored, with `UpdateValid` set to false.
                if (currentByte < lastTag)
                {
                    _uuFileFormat = uuFileFormat;
                    ViewModel.UpdateValid = false;
                    return;
                }

                i++;

                // At least the 8 size bytes must follow the tag byte.
                if (_fileData.Length - i < 8)
                {
                    _uuFileFormat = uuFileFormat;
                    ViewModel.UpdateValid = false;
                    return;
                }

                var sizeData = new byte[8];
                Array.Copy(_fileData, i, sizeData, 0, 8);
                i += 8;
                // The bytes are folded most-significant first, so `00 … 01 00` gives 256. The
                // 64-bit result is cast to an int.
                headerTag.Size = (int)sizeData.Aggregate(0UL, (size, sizeByte) => (size << 8) | sizeByte);

                // This rejects a size that becomes negative after the cast, or one larger than the
                // bytes left in the file.
                if (headerTag.Size < 0 || headerTag.Size > _fileData.Length - i)
                {
                    _uuFileFormat = uuFileFormat;
                    ViewModel.UpdateValid = false;
                    return;
                }

                var rawData = new byte[headerTag.Size];
                Array.Copy(_fileData, i, rawData, 0, headerTag.Size);
                headerTag.Value = rawData;
                i += headerTag.Size;

                uuFileFormat.Tags.Add(headerTag);
                lastTag = currentByte;
            }

            _uuFileFormat = uuFileFormat;
            // The file counts as valid only when the entries end exactly at the last byte; an
            // empty file gives no tags and is valid.
            ViewModel.UpdateValid = true;
        }
        #endregion
    }
}
