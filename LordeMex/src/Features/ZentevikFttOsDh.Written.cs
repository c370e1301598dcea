using System;

namespace LordeMex.Features
{
    /// <summary>
    /// Members the ZentevikFttOsDh pieces call and no piece holds, written from their callers: the
    /// event fields behind the custom events, the "updating" brackets around programmatic writes
    /// (they detach the control's own change handler, so such a write raises no change event) and
    /// the two setter helpers.
    /// </summary>
    public partial class ZentevikFttOsDh
    {
        private EventHandler fieldTaskLevelHandler;
        private EventHandler ecoOnLevelHandler;
        private EventHandler backgroundLightLevelHandler;
        private EventHandler holdTimeHandler;
        private EventHandler prolongTimeHandler;
        private EventHandler prolongTimeChangedHandler;
        private EventHandler graceFadingChangedHandler;

        private void SetUpdateMode(bool updating) { SubscribeToFieldTaskLevelChangedEvent(!updating); }

        private void SetEcoOnLevelEnableState(bool updating) { SubscribeToEcoOnLevelChangedEvent(!updating); }

        private void SetBackgroundLightLevelEnableState(bool updating) { SubscribeToBackgroundLightLevelChangedEvent(!updating); }

        private void SetBackgroundLightLevelUpdating(bool updating) { SubscribeToBackgroundLightLevelChangedEvent(!updating); }

        private void SetHoldTimeUpdating(bool updating) { SubscribeToHoldTimeChangedEvent(!updating); }

        private void SetProlongTimeUpdating(bool updating) { SubscribeToProlongTimeChangedEvent(!updating); }

        private void SetOccupancyUpdating(bool updating) { SubscribeToOccupancyModeChangedEvent(!updating); }

        private void SetDaylightBasedControlUpdating(bool updating) { SubscribeToDaylightBaseControlChangedEvent(!updating); }

        private void SetLedIndicatorUpdating(bool updating) { SubscribeToLedIndicatorChangedEvent(!updating); }

        private void SetProlongInfinite(bool value)
        {
            Utility.Threading.ExecuteAction(() => SetProlongTimeInfinite(value), this);
        }

        private static void SetSliderProperty(ZentevikSlider slider, Action<ZentevikSlider> set) { set(slider); }

        private static void SetLabelValue(ZentevikStatusDecorator decorator, Action<ZentevikStatusDecorator> set) { set(decorator); }
    }
}
