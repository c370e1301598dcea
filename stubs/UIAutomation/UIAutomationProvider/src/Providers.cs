// Stands in for the .NET Framework UI Automation assembly UIAutomationProvider, which Mono lacks:
// the provider interfaces a control implements to be its own automation element.
namespace System.Windows.Automation.Provider
{
    public enum ProviderOptions
    {
        ServerSideProvider = 2,
    }

    public interface IRawElementProviderSimple
    {
        ProviderOptions ProviderOptions { get; }

        IRawElementProviderSimple HostRawElementProvider { get; }

        object GetPatternProvider(int patternId);

        object GetPropertyValue(int propertyId);
    }

    public interface IToggleProvider
    {
        ToggleState ToggleState { get; }

        void Toggle();
    }
}
