using System.Configuration;

namespace LordeMex.Properties
{
    /// <summary>
    /// The user settings the LordeMex controls read. No file gives IsSnakeCoil's default; it is
    /// the minimum, false.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsSnakeCoil
        {
            get { return (bool)this["IsSnakeCoil"]; }
            set { this["IsSnakeCoil"] = value; }
        }
    }
}
