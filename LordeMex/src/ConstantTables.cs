using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the location view model.</summary>
internal static class NumericConstants
{
    internal static int ltj(int key) { return key; }
    internal static float mvf(int key) { return key; }
    internal static double mvg(int key) { return key; }
}

/// <summary>Numbered strings of the widgets.</summary>
internal static class cdm
{
    internal static string ltg(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}

/// <summary>Numbered values of the widgets.</summary>
internal static class cdp
{
    internal static int ltj(int key) { return key; }
}

namespace LordeMex.Features
{
    /// <summary>Numbered values of the feature controls.</summary>
    internal static partial class ValueLookup
    {
        internal static int ltj(int key) { return key; }
        internal static float mvf(int key) { return key; }
    }

    /// <summary>Numbered strings of the feature controls.</summary>
    internal static class StringLookup
    {
        internal static string ltg(int key) { return key.ToString(CultureInfo.InvariantCulture); }

        // Named entries (ZentevikEOLControl): a named entry's name stands as its text.
        internal static string tableLayoutPanel1 => nameof(tableLayoutPanel1);
        internal static string Arial => nameof(Arial);
        internal static string Feature_Enable => nameof(Feature_Enable);
        internal static string enabledCheckBox => nameof(enabledCheckBox);
        internal static string zentevikSlider1 => nameof(zentevikSlider1);
        internal static string EmptString => nameof(EmptString);
        internal static string wtf_EO_L2 => nameof(wtf_EO_L2);
    }

}
