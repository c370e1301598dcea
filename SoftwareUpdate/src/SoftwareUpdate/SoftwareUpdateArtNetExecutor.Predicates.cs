/*
 * Holds small per-item checks for the software update executor. It has a shared, stateless
 * instance of one-argument methods that test or read an update device, a flash part, a tag or a
 * byte. Three small classes carry field values into similar checks, and one collects schema
 * validation outcomes. Each device test turns UpdateState, DeviceFailed or Selected into a
 * boolean, mostly by comparing against ConstantTable entries, so changing those entries changes
 * every dependent check. The stateful classes read their fields at call time, so callers set the
 * fields first.
 */
namespace SoftwareUpdate
{
    using SoftwareUpdateInterface;
    using DeviceLayerInterface;
    using System;
    using System.Linq;
    using System.Xml.Schema;
    using Utility;
    using FeatureSoftwareUpdateArtNet;
    using FeatureGenerics.Scripts;

    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// One instance is enough because no method in this class reads or writes instance
            /// state, so its methods can be bound as delegates without allocating a new object each
            /// time.
            /// </summary>
            internal static readonly DelegateCache Instance = new DelegateCache();

            internal bool IsTagCode30(UuTags x)
            {
                // Casts the tag enum to int so it can be compared with the integer from
                // ConstantTable; IsLegacyTagCode30 performs the identical comparison.
                return (int)x.Tag == ConstantTable.vt(30);
            }

            internal int FlashSize(FlashPart x)
            {
                return x.Flash.Size;
            }

            internal bool IsUpdateStateInactive(IUpdateDevice x)
            {
                // Compares two booleans: the result is true when the test "UpdateState differs
                // from ConstantTable.vt(2)" has the same truth value as "ConstantTable.vt(0) !=
                // 0". IsUpdateStateIdle evaluates the same expression.
                return (int)x.UpdateState != ConstantTable.vt(2) == (ConstantTable.vt(0) != 0);
            }

            internal bool IsUpdateStateIdle(IUpdateDevice x)
            {
                return (int)x.UpdateState != ConstantTable.vt(2) == (ConstantTable.vt(0) != 0);
            }

            internal bool HasFailedPackets(IUpdateDevice x)
            {
                // The null check lets this accept a device whose FailedPacketIds was never set;
                // such a device yields the vt(0)-derived boolean instead of throwing.
                if (x.FailedPacketIds != null)
                {
                    return x.FailedPacketIds.Any();
                }

                return ConstantTable.vt(0) != 0;
            }

            internal bool IsInUpdateState(IUpdateDevice x)
            {
                return (int)x.UpdateState == ConstantTable.vt(2);
            }

