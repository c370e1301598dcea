/*
 * Holds one dimmer schedule entry and the view model for the dual-channel feature. Scene entries
 * sort by hour and minute only, but count as equal only when all five fields match. The view
 * model's Copy unsubscribes, copies the base state, resubscribes and then signals a change.
 * Setting the demo light level raises an event carrying the new value.
 */
using System;
using FeatureGenerics.ViewModel;

// ReSharper disable once CheckNamespace
namespace FeatureDynadimmerDualChannel
{
	public class DynadimmerDualChannelScriptScene : IEquatable<DynadimmerDualChannelScriptScene>, IComparable
	{
		/// <summary>
		/// The index is set after the four-argument constructor has run, replacing the zero it
		/// stores.
		/// </summary>
		public DynadimmerDualChannelScriptScene(int fade, int dimLevel, int hour, int minute, int index) : this(fade, dimLevel, hour, minute)
		{
			SceneIndex = index;
		}

		public DynadimmerDualChannelScriptScene(int fade, int dimLevel, int hour, int minute)
		{
			SceneIndex = 0;
			Fade = fade;
			DimLevel = dimLevel;
			Hour = hour;
			Minute = minute;
		}

		public int SceneIndex { get; private set; }
		public int Fade { get; set; }
		public int DimLevel { get; set; }
		public int Hour { get; set; }
		public int Minute { get; set; }

		public bool Equals(DynadimmerDualChannelScriptScene other)
		{
			// Two scenes at the same time can compare as 0 in CompareTo yet be unequal here, since
			// this also checks fade, level and index.
			return other != null && (this.Fade == other.Fade && DimLevel == other.DimLevel) &&
				   this.Hour == other.Hour && Minute == other.Minute && SceneIndex == other.SceneIndex;
		}

		/// <summary>
		/// Orders by Hour, then Minute, ignoring the other fields; for example, 6:30 against 6:45
		/// gives -1. The cast throws for any other type, and a null obj throws when its fields are
		/// read.
		/// </summary>
		public int CompareTo(object obj)
		{
			DynadimmerDualChannelScriptScene other = (DynadimmerDualChannelScriptScene)obj;

			if (other.Hour > this.Hour)
				return -1;

			if (other.Hour < this.Hour)
				return 1;

			if (other.Minute > Minute)
				return -1;

			if (other.Minute < Minute)
				return 1;

			return 0;
		}
	}

	public sealed class DynadimmerDualChannelViewModel : DynadimmerDualChannelViewModelData
	{
		/// <summary>
		/// Makes SubscribeEvents and UnsubscribeEvents safe to repeat, so the base subscriptions
		/// are never added or removed twice.
		/// </summary>
		private bool _subscribed;
		private int _demoLightLevel;

		public DynadimmerDualChannelViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			SubscribeEvents();
		}

		/// <summary>
		/// The data part of this view model; the view model is its own data.
		/// </summary>
		public DynadimmerDualChannelViewModelData ViewModelData => this;

		public event EventHandler<DemoEventArgs> DemoPowerLevelChanged;

		public int DemoLightLevel
		{
			get { return _demoLightLevel; }
			set
			{
				_demoLightLevel = value;
				OnDemoPowerLevelChanged();
			}
		}

		public override void Copy(FeatureViewModel model)
		{
			UnsubscribeEvents();
			base.Copy(model);
			SubscribeEvents();
			InvokeViewModelChanged(false);
		}

		public override void SubscribeEvents()
		{
			if (_subscribed)
				return;

			base.SubscribeEvents();
			_subscribed = true;
		}

		public override void UnsubscribeEvents()
		{
			if (!_subscribed)
				return;

			base.UnsubscribeEvents();
			_subscribed = false;
		}

		private void OnDemoPowerLevelChanged()
		{
			var handler = DemoPowerLevelChanged;

			if (handler == null)
				return;

			handler(this, new DemoEventArgs
			{
				LightLevel = DemoLightLevel
			});
		}
	}
}
