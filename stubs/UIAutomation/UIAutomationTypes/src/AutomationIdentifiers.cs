// Stands in for the .NET Framework UI Automation assembly UIAutomationTypes, which Mono lacks:
// the identifiers a control compares pattern and property ids against. The ids are the UI
// Automation ones, so each property stays distinct.
namespace System.Windows.Automation
{
    public class AutomationIdentifier
    {
        internal AutomationIdentifier(int id)
        {
            Id = id;
        }

        public int Id { get; }
    }

    public class AutomationPattern : AutomationIdentifier
    {
        internal AutomationPattern(int id) : base(id) { }
    }

    public class AutomationProperty : AutomationIdentifier
    {
        internal AutomationProperty(int id) : base(id) { }
    }

    public class ControlType : AutomationIdentifier
    {
        internal ControlType(int id) : base(id) { }

        public static readonly ControlType CheckBox = new ControlType(50002);
    }

    public static class TogglePatternIdentifiers
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern(10015);
    }

    public static class AutomationElementIdentifiers
    {
        public static readonly AutomationProperty BoundingRectangleProperty = new AutomationProperty(30001);
        public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty(30003);
        public static readonly AutomationProperty NameProperty = new AutomationProperty(30005);
        public static readonly AutomationProperty IsEnabledProperty = new AutomationProperty(30010);
        public static readonly AutomationProperty ClassNameProperty = new AutomationProperty(30012);
        public static readonly AutomationProperty ClickablePointProperty = new AutomationProperty(30014);
        public static readonly AutomationProperty IsTogglePatternAvailableProperty = new AutomationProperty(30041);
    }
}
