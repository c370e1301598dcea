/*
 * Reads, through the communication manager, whether a node has password protection turned on and,
 * if so, reads the password, then reports the outcome through PasswordReady. Initialize must be
 * called first: it picks a script by feature version, subscribes to that script's FeatureReceived
 * event and starts a read of the enabled state. That state is either a single flag, for the V1
 * script type, or a list of enabled feature ids. FeatureReceived handles the first reply and, if a
 * password is needed, swaps in FeatureReceivedPassword and requests it. Each handler unsubscribes
 * itself before acting, so each reply is handled once.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using FeatureGenerics.Scripts;
using FeatureOwp;
using FeaturesHandler;
using NetworkLayout;
using Utility;

namespace Security {
    internal class PasswordFeatureReader {
        private readonly ICommunicationManager _commManager;
        private OwpScript _owpScript;
        private NetworkNode _node;
        private List<IFeatureInfo> _featureInfos;
        private List<OwpFeature> _features;

        /// <summary>
        /// _enabledName starts as the single-flag column name and is switched to the list column
        /// for the V2 to V7 script types in Initialize; FeatureReceived branches on which name is
        /// set.
        /// </summary>
        private readonly string _passwordFeatureName = FeatureSet.Owp.Password;
        private string _enabledName = FeatureSet.Owp.Enabled;

        public event System.EventHandler<OwpEventArgs> PasswordReady;

        public PasswordFeatureReader(ICommunicationManager commManager) {
            _commManager = commManager;
        }

        public void Initialize(NetworkNode node, List<IFeatureInfo> featureInfos, int featureVersion) {
            _featureInfos = featureInfos;
            if (featureInfos != null) {
                // Every feature with an id starts as not enabled (false), and entries whose
                // Feature or FeatureId is null are dropped; when featureInfos is null, _features
                // stays null.
                _features = featureInfos.Where(featureInfo => featureInfo.Feature?.FeatureId != null).Select(featureInfo => new OwpFeature(featureInfo.Feature.FeatureId, false)).ToList();
            }
            _owpScript = GetOwpScriptV1(featureVersion);
            // If the script is null, Initialize returns before subscribing, so PasswordReady is
            // never raised.
            if (_owpScript == null) {
                return;
            }
            _node = node;
            // The subscription is made before any read below starts, so a reply raised during the
            // read call is still handled.
            _owpScript.FeatureReceived += FeatureReceived;

            // Types are tested from V7 down; V2 to V7 each read the enabled-feature list for
            // _features, while V1 reads a single enabled flag.
            if (_owpScript is OwpScriptV7) {
                var owpScriptV7 = _owpScript as OwpScriptV7;
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV7.ReadEnabledFeatures(_node, _features);
            }
            else if (_owpScript is OwpScriptV6) {
                var owpScriptV6 = _owpScript as OwpScriptV6;
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV6.ReadEnabledFeatures(_node, _features);
            }
            else if (_owpScript is OwpScriptV5) {
                var owpScriptV5 = _owpScript as OwpScriptV5;
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV5.ReadEnabledFeatures(_node, _features);
            }
            else if (_owpScript is OwpScriptV4) {
                var owpScriptV4 = _owpScript as OwpScriptV4;
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV4.ReadEnabledFeatures(_node, _features);
            }
            else if (_owpScript is OwpScriptV3) {
                var owpScriptV3 = _owpScript as OwpScriptV3;
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV3.ReadEnabledFeatures(_node, _features);
            }
            else if (_owpScript is OwpScriptV2) {
                var owpScriptV2 = (_owpScript as OwpScriptV2);
                _enabledName = FeatureSet.Owp.EnabledFeatures;
                owpScriptV2.ReadEnabledFeatures(_node, _features);
            } else if (_owpScript is OwpScriptV1) {
                _enabledName = FeatureSet.Owp.Enabled;
                ((OwpScriptV1)_owpScript).ReadEnabled(_node);
            }
        }

        private void FeatureReceived(object sender, FeatureEventArgs featureEventArgs) {
            // Unsubscribing first keeps a later reply from this script, such as the password read,
            // from being handled again as the enabled-state reply.
            _owpScript.FeatureReceived -= FeatureReceived;
            var data = _owpScript.GetData(_enabledName);
            // With no data, PasswordReady is raised with both flags false and no password bytes.
            if (data == null) {
                PasswordReady?.Invoke(this, new OwpEventArgs(false, false, null));
                return;
            }
            bool showPasswordScreen = false;
            // An empty table leaves showPasswordScreen false.
            if (data.Rows.Count > 0) {
                if (_enabledName == FeatureSet.Owp.Enabled) {
                    // Single-flag mode reads only the first row's value, cast to bool.
                    showPasswordScreen = (bool) data.Rows[0][_enabledName];
                } else if (_enabledName == FeatureSet.Owp.EnabledFeatures) {
                    var enabledFeatures = new List<string>();
                    // Each row holds a list of ids, and the lists from all rows are concatenated.
                    for (var i = 0; i < data.Rows.Count; i++) {
                        enabledFeatures.AddRange((List<string>) data.Rows[i][_enabledName]);
                    }

                    foreach (var featureId in enabledFeatures) {
                        foreach (var featureInfo in _featureInfos) {
                            // A feature info matches when its id equals the enabled id, or when
                            // its id is FeatureSet.Owp.FeatureId whatever the enabled id is; a
                            // selected match turns the screen on. For example, enabled ids ["A"]
                            // with info A selected gives true. The break leaves only the inner
                            // loop.
                            if (featureId.Equals(featureInfo.Feature?.FeatureId) || featureInfo.Feature?.FeatureId == FeatureSet.Owp.FeatureId) {
                                if (featureInfo.Selected) {
                                    showPasswordScreen = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (showPasswordScreen) {
                // The password handler is subscribed before the request so that the password reply
                // goes to it.
                _owpScript.FeatureReceived += FeatureReceivedPassword;
                _owpScript.ReadPassword(_node);
            } else {
                // The enabled-state read's own result is passed on, with the second argument
                // false, unlike the true sent by FeatureReceivedPassword.
                PasswordReady?.Invoke(this, new OwpEventArgs(featureEventArgs.Result, false, null));
            }
        }

        private void FeatureReceivedPassword(object sender, FeatureEventArgs featureEventArgs) {
            _owpScript.FeatureReceived -= FeatureReceivedPassword;
            FeatureReceivedPassword(featureEventArgs.Result);
        }

        private void FeatureReceivedPassword(bool success) {
            byte[] passwordData = null;
            if (success) {
                // The first row's value is parsed as a decimal uint and turned into 4 bytes in
                // machine byte order; for example, "258" gives 02 01 00 00 on a little-endian
                // machine. On failure passwordData stays null.
                passwordData = System.BitConverter.GetBytes(uint.Parse(_owpScript.GetData(_passwordFeatureName).Rows[0][_passwordFeatureName].ToString()));
            }

            PasswordReady?.Invoke(this, new OwpEventArgs(success, true, passwordData));
        }

        private OwpScript GetOwpScriptV1(int featureVersion) {
            // Versions 1 and 2 share a script id, so versions 1 to 8 each map to a script; for
            // example, featureVersion 3 hits case 2. Any other value, including 0 or a negative
            // number, throws ArgumentException.
            switch (featureVersion - 1) {
                case 0:
                case 1: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842458229", _commManager, null);
                }
                case 2: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842414773", _commManager, null);
                }
                case 3: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842431237", _commManager, null);
                }
                case 4: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842419189", _commManager, null);
                }
                case 5: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842594957", _commManager, null);
                }
                case 6: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842440469", _commManager, null);
                }
                case 7: {
                    return (OwpScript)new FeatureOwp.FeatureOwp().GetScript("842449109", _commManager, null);
                }
                default: {
                    throw new System.ArgumentException($"getOwpScriptV1. Unknown feature version {featureVersion}");
                }
            }
        }
    }
}
