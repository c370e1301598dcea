using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeaturesHandler.ViewModel
{
	/// <summary>
	///     The basic view model data for the ActilumeWirelessModeViewModel. This contains all the basic data.
	/// </summary>
	public class ActiLumeWirelessModeGroupData : Parameter
	{
	    /// <summary>
	    ///     All the parameters in the dictionary.
	    /// </summary>
	    private readonly Dictionary<string, Parameter> _parameters = new Dictionary<string, Parameter>();

        /// <summary>
        ///     The occupancyMode Property.
        /// </summary>
	    private readonly Parameter<int> _occupancyMode = new Parameter<int>(ParamKeys.occupancyMode, StringsViewModel.readableOccupancyModeName);

        /// <summary>
        ///     Constructor that initializes basic properties.
        /// </summary>
        public ActiLumeWirelessModeGroupData()
			: base("", "")
		{
            // The occupancy mode range comes from the keys of the defaults dictionary, so a new
            // mode added there widens Min and Max without touching this class.
            var occupancyModeToIndexDictionary = ViewModelDefaults.ActiLumeWirelessModeViewModelDefaults.OccupancyModes;
			// The value starts at the lowest key, which keeps a fresh object inside its own range
			// before any clipping or validation runs.
			this._occupancyMode.Value = occupancyModeToIndexDictionary.Keys.Min(); ;
			this._occupancyMode.Min = occupancyModeToIndexDictionary.Keys.Min();
			this._occupancyMode.Max = occupancyModeToIndexDictionary.Keys.Max();
			this.InitializeParameterDictionary();
			this.SubscribeEvents();
		}

        /// <summary>
        ///     A copy constructor that takes another ActiLumeWirelessModeGroupData and copies the data.
        /// </summary>
        /// <param name="data">The ActiLumeWirelessModeGroupData that should be copied.</param>
        public ActiLumeWirelessModeGroupData(ActiLumeWirelessModeGroupData data)
			: base(data.Name, "")
		{
			// The parameter is cloned rather than shared, so edits to the copy never reach the
			// source object's occupancy mode.
			this._occupancyMode = (Parameter<int>)data.OccupancyMode.Clone();
			// The dictionary is filled after the clone, because it must hold this instance's own
			// parameter, not the source's.
			this.InitializeParameterDictionary();
			// Subscribing comes last, so the handlers attach to the parameters that are now in the
			// dictionary.
			this.SubscribeEvents();
		}

        /// <summary>
        ///     The Occupancy mode Property, connected to a GUI element.
        /// </summary>
		public Parameter<int> OccupancyMode
        {
            get
            {
                return this._occupancyMode;
            }
        }

        /// <summary>
        ///     Flag to messaging the object is valid for workflow to proceed.
        /// </summary>
        public override bool IsValid
		{
			get
			{
				var valid = true;
				// Every parameter is checked without stopping at the first failure; with an empty
				// dictionary the result is true.
				foreach (var parameter in this._parameters.Values)
				{
					valid &= parameter.IsValid;
				}

				return valid;
			}
		}

		internal Dictionary<string, Parameter> Parameters
		{
			get
			{
				return this._parameters;
			}
		}

		/// <summary>
		///     A copy method used to copy all the properties from another ActiLumeWirelessModeGroupData.
		/// </summary>
		/// <param name="other">The ActiLumeWirelessModeGroupData to copy from.</param>
		public override void Copy(Parameter other)
		{
		    var viewModel = (ActiLumeWirelessModeGroupData)other;

		    // Events are detached during the copy so the parameter's own change does not reach
		    // listeners one property at a time; a single "All" notification follows instead.
		    this.UnsubscribeEvents();
            this.OccupancyMode.Copy(viewModel.OccupancyMode);
		    this.SubscribeEvents();
		    this.InvokeParameterChanged(ParameterChangedEventArgs.PropertyName.All);
        }

		/// <summary>
		///     Method that checks if the properties of two ActiLumeWirelessModeGroupData are equal.
		/// </summary>
		/// <param name="other">The ActiLumeWirelessModeGroupData to compare equality with.</param>
		/// <returns>True if the all properties are equal, false otherwise.</returns>
		public override bool Equals(Parameter other)
		{
			var otherPar = other as ActiLumeWirelessModeGroupData;

			if (otherPar == null)
			{
				return false;
			}

			var equal = true;
			// Lookups in the other object use the same keys, which holds because both instances
			// fill their dictionaries through the same initializer.
			foreach (var parameter in this._parameters)
			{
				equal &= parameter.Value.Equals(otherPar.Parameters[parameter.Key]);
			}

			return equal;
		}

		/// <summary>
		///     The ToString method for this class.
		/// </summary>
		/// <returns>A string displaying the object.</returns>
		public override string ToString()
		{
			var str = string.Empty;

			str += string.Format(
				this.OccupancyMode.Name + @": {0}" + Environment.NewLine,
                this.OccupancyMode.Value);
            
			return str;
		}

		/// <summary>
		///     Clone method for the ActiLumeWirelessModeGroupData.
		/// </summary>
		/// <returns>A cloned copy of the object.</returns>
		public override object Clone()
		{
			return new ActiLumeWirelessModeGroupData(this);
		}

		/// <summary>
		///     Clip function for the ViewModel.
		/// </summary>
		public override void Clip()
		{
			foreach (var parameter in this._parameters.Values)
			{
				parameter.Clip();
			}

			// The combined status and message are rebuilt after clipping, because clipping can
			// change which parameters are in range.
			this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
		}

		/// <summary>
		///     Validation function for the ViewModel.
		/// </summary>
		public override void Validate()
		{
			foreach (var parameter in this._parameters.Values)
			{
				parameter.Validate();
			}

			// Status is recomputed from all parameters, so one failing parameter marks the whole
			// group.
			this._status = ViewModelUtility.GetCombinedStatus(this._parameters.Values.ToList(), ref this._message);
		}

		/// <summary>
		///     Serialize method for the ActilumeWirelessModeViewModel. Serializes the parameters.
		/// </summary>
		/// <returns>The serialized ActilumeWirelessModeViewModel.</returns>
		public override SerializedFeatureItemData Serialize()
		{
            SerializedFeatureItemData serializedFeature = new SerializedFeatureItemData(this.ReadableName, string.Empty, "");

			foreach (var parameter in this._parameters.Values)
			{
				serializedFeature.ItemValues.Add(parameter.Serialize());
			}

			return serializedFeature;
		}
        /// <summary>
        ///     Subscribes to all ParameterChanged events for its parameters.
        /// </summary>
        private void SubscribeEvents()
        {
            foreach (var parameter in this._parameters.Values)
            {
                parameter.ParameterChanged += this.OnParameterChanged;
            }
        }
        /// <summary>
        ///     Unsubscribes to all ParameterChanged events for its parameters.
        /// </summary>
        private void UnsubscribeEvents()
        {
            foreach (var parameter in this._parameters.Values)
            {
                parameter.ParameterChanged -= this.OnParameterChanged;
            }
        }

        /// <summary>
        ///     Fires when one of the sub parameters is changed.
        /// </summary>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            this.InvokeParameterChanged(eventArgs.PropertyThatChanged);
        }

        #region Private Methods
        /// <summary>
        ///     Private method that adds all the parameters to the dictionary.
        /// </summary>
        private void InitializeParameterDictionary()
		{
            // This key must stay unique, since Dictionary.Add throws on a duplicate key; the
            // method is only called once per instance.
            this._parameters.Add(ParamKeys.occupancyMode, this._occupancyMode);
		}
		#endregion
	}
}
