/*
 * Asks the user for OEM protection passwords and hands them to readout or write protection
 * strategies, which a factory supplies for the given communication manager. The outcome is
 * reported through a handler supplied by the caller. The handler, owner window and pending device
 * list are static fields shared by all calls, so each new call replaces what an earlier one
 * stored. Results arrive through the strategies' events, which are subscribed on each call and
 * passed on by the Orp and Owp handlers.
 */
using System.Windows.Forms;

using MultiOne.Forms;

using CommLayer;
using DeviceLayerInterface;
using SecurityInterface;

using MultiOne;
using System.Collections.Generic;
using System.Linq;

namespace MultiOne
{
    internal static class OemProtectionUtility
    {
        /// <summary>
        /// Overwritten by every Handle call; the event handlers below forward to whichever handler
        /// was stored last.
        /// </summary>
        private static OemProtectionHandler _delegateHandler;
        private static IWin32Window _owner;

        /// <summary>
        /// Devices still waiting for SetPassword in the multi-device readout call; each one is
        /// removed just before its call.
        /// </summary>
        private static List<IDevice> _setPasswordDevices;

        internal static void HandleOemReadoutProtection(ICommunicationManager commManager, IDeviceLayer deviceLayer, OemProtectionHandler handler, IWin32Window windowOwner)
        {
            Utility.ApplicationProfile profileLevel = Profile.GetApplicationProfile();
            OrpStrategy handleOemProtectionStrategy = Security.Factory.OemProtectionStrategyFactory.GetOrpStrategy(commManager);
            handleOemProtectionStrategy.PasswordSet += OrpPasswordSet;
            _delegateHandler = handler;
            _owner = windowOwner;

            if (SupportsOemReadoutProtection(deviceLayer))
            {
                byte accessLevelId = 0;
                byte[] password = null;

                // For the Expert profile, short-circuit evaluation skips the dialog, so
                // SetPassword receives access level 0 and a null password. Other profiles must
                // confirm the dialog with OK.
                if (profileLevel != Utility.ApplicationProfile.Expert && ShowOemProtectionPasswordDialog(out accessLevelId, out password, OemPasswordType.ReadOutProtection, _owner) != DialogResult.OK)
                {
                    _delegateHandler(OemProtectionStatus.Cancelled, string.Empty);
                }
                else
                {
                    handleOemProtectionStrategy.SetPassword(accessLevelId, password, profileLevel, deviceLayer.SelectedDevice.Node);
                }
            }
            else
            {
                // The selected device reports readout protection as unsupported or unknown. The
                // handler is called at once and no strategy call is made.
                _delegateHandler(OemProtectionStatus.NotSupported, string.Empty);
            }
        }

        internal static void HandleOemReadoutProtection(ICommunicationManager commManager, List<IDevice> devices, OemProtectionHandler handler, IWin32Window windowOwner)
        {
            Utility.ApplicationProfile profileLevel = Profile.GetApplicationProfile();
            OrpStrategy handleOemProtectionStrategy = Security.Factory.OemProtectionStrategyFactory.GetOrpStrategy(commManager);
            handleOemProtectionStrategy.PasswordSet += OrpMultipleDevicePasswordSet;
            _delegateHandler = handler;
            _owner = windowOwner;

            // Goes ahead if at least one device supports it; unsupported devices are left out of
            // the list below and never receive a password.
            if (devices.Any(SupportsOemReadoutProtection))
            {
                byte accessLevelId = 0;
                byte[] password = null;

                if (profileLevel != Utility.ApplicationProfile.Expert && ShowOemProtectionPasswordDialog(out accessLevelId, out password, OemPasswordType.ReadOutProtection, _owner) != DialogResult.OK)
                {
                    _delegateHandler(OemProtectionStatus.Cancelled, string.Empty);
                }
                else
                {
                    _setPasswordDevices = devices.Where(SupportsOemReadoutProtection).ToList();

                    while(_setPasswordDevices.Any())
                    {
                        // Removed before its SetPassword call. An event raised while the list
                        // still holds devices is not forwarded; with three devices, an event
                        // raised during the third call sees an empty list and is forwarded.
                        IDevice device = _setPasswordDevices.First();
                        _setPasswordDevices.RemoveAt(0);
                        handleOemProtectionStrategy.SetPassword(accessLevelId, password, profileLevel, device.Node);
                    }
                }
            }
            else
            {
                _delegateHandler(OemProtectionStatus.NotSupported, string.Empty);
            }
        }

