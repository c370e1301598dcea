using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using FeatureOwp;
using FeaturesHandler;
using NetworkLayout;
using SecurityInterface;
using Utility;

namespace Security
{
    /// <summary>
    /// OWP (Operator Write Password) through the OWP feature: the password stored in the device is
    /// read with the OWP feature's script and compared with the one presented.
    /// </summary>
    public class FeatureOwpStrategy : OwpStrategy
    {
        private readonly List<IFeatureInfo> _featureInfos;
        private OwpScript _script;
        private byte[] _password;

        /// <summary>
        /// The feature version is the one the OWP feature's script in <paramref name="featureInfos"/>
        /// was made for.
        /// </summary>
        public FeatureOwpStrategy(int featureVersion, List<IFeatureInfo> featureInfos)
        {
            _featureInfos = featureInfos;
        }

        /// <summary>
        /// The password is the number the OWP feature stores (see PasswordFeatureReader).
        /// </summary>
        public override void VerifyPassword(string password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            VerifyPassword(password == null ? null : BitConverter.GetBytes(uint.Parse(password)), profile, commManager, setPassword, node);
        }

        /// <summary>
        /// Reports NotSupported without an OWP feature script, Failed when the read fails, and
        /// otherwise Success or OwpIncorrectPassword.
        /// </summary>
        public override void VerifyPassword(byte[] password, ApplicationProfile profile, ICommunicationManager commManager, bool setPassword, NetworkNode node)
        {
            _script = _featureInfos?.FirstOrDefault(f => f.Feature?.FeatureId == FeatureSet.Owp.FeatureId)?.ScriptHandler?.Script as OwpScript;
            if (_script == null)
            {
                InvokePasswordVerified(OemProtectionStatus.NotSupported, string.Empty);
                return;
            }

            _password = password;
            _script.FeatureReceived += PasswordRead;
            _script.ReadPassword(node);
        }

        public override void EndCommunication(ICommunicationManager commManager, IDeviceLayer devLayer)
        {
        }

        private void PasswordRead(object sender, FeatureEventArgs e)
        {
            _script.FeatureReceived -= PasswordRead;
            if (!e.Result)
            {
                InvokePasswordVerified(OemProtectionStatus.Failed, string.Empty);
                return;
            }

            // Stored as a uint in its text form, as PasswordFeatureReader reads it.
            byte[] stored = BitConverter.GetBytes(uint.Parse(_script.GetData(FeatureSet.Owp.Password).Rows[0][FeatureSet.Owp.Password].ToString()));
            InvokePasswordVerified(_password != null && stored.SequenceEqual(_password) ? OemProtectionStatus.Success : OemProtectionStatus.OwpIncorrectPassword, string.Empty);
        }
    }
}
