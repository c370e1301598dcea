/*
 * Checks discovered devices against loaded flash settings, loads and checks those settings, builds
 * the file details shown in the view model, and runs the retry loop of an update.
 * LoadFlashSettings fills FlashParts, ViewModel.UpdateParts and FlashOptions.
 * ValidateDeviceCompatibility and the non-UU branch of BuildUpdateDisplay then read that
 * FlashOptions. The device checks write SupportedState and Selected on each device.
 * RunSoftwareUpdate hands each round of devices to ExecuteUpdatePart and keeps only those left
 * with DeviceFailed set.
 */
using SoftwareUpdateInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Decides a device's SupportedState and Selected flag from its manufacturer code, driver
        /// type, family, subfamily and hardware version, then lets ApplyValidationResult refine the
        /// result for devices already in update mode.
        /// </summary>
        private void ValidateDeviceCompatibility(IUpdateDevice device)
        {
            if (IsUpdateCancelled(_cancellationToken))
            {
                return;
            }
            // A device already updating keeps its state untouched, and no check runs.
            if (device.SupportedState == UpdateSupportedState.UpdateAlreadyInProgress)
            {
                return;
            }
            // A device in the Unquantified state is rejected without comparing anything.
            if (device.SupportedState == UpdateSupportedState.Unquantified)
            {
                device.SupportedState = UpdateSupportedState.NotSupported;
                return;
            }
            // Interim state only: both branches of the hardware-version check below overwrite it.
            device.SupportedState = UpdateSupportedState.Inverifying;

            bool validationResult = true;
            byte[] deviceManufacturerCode = FlashOptions.Validation.ManufacturerCode;
            byte driverType = FlashOptions.Validation.DriverType;
            byte deviceFamilyType = FlashOptions.Validation.FamilyTypes.Value;
            byte deviceSubFamilyType = FlashOptions.Validation.FamilySubTypes.Value;
            List<byte> expectedUniqueFirmwareId = FlashOptions.UpdateInformation.UniqueFlashId;
            List<SupportedVersion> supportedVersion = FlashOptions.Validation.FirmwareSupportedVersions;
            // When DontCare is set, the family value is ignored and any device family passes.
            bool checkFamilyType = FlashOptions.Validation.FamilyTypes.DontCare == false;
            bool checkSubFamilyType = FlashOptions.Validation.FamilySubTypes.DontCare == false;

            // The checks are chained with &&, so after the first mismatch the later comparisons
            // are skipped and the result stays false.
            validationResult = validationResult && deviceManufacturerCode.SequenceEqual(device.ManufCode);
            validationResult = validationResult && driverType == device.DeviceType;

            if (checkFamilyType)
            {
                validationResult = validationResult && deviceFamilyType == device.FamilyType;
            }

            if (checkSubFamilyType)
            {
                validationResult = validationResult && deviceSubFamilyType == device.SubFamilyType;
            }

            // The device must match one Major/Minor pair exactly. With versions {(2,0),(3,1)}, a
            // device at 3.1 that passed the other checks becomes Supported and selected; at 3.0 it
            // becomes WrongDeviceHwVersion and is not selected here.
            if (supportedVersion.Any(sv => sv.Major == device.MajorHardwareVersion && sv.Minor == device.MinorHardwareVersion))
            {
                device.SupportedState = validationResult ? UpdateSupportedState.Supported : UpdateSupportedState.NotSupported;
                if (validationResult)
                {
                    device.Selected = true;
                }
            }
            else
            {
                device.SupportedState = validationResult ? UpdateSupportedState.WrongDeviceHwVersion : UpdateSupportedState.NotSupported;
            }

            // For a device already in update mode, this can replace the state set above, including
            // WrongDeviceHwVersion.
            ApplyValidationResult(validationResult, device, expectedUniqueFirmwareId);
        }

        /// <summary>
        /// Only acts when the earlier checks passed and the device reports a nonzero
        /// CurrentRunningUpdateMode. It then judges the device only by the firmware update id it
        /// carries.
        /// </summary>
        private void ApplyValidationResult(bool validationResult, IUpdateDevice device, List<byte> expectedUniqueFirmwareId)
        {
            if (validationResult == true)
            {
                if (device.CurrentRunningUpdateMode != 0)
                {
                    byte[] expectedFirmwareId = expectedUniqueFirmwareId.ToArray();
                    // The device id is compared in reverse byte order, so an expected id {1,2,3}
                    // matches a device id {3,2,1}.
                    device.SupportedState = (expectedFirmwareId.SequenceEqual(device.CurrentFirmwareUpdateId.Reverse())) ? UpdateSupportedState.Supported : UpdateSupportedState.NotSupported;
                    // An id made only of 255 bytes is accepted whatever the expected id is. An
                    // empty id also passes, since All is true for an empty sequence.
                    if (device.CurrentFirmwareUpdateId.All(a => a == 255))
                    {
                        device.SupportedState = UpdateSupportedState.Supported;
                    }
                    // After the steps above the state is either Supported or NotSupported, so a
                    // device is selected exactly when it is Supported.
                    device.Selected = device.SupportedState != UpdateSupportedState.NotSupported;
                }
            }
        }

        private void LoadFlashSettings(FlashSettings settings)
        {
            // The access password and access level are kept in PendingByteList and LastByte for
            // later use.
            PendingByteList = settings.Validation.Access.Password;
            LastByte = settings.Validation.Access.AccessLevel;
            // Parts are keyed by FlashActionCommand, so Add throws if two parts share one command.
            FlashParts.Clear();

            ViewModel.UpdateParts = new Dictionary<int, string>();

            foreach (FlashPart flashPart in settings.FlashParts)
            {
                int command = flashPart.Prepare.FlashActionCommand;

                // One part whose pages cannot be built makes the whole update invalid. Parts added
                // before it stay in FlashParts and UpdateParts.
                if (!flashPart.TryBuildPages())
                {
                    ViewModel.UpdateValid = false;
                    FlashOptions = null;
                    return;
                }
                FlashParts.Add(command, flashPart);
                ViewModel.UpdateParts.Add(command, flashPart.PartName);
            }


            // Settings need a part with command 0x20, and their last part must have a Flash.Size
            // of 0. An empty part list fails the first test, and the || then skips Last, which
            // would throw on an empty list.
            if (!settings.FlashParts.Any(fp => fp.Prepare.FlashActionCommand == 0x20)
                || (settings.FlashParts.Last().Flash.Size != 0))
            {
                ViewModel.UpdateValid = false;
                FlashOptions = null;
                return;
            }

            ViewModel.UpdateValid = true;

            // FlashOptions is only assigned here, together with UpdateValid being true.
            FlashOptions = settings;
        }

        private void ClearFileDetails()
        {
            ViewModel.UpdateFileDetails = new Dictionary<string, string>();
        }

        /// <summary>
        /// Fills ViewModel.UpdateFileDetails from either the UU file tags or FlashOptions. For a UU
        /// file it also rebuilds the list of update steps.
        /// </summary>
        private void BuildUpdateDisplay()
        {
            if (_isUUFileUpdate == true)
            {
                ViewModel.UpdateParts = new Dictionary<int, string>();
            }

            Dictionary<string, string> updateFileDetails = new Dictionary<string, string>();
            if (_isUUFileUpdate == true)
            {
                if (ViewModel.UpdateValid == true)
                {
                    UuTags hardwareVersionTag = _uuFileFormat.Tags.First(t => t.Tag == UuFileTags.DisplayableHardware);
                    // The hardware version comes from bytes 2 and 6 of the tag value. First throws
                    // if the file has no such tag.
                    string displayableHardwareVersion = String.Format(SoftwareUpdateStrings.DisplayableVersionFormat, (int)hardwareVersionTag.Value[2], (int)hardwareVersionTag.Value[6]);

                    UuTags firmwareVersionTag = _uuFileFormat.Tags.First(t => t.Tag == UuFileTags.DisplayableSoftware);
                    // The software version is built from the first two tag bytes and the two after
                    // them, each pair turned into a number by Conversion.ToUInt.
                    byte[] firmwareVersionMajorMinor = new byte[2];
                    Array.Copy(firmwareVersionTag.Value, 0, firmwareVersionMajorMinor, 0, 2);
                    byte[] state = new byte[2];
                    Array.Copy(firmwareVersionTag.Value, 2, state, 0, 2);
                    string displayableSoftwareVersion = String.Format(SoftwareUpdateStrings.DisplayableVersionFormat, (int)Conversion.ToUInt(firmwareVersionMajorMinor), (int)Conversion.ToUInt(state));

                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableHardwareVersion, displayableHardwareVersion);
                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableSoftwareVersion, displayableSoftwareVersion);
                    // For a UU file the shown size is the raw file length.
                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableFirmwareSize, string.Format(SoftwareUpdateStrings.DisplayableFirmwareSizeFormat, _fileData.Length));

                    // A UU update always shows the same four steps, keyed 0x00, 0x01, 0x02 and
                    // 0x06.
                    ViewModel.UpdateParts.Add(0x00, SoftwareUpdateStrings.PrepareSoftwareUpdate);
                    ViewModel.UpdateParts.Add(0x01, SoftwareUpdateStrings.TransferSoftware);
                    ViewModel.UpdateParts.Add(0x02, SoftwareUpdateStrings.VerifySoftware);
                    ViewModel.UpdateParts.Add(0x06, SoftwareUpdateStrings.SwitchToNewSoftware);
                }
            }
            else
            {
                if (ViewModel.UpdateValid == true)
                {
                    string firmwareDate = FlashOptions.CreationDate;
                    string firmwareVersion = String.Format(SoftwareUpdateStrings.DisplayableFirmwareVersionFormat,
                                               FlashOptions.UpdateInformation.VersionMajor,
                                               FlashOptions.UpdateInformation.VersionMinor,
                                               FlashOptions.UpdateInformation.Revision);
                    // The size is the sum of every part's Flash.Size, computed as an int and cast
                    // to uint.
                    uint firmwareSize = (uint)FlashOptions.FlashParts.Sum(f => f.Flash.Size);
                    string displayfirmwareSize = String.Format(SoftwareUpdateStrings.DisplayableFirmwareSizeFormat,
                                                  firmwareSize);
                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableFirmwareDate, firmwareDate);
                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableFirmwareVersion, firmwareVersion);
                    updateFileDetails.Add(SoftwareUpdateStrings.DisplayableFirmwareSize, displayfirmwareSize);
                }
            }

            // The dictionary is replaced even when the update is invalid, leaving the details
            // empty.
            ViewModel.UpdateFileDetails = updateFileDetails;
        }

        /// <summary>
        /// Runs ExecuteUpdatePart up to ViewModel.NumberOfAttempts times. A count of zero or less
        /// runs nothing.
        /// </summary>
        private void RunSoftwareUpdate(List<IUpdateDevice> selectedDevices, CancellationToken cancellationToken = default)
        {
            if (!selectedDevices.Any())
            {
                return;
            }
            if (IsUpdateCancelled(cancellationToken))
            {
                return;
            }

            // The first attempt covers the whole selection.
            List<IUpdateDevice> failedDevices = selectedDevices;
            ProgrammingState state = ProgrammingState.Success;
            int attempt = 0;
            // The loop runs at most NumberOfAttempts times. After each attempt only the failed
            // devices are kept, and it stops early when none failed or when the update is cancelled.
            while (attempt < ViewModel.NumberOfAttempts)
            {
                // If any device has a family other than 0x10 or 0x05, the round list is rebuilt
                // from the full selection minus family 0x10. For families {0x10, 0x05, 0x07} the
                // list becomes {0x05, 0x07}, and those devices get ApplicationLayerError with
                // DeviceFailed cleared.
                if (failedDevices.Any(dn => dn.FamilyType != 0x10 && dn.FamilyType != 0x05))
                {
                    failedDevices = selectedDevices.Where(dn => dn.FamilyType != 0x10).ToList();
                    foreach (IUpdateDevice node in failedDevices)
                    {
                        node.UpdateProcessFailureReason = UpdateProcessFailureReason.ApplicationLayerError;
                        node.DeviceFailed = false;
                    }
                    state = failedDevices.All(n => n.DeviceFailed) ? ProgrammingState.FirmwareUpdateFailure : ProgrammingState.Success;
                }

                ExecuteUpdatePart(failedDevices, state, cancellationToken);

                // Only devices that ExecuteUpdatePart left marked as failed are retried.
                failedDevices = failedDevices.Where(n => n.DeviceFailed).ToList();
                if (!failedDevices.Any())
                {
                    break;
                }
                if (IsUpdateCancelled(cancellationToken))
                {
                    break;
                }
                attempt = attempt + 1;
            }
        }
    }
}
