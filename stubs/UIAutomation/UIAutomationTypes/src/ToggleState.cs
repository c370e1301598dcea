// Stands in for the .NET Framework UI Automation assembly UIAutomationTypes, which Mono lacks:
// the toggle states a toggle provider reports.
namespace System.Windows.Automation
{
    public enum ToggleState
    {
        Off = 0,
        On = 1,
    }
}
