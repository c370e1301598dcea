/*
 * Keeps a feature view model in step with edits to seven of its parameters. The constructor
 * attaches a handler to each parameter's ParameterChanged event. Each handler runs
 * ValidateAndCorrect, some also reset min/max defaults, and then each raises a property change
 * named after its parameter. Handlers that reset defaults or react to the LED setting detach all
 * subscriptions first and reattach afterwards, so events raised during that work reach none of
 * these handlers. The _subscribed flag makes subscribing and unsubscribing repeatable, which lets
 * the handlers and Copy nest these calls.
 */
using System;
using ViewModelValidator = FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;

namespace FeatureFenraraIndoor
{
	public class FENRARAIndoorViewModel : FENRARAIndoorViewModelData
	{
		#region Members

		/// <summary>
		/// True while the seven handlers are attached; both subscription methods check it, so a
		/// handler is not added twice or removed when absent.
		/// </summary>
		private bool _subscribed;

		#endregion Members

		#region Constructors

		public FENRARAIndoorViewModel(string featureId, string readableName, ViewModelValidator.ValidateModel modelValidator, ViewModelValidator.CorrectModel modelCorrector, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, modelValidator, modelCorrector, featureVersion, featureIdExtension)
		{
			// Runs after the base constructor, so the handlers are attached to the parameters it
			// set up.
			SubscribeEvents();
		}

		#endregion Constructors

		#region Functions

		public override void Copy(FeatureViewModel model)
		{
			// While detached, no handler here runs during base.Copy; resubscribing afterwards
			// attaches to whatever Parameters holds once the copy is done.
			UnsubscribeEvents();
			base.Copy(model);
			SubscribeEvents();
			InvokeViewModelChanged(false);
		}

		public override void SubscribeEvents()
		{
			if (!_subscribed)
			{
				Parameters[FENRARAIndoorParameters.HasTurnOffPoint].ParameterChanged += hasTurnOffPoint_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged += Schedule_ParameterChanged;
				Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged += MinValueDistance_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Betavalue].ParameterChanged += betavalue_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Resistancevalue].ParameterChanged += resistancevalue_ParameterChanged;
				Parameters[FENRARAIndoorParameters.SelectedResistance].ParameterChanged += SelectedResistance_ParameterChanged;
				Parameters[FENRARAIndoorParameters.LedLightEnginesEnabled].ParameterChanged += LedLightEnginesEnabled_ParameterChanged;

				_subscribed = true;
			}
		}

		public override void UnsubscribeEvents()
		{
			if (_subscribed)
			{
				// Detaches in reverse order of SubscribeEvents, and clears the flag only after all
				// seven are removed.
				Parameters[FENRARAIndoorParameters.LedLightEnginesEnabled].ParameterChanged -= LedLightEnginesEnabled_ParameterChanged;
				Parameters[FENRARAIndoorParameters.SelectedResistance].ParameterChanged -= SelectedResistance_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Resistancevalue].ParameterChanged -= resistancevalue_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Betavalue].ParameterChanged -= betavalue_ParameterChanged;
				Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged -= MinValueDistance_ParameterChanged;
				Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged -= Schedule_ParameterChanged;
				Parameters[FENRARAIndoorParameters.HasTurnOffPoint].ParameterChanged -= hasTurnOffPoint_ParameterChanged;
				_subscribed = false;
			}
		}

		private void MinValueDistance_ParameterChanged(object sender, EventArgs e)
		{
			ValidateAndCorrect();
			InvokePropertyChanged(FENRARAIndoorParameters.MinValueDistance);
		}

		/// <summary>
		/// Handlers are detached during both correction and the defaults reset, so neither step
		/// re-enters them; the property change is raised only after they are reattached.
		/// </summary>
		private void resistancevalue_ParameterChanged(object sender, EventArgs eventArgs)
		{
			UnsubscribeEvents();
			ValidateAndCorrect();
			InitMinMaxDefaults();
			SubscribeEvents();
			InvokePropertyChanged(FENRARAIndoorParameters.Resistancevalue);
		}

		private void betavalue_ParameterChanged(object sender, EventArgs eventArgs)
		{
			UnsubscribeEvents();
			ValidateAndCorrect();
			InitMinMaxDefaults();
			SubscribeEvents();
			InvokePropertyChanged(FENRARAIndoorParameters.Betavalue);
		}

		private void Schedule_ParameterChanged(object sender, EventArgs eventArgs)
		{
			ValidateAndCorrect();
			InvokePropertyChanged(FENRARAIndoorParameters.Schedule);
		}

		private void hasTurnOffPoint_ParameterChanged(object sender, EventArgs eventArgs)
		{
			ValidateAndCorrect();
			InvokePropertyChanged(FENRARAIndoorParameters.HasTurnOffPoint);
		}

		private void LedLightEnginesEnabled_ParameterChanged(object sender, EventArgs eventArgs)
		{
			UnsubscribeEvents();
			ValidateAndCorrect();
			SubscribeEvents();
			InvokePropertyChanged(FENRARAIndoorParameters.LedLightEnginesEnabled);
		}

		/// <summary>
		/// Unlike the beta and resistance handlers, this one resets the min/max defaults before
		/// validation rather than after.
		/// </summary>
		private void SelectedResistance_ParameterChanged(object sender, EventArgs eventArgs)
		{
			UnsubscribeEvents();
			InitMinMaxDefaults();
			ValidateAndCorrect();
			SubscribeEvents();
			InvokePropertyChanged(FENRARAIndoorParameters.SelectedResistance);
		}
		#endregion Functions
	}
}