        internal static bool HandleOemReadoutProtectionForEngineering(ICommunicationManager commManager, IDeviceLayer deviceLayer, OemProtectionHandler handler, IWin32Window windowOwner)
        {
            _delegateHandler = handler;

            Utility.ApplicationProfile profileLevel = Profile.GetApplicationProfile();
            OrpStrategy handleOemProtectionStrategy = Security.Factory.OemProtectionStrategyFactory.GetOrpStrategy(commManager);
            handleOemProtectionStrategy.PasswordSet += OrpPasswordSet;

            _owner = windowOwner;

            byte accessLevelId = 0;
            byte[] password = null;

            // Here the strategy's own rule for the profile decides whether the dialog is shown,
            // and only Cancel stops the call. Any other dialog result goes ahead with the values
            // the form returned.
            if (handleOemProtectionStrategy.UserNeedToPresentPassword(profileLevel) &&
                ShowOemProtectionPasswordDialog(out accessLevelId, out password, OemPasswordType.ReadOutProtection, _owner) == DialogResult.Cancel)
            {
                _delegateHandler(OemProtectionStatus.Cancelled, string.Empty);
                // False tells the caller the password was never sent. True only means SetPassword
                // was called; the outcome still comes through the handler.
                return false;
            }

            handleOemProtectionStrategy.SetPassword(accessLevelId, password, profileLevel, deviceLayer.SelectedDevice.Node);
            return true;
        }

        internal static void OrpMultipleDevicePasswordSet(object sender, OemProtectionEventArgs e)
        {
            // Forwards only once no devices remain pending, so the caller gets one report for the
            // batch instead of one per device.
            if (!_setPasswordDevices.Any())
            {
                _delegateHandler(e.Status, e.Message);
            }
        }

        internal static void OrpPasswordSet(object sender, OemProtectionEventArgs e)
        {
            _delegateHandler(e.Status, e.Message);
        }

        internal static void HandleOemWriteProtection(ICommunicationManager commManager, IDeviceLayer deviceLayer, OemProtectionHandler handler, bool setPassword, int featureVersion, IWin32Window windowOwner, List<FeaturesHandler.IFeatureInfo> featureInfos)
        {
            Utility.ApplicationProfile profileLevel = Profile.GetApplicationProfile();
            OwpStrategy handleOemProtectionStrategy = Security.Factory.OemProtectionStrategyFactory.GetOwpStrategy(commManager, featureVersion, featureInfos);
            handleOemProtectionStrategy.PasswordVerified += OwpPasswordVerified;
            _delegateHandler = handler;
            _owner = windowOwner;

            byte[] password = null;

            // The dialog is shown only when setPassword is true and the profile is not Expert;
            // otherwise VerifyPassword runs with a null password.
            if (profileLevel != Utility.ApplicationProfile.Expert &&
                setPassword &&
                ShowOemProtectionPasswordDialog(out password, OemPasswordType.WriteProtection, _owner) != DialogResult.OK)
            {
                _delegateHandler(OemProtectionStatus.Cancelled, string.Empty);
            }
            else
            {
                handleOemProtectionStrategy.VerifyPassword(password, profileLevel, commManager, setPassword, deviceLayer.SelectedDevice.Node);
            }
        }

        internal static void EndOemWriteProtection(ICommunicationManager commManager, IDeviceLayer deviceLayer, int featureVersion)
        {
            // A fresh strategy for the same feature version, without a feature list, used only to
            // end the write-protection session.
            OwpStrategy strategy = Security.Factory.OemProtectionStrategyFactory.GetOwpStrategy(commManager, featureVersion, null);
            strategy.EndCommunication(commManager, deviceLayer);
        }

        internal static void OwpPasswordVerified(object sender, OemProtectionEventArgs e)
        {
            _delegateHandler(e.Status, e.Message);
        }

        internal static DialogResult ShowOemProtectionPasswordDialog(out byte[] passwordBytes, OemPasswordType type, IWin32Window owner)
        {
            byte accessLevelId;
            return ShowOemProtectionPasswordDialog(out accessLevelId, out passwordBytes, type, owner);
        }

        internal static DialogResult ShowOemProtectionPasswordDialog(out byte accessLevelId, out byte[] passwordBytes, OemPasswordType type, IWin32Window owner)
        {
            var result = DialogResult.Cancel;
            // Out parameters cannot be captured in a lambda, so the dialog's results pass through
            // these locals and are copied out afterwards.
            byte[] pb = null;
            byte al = 0;

            // The owner is cast to Control for ExecuteAction, so a window that is not a Control
            // throws InvalidCastException.
            Utility.Threading.ExecuteAction(() =>
            {
                using (OemPasswordForm passwordForm = new OemPasswordForm(type))
                {
                    result = passwordForm.ShowDialog(owner);
                    pb = passwordForm.Password;
                    al = passwordForm.AccessLevelId;
                }
            }, (Control)owner);

            passwordBytes = pb;
            accessLevelId = al;

            return result;
        }

        private static bool SupportsOemReadoutProtection(IDeviceLayer deviceLayer)
        {
            // A null property counts as unsupported; only an explicit true returns true.
            return deviceLayer.SelectedDevice.DeviceProperties.SupportsOemReadoutProtection.HasValue &&
                   deviceLayer.SelectedDevice.DeviceProperties.SupportsOemReadoutProtection.Value;
        }

        private static bool SupportsOemReadoutProtection(IDevice device)
        {
            return device.DeviceProperties.SupportsOemReadoutProtection.HasValue &&
                   device.DeviceProperties.SupportsOemReadoutProtection.Value;
        }
    }
}