            internal bool IsDeviceFailed(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceFailedOnly(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceNotFailed(IUpdateDevice x)
            {
                // Turns DeviceFailed into 1 or 0 and compares that number with
                // ConstantTable.vt(0); IsDeviceHealthy, IsDeviceOperational, IsNotFailedDevice,
                // IsDeviceNominal, IsDeviceSound and IsDeviceWorking repeat this expression.
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsFailureReported(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsSelected(IUpdateDevice x)
            {
                return x.Selected;
            }

            internal bool IsDeviceHealthy(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsDeviceSelected(IUpdateDevice x)
            {
                return x.Selected;
            }

            internal bool IsUpdateStatePending(IUpdateDevice x)
            {
                // The inner comparison with vt(2) becomes 1 or 0, and that number is then compared
                // with vt(0). IsUpdateStateQueued, IsUpdateStateWaiting and IsUpdateStateReady use
                // the same expression.
                return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsUpdateStateQueued(IUpdateDevice x)
            {
                return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
            }

            internal int FailedPacketCount(IUpdateDevice x)
            {
                // Reads Length without a null guard, so FailedPacketIds must be non-null here; a
                // null array raises NullReferenceException, whereas HasFailedPackets checks for
                // null first.
                return x.FailedPacketIds.Length;
            }

            internal bool IsDeviceFaulted(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceError(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceBroken(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceMarkedFailed(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsFailedDevice(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceInFailure(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceOperational(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsChosen(IUpdateDevice x)
            {
                return x.Selected;
            }

            internal bool IsUpdateStateWaiting(IUpdateDevice x)
            {
                return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsUpdateStateFinished(IUpdateDevice x)
            {
                return (int)x.UpdateState == ConstantTable.vt(8);
            }

            internal bool IsPicked(IUpdateDevice x)
            {
                return x.Selected;
            }

            internal bool IsUpdateStateReady(IUpdateDevice x)
            {
                return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsFlagCleared(bool b)
            {
                // Applies the same 1-or-0 comparison with vt(0) to a plain boolean argument
                // instead of a device property.
                return (b ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsFailureFlagged(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsNotFailedDevice(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsDeviceFailState(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceNominal(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsDeviceDown(IUpdateDevice x)
            {
                return x.DeviceFailed;
            }

            internal bool IsDeviceSound(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsDeviceWorking(IUpdateDevice x)
            {
                return (x.DeviceFailed ? 1 : 0) == ConstantTable.vt(0);
            }

            internal bool IsMarked(IUpdateDevice x)
            {
                return x.Selected;
            }

            internal int GetCurrentFlashNumber(IUpdateDevice device)
            {
                return device.CurrentFlashNumber;
            }

            internal bool MatchesByteCode(byte x)
            {
                // The int from ConstantTable is cast to byte before comparing; in the default
                // unchecked context that cast keeps only the low eight bits of the value.
                return x.Equals((byte)ConstantTable.vt(9));
            }

            internal bool IsTagCode4(UuTags x)
            {
                return (int)x.Tag == ConstantTable.vt(4);
            }

            internal bool IsTagCode29(UuTags x)
            {
                return (int)x.Tag == ConstantTable.vt(29);
            }

            internal bool IsLegacyTagCode30(UuTags x)
            {
                return (int)x.Tag == ConstantTable.vt(30);
            }
        }

        /// <summary>
        /// Carries two mode values into a device check. Both fields are read each time the method
        /// runs, so they must be set before it is called, and later changes affect later calls.
        /// </summary>
        private sealed class UpdateModeFilter
        {
            public int previousUpdateMode;
            public int currentUpdateMode;

            internal bool IsRunningModeMatched(IUpdateDevice x)
            {
                // A device passes the mode test if its running mode equals either stored mode.
                // Only then is the vt(2) state comparison evaluated; otherwise the vt(0)-derived
                // boolean is returned.
                if (x.CurrentRunningUpdateMode == previousUpdateMode || x.CurrentRunningUpdateMode == currentUpdateMode)
                {
                    return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
                }

                return ConstantTable.vt(0) != 0;
            }
        }

        private sealed class CurrentModeFilter
        {
            public int currentUpdateMode;

            /// <summary>
            /// Single-mode counterpart of IsRunningModeMatched: the same state comparison follows a
            /// match on currentUpdateMode alone.
            /// </summary>
            internal bool IsCurrentModeMatched(IUpdateDevice x)
            {
                if (x.CurrentRunningUpdateMode == currentUpdateMode)
                {
                    return ((int)x.UpdateState == ConstantTable.vt(2) ? 1 : 0) == ConstantTable.vt(0);
                }

                return ConstantTable.vt(0) != 0;
            }
        }

        private sealed class FeatureArgsHolder
        {
            /// <summary>
            /// Must be assigned before HasSameNodeAddress runs, because that method dereferences it
            /// on every call.
            /// </summary>
            public FeatureEventArgs FeatureArgs;

            internal bool HasSameNodeAddress(IUpdateDevice x)
            {
                // Casting both addresses to object makes Equals dispatch to the address type's own
                // override. A null Device, Node, FeatureArgs or left-hand address throws instead
                // of returning false.
                return ((object)x.Device.Node.Address).Equals((object)FeatureArgs.Node.Address);
            }
        }

        private sealed class SchemaValidationState
        {
            /// <summary>
            /// Starts as false by C# default until a handler assigns it, so a run that raises no
            /// validation event leaves it at that default.
            /// </summary>
            public bool result;

            internal void OnValidationError(object sender, ValidationEventArgs args)
            {
                // The handler has the (object, ValidationEventArgs) shape of a schema validation
                // callback. It and OnValidationWarning assign the same vt(0)-derived value, so
                // errors and warnings leave result identical.
                result = ConstantTable.vt(0) != 0;
            }

            internal void OnValidationWarning(object sender, ValidationEventArgs args)
            {
                result = ConstantTable.vt(0) != 0;
            }
        }
    }
}
