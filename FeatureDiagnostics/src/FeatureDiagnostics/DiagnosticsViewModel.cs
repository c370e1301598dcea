namespace FeatureDiagnostics
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using FeatureGenerics.ViewModel;

    /// <summary>
    /// The diagnostics view model.
    /// </summary>
    public class DiagnosticsViewModel : FeatureViewModel
    {
        #region Fields

        /// <summary>
        /// List of diagnostics values
        /// </summary>
        private IList<DiagnosticsValue> _values = new List<DiagnosticsValue>();
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// featureVersion defaults to 1 and featureIdExtension defaults to null, the same defaults
        /// the base constructor receives here.
        /// </summary>
        public DiagnosticsViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        /// <summary>
        /// Copy constructor used by Clone. The value list is copied into a new list, so adding or
        /// removing entries on the clone does not affect the source. The value objects themselves
        /// are shared.
        /// </summary>
        public DiagnosticsViewModel(DiagnosticsViewModel model) 
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this._values = new List<DiagnosticsValue>(model.Values);
            this.MaximumNominalCurrent = model.MaximumNominalCurrent;
            this.MainsNominalHighVoltage = model.MainsNominalHighVoltage;
            this.MaximumLedVoltage = model.MaximumLedVoltage;
            this.MainsStartingVoltage = model.MainsStartingVoltage;
            this.DriverBeta = model.DriverBeta;
            this.Specification = model.Specification;
            this.MainsNominalLowVoltage = model.MainsNominalLowVoltage;
            
            // base.Copy is called between the property assignments. Calling the base version
            // directly avoids the override below, which would replace the freshly copied list with
            // the source's list instance.
            base.Copy(model);
            
            this.DriverResistance = model.DriverResistance;
            this.MainsPerformanceLowVoltage = model.MainsPerformanceLowVoltage;
            this.MainsPerformanceHighVoltage = model.MainsPerformanceHighVoltage;
            this.DiagnosticsBinSetNumber = model.DiagnosticsBinSetNumber;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The maximum nominal current.
        /// </summary>
        public int? MaximumNominalCurrent { get; set; }

        /// <summary>
        /// The maximum led voltage.
        /// </summary>
        public int? MaximumLedVoltage { get; set; }
        
        /// <summary>
        /// The driver NTC resistance.
        /// </summary>
        public int? DriverResistance { get; set; }

        /// <summary>
        /// The driver beta.
        /// </summary>
        public int? DriverBeta { get; set; }

        /// <summary>
        /// The control unit bin set number.
        /// </summary>
        public int? DiagnosticsBinSetNumber { get; set; }

        /// <summary>
        /// The mains start voltage.
        /// </summary>
        public int? MainsStartingVoltage { get; set; }
        
        /// <summary>
        /// The control unit mains nominal low voltage in volt.
        /// </summary>
        public int? MainsNominalLowVoltage { get; set; }

        /// <summary>
        /// The control unit mains nominal high voltage in volt.
        /// </summary>
        public int? MainsNominalHighVoltage { get; set; }

        /// <summary>
        /// The control unit performance low voltage in volt.
        /// </summary>
        public int? MainsPerformanceLowVoltage { get; set; }

        /// <summary>
        /// The control unit performance high voltage in volt.
        /// </summary>
        public int? MainsPerformanceHighVoltage { get; set; }

        /// <summary>
        /// Gets or sets a list of values.
        /// </summary>
        public IList<DiagnosticsValue> Values
        {
            get
            {
                return _values;
            }

            // Replacing the list raises a change notification for "Values". Changing items inside
            // the list does not raise one.
            set 
            { 
                _values = value;
                InvokePropertyChanged("Values");
            }
        }

        public DiagnosticsValueSpecification Specification { get; set; }

        /// <summary>
        /// Gets the single value diagnostics values from the list of all diagnostics values.
        /// </summary>
        public IList<SingleDiagnosticsValue> SingleDiagnosticsValues
        {
            // Each typed view filters the list again and returns a new list on every read. Adding
            // to the returned list does not change Values.
            get
            {
                return this._values.OfType<SingleDiagnosticsValue>().ToList();
            }
        }

        /// <summary>
        /// Gets the list diagnostics values from the list of all diagnostics values.
        /// </summary>
        public IList<ListDiagnosticsValue> ListDiagnosticsValues
        {
            get
            {
                return this._values.OfType<ListDiagnosticsValue>().ToList();
            }
        }

        /// <summary>
        /// Gets the time diagnostics values from the list of all diagnostics values.
        /// </summary>
        public IList<TimeDiagnosticsValue> TimeDiagnosticsValues
        {
            get
            {
                return this._values.OfType<TimeDiagnosticsValue>().ToList();
            }
        }

        /// <summary>
        /// Gets the bit diagnostics values from the list of all diagnostics values.
        /// </summary>
        public IList<BitDiagnosticsValue> BitDiagnosticsValues
        {
            get
            {
                return this._values.OfType<BitDiagnosticsValue>().ToList();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The clone.
        /// </summary>
        /// <returns>
        /// Returns the cloned object.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone gets its own list and its own
            // copy of every property, including Specification.
            return new DiagnosticsViewModel(this);
        }

        /// <summary>
        /// The copy.
        /// </summary>
        /// <param name="model">
        /// The model to copy.
        /// </param>
        /// <exception cref="System.ArgumentException">
        /// If model is null or not a diagnostics view model.
        /// </exception>
        public override void Copy(FeatureViewModel model)
        {
            // Both null and any other view model type fail the same cast, so both end in the same
            // ArgumentException.
            var diagnosticsModel = model as DiagnosticsViewModel;
            if (diagnosticsModel == null)
            {
                throw new System.ArgumentException("This model cannot be null, and must be of type DiagnosticsViewModel");
            }

            // Unlike the copy constructor, this keeps the other model's list instance, so later
            // changes to that list show up here too. Only the list and the base state are copied;
            // the voltage, current and Specification properties keep their current values.
            this._values = diagnosticsModel.Values;
            base.Copy(diagnosticsModel);
            // The change event is raised once, after both the list and the base state are in
            // place.
            this.InvokeViewModelChanged();
        }

        public override void InitializeParameterDictionary()
        {
        }

        /// <summary>
        /// Other model types never compare equal; otherwise the base state is compared, as this
        /// model has no parameters.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var model = other as DiagnosticsViewModel;
            if (model == null)
            {
                return false;
            }

            return EqualsWithParams(model, compareEnable, compareConfiguration);
        }

        #endregion
    }
}
