using FeatureFenraraIndoor.NtcOnLedSet;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the NTC on LED set settings. Its view model is a FENRARA indoor view model, so
    /// the FENRARA control shows it, gated by the NtcOnLedSet privileges.
    /// </summary>
    internal class NtcOnLedSetView : FENRARAIndoorView
    {
        internal NtcOnLedSetView(NtcOnLedSetViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel, privileges, Feature.NtcOnLedSet)
        {
            Name = "NtcOnLedSetView";
        }
    }
}
