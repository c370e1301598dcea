using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureEnergyMeter;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

abstract class EnergyMeterScriptBase: FeatureScript
    {
        #region FeatureScript Constants
        protected const byte START_ADDRESS = 0x04;
        protected const int LENGTH = 12;
        #endregion FeatureScript Constants
        #region EnergyMeter Constants
        protected const int SCALE_FACTOR_LENGTH = 1;
        protected const int ENERGY_LENGTH = 6;
        protected const int POWER_LENGTH = 4;
        /// <summary>
        /// Offsets describe one reading: a one-byte scale factor at 4, six energy bytes at 5 to 10,
        /// a one-byte scale factor at 11, then four power bytes from 12. Together they span 12
        /// bytes, matching LENGTH.
        /// </summary>
        protected const int SCALE_FACTOR_FOR_ENERGY_START_ADDRESS = 4;
        protected const int ENERGY_START_ADDRESS = 5;
        protected const int SCALE_FACTOR_FOR_POWER_START_ADDRESS = 11;
        protected const int POWER_START_ADDRESS = 12;
        protected const string ENERGY_UNIT = "Wh";
        protected const string POWER_UNIT = "W";
        #endregion

        /// <summary>
        /// Member  variables
        /// </summary>
        ///
        private IList<EnergyMeterValue> m_energyMeterValueCollection;

        /// <summary>
        /// Constructor for class
        /// </summary>
        protected EnergyMeterScriptBase(ICommunicationManager commManager) : base(commManager)
        {
            m_energyMeterValueCollection = new List<EnergyMeterValue>(); 
        }
        #region Properties
        /// <summary>
        /// The setter replaces the list instance, so a null assigned here makes
        /// GetEnergyMeterValues and RefreshValues throw.
        /// </summary>
        protected IList<EnergyMeterValue> EnergyMeterValues
        {
            get { return m_energyMeterValueCollection; }
            set { m_energyMeterValueCollection = value; }
        }
        #endregion

        /// <summary>
        /// Return the collection of memory banks used for Modbus.
        /// </summary>
        /// <returns>List of used memory banks.</returns>
        public override List<ushort> UsedMemoryBanks()
        {
            // No memory banks are claimed; an empty list is returned on every call.
            return new List<ushort>();
        }
        /// <summary>
        /// Returns the list of Energy Meter Values for the device.
        /// </summary>
        /// <returns>Energy Meter Value Collection.</returns>
        internal IList<EnergyMeterValue> GetEnergyMeterValues()
        {
            // Returns a snapshot of the readings: a caller can enumerate or change the returned
            // list without affecting the stored one, and a later RefreshValues clearing the stored
            // list leaves an earlier snapshot intact.
            var copy = new List<EnergyMeterValue>(EnergyMeterValues.Count);
            copy.AddRange(EnergyMeterValues);
            return copy;
        }
        /// <summary>
        /// Read the instantaneous data for all the Energy Meters from Network.
        /// </summary>
        /// <param name="node">Network Node for which the data is requested.</param>
        protected void RefreshValues(NetworkNode node)
        {
            // Clearing comes before the read so readings from an earlier request are never mixed
            // with the new ones; if the read adds nothing, the list stays empty.
            EnergyMeterValues.Clear();
            ReadNodeValues(node);
        }
        #region Abstract Method Declaration
        public abstract void UpdateNode(NetworkNode node);
        protected abstract void ReadNodeValues(NetworkNode node);
        protected abstract void HandleMessage(CommunicationMessage message);
        #endregion
    }
