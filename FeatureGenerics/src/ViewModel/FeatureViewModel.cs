/*
 * Abstract base for a feature's view model: it holds named parameters, an enable flag with version
 * data, and turns parameter changes into validation and PropertyChanged notifications. Subclasses
 * fill Parameters in InitializeParameterDictionary, then SubscribeEvents hooks each parameter to
 * ParameterChanged. That handler runs the shared ViewModelValidator, using delegates the subclass
 * supplies, and re-raises the change by parameter name. Equality, copying and serialization all
 * walk the same Parameters dictionary, keyed by parameter name.
 */
using FeatureGenerics.Validator.ViewModelValidator;
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using CommLayerInterface;
using FeatureGenerics;
using System.Collections.Concurrent;

namespace FeatureGenerics.ViewModel
{
	public abstract class FeatureViewModel : INotifyPropertyChanged, IEquatable<FeatureViewModel>, ICloneable
	{
		/// <summary>
		/// Static, so a single dictionary is shared by every view model instance of every feature
		/// type.
		/// </summary>
		public static Dictionary<string, object> ExchangeTags = new Dictionary<string, object>();

		protected bool _enabled;
		/// <summary>
		/// Only ViewModelReplaced consults this flag; FeatureEnabledChanged and PropertyChanged are
		/// raised regardless of it.
		/// </summary>
		public bool FireEvents { get; private set; } = true;

		private readonly ViewModelValidator _validator = new ViewModelValidator();

		public event EventHandler FeatureEnabledChanged;
		public event EventHandler ViewModelReplaced;

		/// <summary>
		/// Both flags start true, so Equals compares enable state and configuration unless
		/// EqualsWithParams narrows them for a single call.
		/// </summary>
		private bool _compareConfiguration = true;
		private bool _compareEnable = true;

		/// <summary> When it is true, viewmodel has passed a starstopdim value        /// </summary>		
		public bool Startstopdimhasvalue { get; set; }

		public bool LFITEnabled { get; set; }

		public bool MinimumLampDetectionDimLevelEnabled { get; set; }

		public abstract object Clone();

		protected FeatureViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
		{
			HasEnabled = true;
			FeatureVersion = featureVersion;
			FeatureIdExtension = featureIdExtension;
			ReadableName = readableName;
			FeatureId = featureId;
			LFITEnabled = true;
			MinimumLampDetectionDimLevelEnabled = true;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string ReadableName { get; }

		public string FeatureId { get; private set; }

		public int FeatureVersion { get; private set; }

		public int? FeatureIdExtension { get; }

		public bool HasEnabled { get; set; }

		public virtual bool FeatureEnabled
		{
			get { return _enabled; }
			set
			{
				// When HasEnabled is false, assignments are silently ignored, and the event fires
				// only on a real change, so setting true twice raises it once.
				if (HasEnabled && value != _enabled)
				{
					_enabled = value;
					InvokeFeatureEnabledChanged();
				}
			}
		}

		public virtual bool IsValid
		{
			// An empty Parameters dictionary counts as valid, since All returns true for no
			// elements.
			get { return this.Parameters.All(p => p.Value.IsValid); }
		}

		public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

		public bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			bool res;
			// The flags are instance fields read by Equals, so they are set for this one call and
			// then restored to true.
			this._compareEnable = compareEnable;
			this._compareConfiguration = compareConfiguration;
			res = this.Equals(other);
			this._compareEnable = true;
			this._compareConfiguration = true;
			return res;
		}

		public bool Equals(FeatureViewModel other)
		{
			if (other == null)
			{
				return false;
			}

			// A count mismatch fails at once, whatever the compare flags say.
			if (other.Parameters.Count != Parameters.Count)
			{
				return false;
			}

			bool result = true;

			if (this._compareEnable)
			{
				result &= FeatureVersion == other.FeatureVersion;
				result &= HasEnabled == other.HasEnabled;
				result &= _enabled == other._enabled;
			}

			// A parameter name missing from other returns false immediately; otherwise mismatches
			// accumulate in result, and ExtendedEquals still has the final say.
			if (this._compareConfiguration)
			{
				foreach (var param in this.Parameters)
				{
					string paramName = param.Key;
					if (!other.Parameters.ContainsKey(paramName))
					{
						return false;
					}

					var otherParam = other.Parameters[paramName];
					var thisParam = param.Value;

					result &= otherParam.Equals(thisParam);
				}
			}

			return result && ExtendedEquals(other);
		}

		public virtual List<SerializedFeatureItemData> Serialize()
		{
			// With no readable name, a single placeholder item is returned and no parameters are
			// serialized.
			if (string.IsNullOrEmpty(ReadableName))
			{
				return new List<SerializedFeatureItemData>()
				{
					new SerializedFeatureItemData(Strings.Control_FeatureId_Empty, "", "", null)
				};
			}

			List<SerializedFeatureItemData> modelTypes = new List<SerializedFeatureItemData>();
			// ReadableName acts as a format string when an extension exists, so "Output {0}" with
			// extension 2 yields "Output 2".
			string name = FeatureIdExtension != null ? string.Format(ReadableName, FeatureIdExtension.Value) : ReadableName;
			SerializedFeatureItemData serializedFeatureModel = new SerializedFeatureItemData(name, "", "", null);

			if (HasEnabled)
			{
				serializedFeatureModel.ItemValues.Add(new SerializedFeatureItemData(Strings.Feature_Menu_Enabled, this.FeatureEnabled.ToString(), "", null));
			}

			foreach (var parameter in this.Parameters)
			{
				serializedFeatureModel.ItemValues.Add(parameter.Value.Serialize());
			}

			modelTypes.Add(serializedFeatureModel);

			return modelTypes;
		}

