/*
 * View model for the DiiA energy feature that holds a list of energy meter values for display.
 * Values can be set only from inside the assembly, and each set raises a property change. Clone
 * goes through a private copy constructor that copies the base state and the value list. Copy
 * updates only the base state, with event subscriptions detached while it runs.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureEnergyMeter.DiiA
{
    public sealed class DiiAEnergyViewModel : FeatureViewModel, IEnergyMeterValues
    {
        private IList<EnergyMeterValue> _values = new List<EnergyMeterValue>();

        public DiiAEnergyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            SubscribeEvents();
        }

        private DiiAEnergyViewModel(DiiAEnergyViewModel model) : 
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // Copying into a new list means adding or removing entries on the clone leaves the
            // source list unchanged, though both lists hold the same EnergyMeterValue objects.
            _values = new List<EnergyMeterValue>(model.Values);
            base.Copy(model);
        }

        public IList<EnergyMeterValue> Values
        {
            get
            {
                return _values;
            }
            internal set
            {
                _values = value;

                InvokePropertyChanged(nameof(Values));
            }
        }

        public override object Clone()
        {
            return new DiiAEnergyViewModel(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return true;
        }

        public override void Copy(FeatureViewModel model)
        {
            // The base copy runs with no subscriptions attached, and _values is left as it was.
            UnsubscribeEvents();

            base.Copy(model);

            InvokeViewModelChanged();

            SubscribeEvents();
        }

        public override void InitializeParameterDictionary()
        {
            //DiiA energy does not support GetParameterValues, non writable parameters, or writable parameters
        }
        public List<EnergyMeterValue> GetValues()
        {
            // ToList returns a new list, so callers can change it without altering Values.
            return Values.ToList();
        }
    }
}