		#region Events

		public void SuspendEvents()
		{
			FireEvents = false;
		}

		public void ResumeEvents()
		{
			FireEvents = true;
		}

		public void InvokeViewModelChanged(bool forceFireEvent = false)
		{
			if (this.ViewModelReplaced != null)
			{
				// forceFireEvent raises the event even while SuspendEvents is in effect.
				if (this.FireEvents || forceFireEvent)
				{
					EventHandler tmp = ViewModelReplaced;
					if (tmp != null)
					{
						tmp(this, new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Copies the other model's values to this one
		/// Is overriden for each feature's view model to copy/update all other values
		/// make sure to call Validate after calling this!
		/// </summary>
		public virtual void Copy(FeatureViewModel model)
		{
			this.HasEnabled = model.HasEnabled;
			// Writes the field directly, bypassing the FeatureEnabled setter, so neither the
			// HasEnabled check nor FeatureEnabledChanged applies.
			this._enabled = model.FeatureEnabled;
			this.FeatureVersion = model.FeatureVersion;
			this.LFITEnabled = model.LFITEnabled;
			this.MinimumLampDetectionDimLevelEnabled = model.MinimumLampDetectionDimLevelEnabled;
			// Copying FireEvents means a suspended source leaves this model suspended too.
			this.FireEvents = model.FireEvents;

			foreach (var p in model.Parameters)
			{
				var key = p.Key;
				var value = p.Value;
				// Every parameter name in model must already exist here, because the Dictionary
				// indexer throws KeyNotFoundException for a missing key.
				this.Parameters[key].Copy(value);
			}
		}

		protected void InvokeFeatureEnabledChanged()
		{
			if (this.FeatureEnabledChanged != null)
			{
				var tmp = FeatureEnabledChanged;
				if (tmp != null)
				{
					tmp(this, new EventArgs());
				}
			}
		}

		protected void InvokePropertyChanged(string paramName)
		{
			if (this.PropertyChanged != null)
			{
				var tmp = PropertyChanged;
				if (tmp != null)
				{
					tmp(this, new PropertyChangedEventArgs(paramName));
				}
			}
		}

		protected virtual void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
		{
			// Validation runs only for changes other than Value and LimitsAndValue; CanClip picks
			// ValidateAndCorrect over plain Validate.
			if (eventArgs.PropertyThatChanged != ParameterChangedEventArgs.PropertyName.Value
				&& eventArgs.PropertyThatChanged != ParameterChangedEventArgs.PropertyName.LimitsAndValue)
			{
				if (eventArgs.CanClip)
				{
					this.ValidateAndCorrect();
				}
				else
				{
					this.Validate();
				}
			}

			// The sender must be a Parameter, or this cast throws InvalidCastException;
			// PropertyChanged is raised for every change kind.
			Parameter p = (Parameter)sender;
			InvokePropertyChanged(p.Name);
		}

		#endregion Events

		#region Validation stuff
		/// <summary>
		/// UnsubscribeEvents detaches only from the parameters held at the time of the call, so
		/// replacing this dictionary after subscribing leaves the earlier parameters attached.
		/// </summary>
		public Dictionary<string, Parameter> Parameters { get; set; } = new Dictionary<string, Parameter>();

		public abstract void InitializeParameterDictionary();

		/// <summary>
		/// Write-only pass-throughs: the subclass installs its model-level checks and corrections
		/// on the shared validator.
		/// </summary>
		protected ValidateModel ValidateModelDelegate
		{
			set
			{ this._validator.SetValidateModelDelegate(value); }
		}

		protected CorrectModel CorrectModelDelegate
		{
			set
			{ this._validator.SetCorrectModelDelegate(value); }
		}

		protected ViewModelValidator Validator
		{
			get { return _validator; }
		}

		public void Validate()
		{
			this._validator.Validate(this);
		}

		public void ValidateAndCorrect()
		{
			this._validator.ValidateAndCorrect(this);
		}

		/// <summary>
		/// Compare the parameters of 2 ViewModels except those which are in the list of forbidden paramaters to be compared.
		/// The list of parameters to be skiped should be declared in each feature.
		/// </summary>
		public bool ParametersAreEqualExcept(List<string> parameterNamesToSkip, FeatureViewModel other)
		{
			// The count check includes skipped parameters, but a skipped name need not exist in
			// other.
			if (this.Parameters.Count != other.Parameters.Count)
			{
				return false;
			}

			bool result = true;

			foreach (var param in this.Parameters)
			{
				if (parameterNamesToSkip.Contains(param.Key))
				{
					continue;
				}

				if (!other.Parameters.ContainsKey(param.Key))
				{
					return false;
				}

				var thisParam = param.Value;
				var otherParam = other.Parameters[param.Key];

				result &= thisParam.Equals(otherParam);
			}

			return result;
		}
		#endregion Validation stuff

		public virtual bool ExtendedEquals(FeatureViewModel other)
		{
			return true;
		}

		/// <summary>
		/// SubscribeEvents and UnsubscribeEvents must be overriden if you have other stuff to bind adittionally.
		/// </summary>
		public virtual void SubscribeEvents()
		{
			// Reads the current Parameters, so it must run after InitializeParameterDictionary,
			// and calling it twice attaches the handler twice.
			foreach (var p in this.Parameters.Values)
			{
				p.ParameterChanged += ParameterChanged;
			}
		}

		public virtual void UnsubscribeEvents()
		{
			foreach (var p in this.Parameters.Values)
			{
				p.ParameterChanged -= ParameterChanged;
			}
		}
	}
}
