using System.Configuration;


namespace Writespace.Dialogs.Properties
{
    /// <summary>
    /// The stored values of the editor and options windows, user-scoped so that Save writes them
    /// to the user's own settings file; DefaultSettingValue gives each one's starting value.
    /// </summary>
    internal sealed partial class Settings
    {
        private static readonly Settings _defaultInstance = (Settings) Synchronized(new Settings());

        public static Settings Default
        {
            get { return _defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public double MarginTop
        {
            get { return (double) this["MarginTop"]; }
            set { this["MarginTop"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("16")]
        public int FontSize
        {
            get { return (int) this["FontSize"]; }
            set { this["FontSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Consolas")]
        public string FontFamily
        {
            get { return (string) this["FontFamily"]; }
            set { this["FontFamily"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("150")]
        public string Margin
        {
            get { return (string) this["Margin"]; }
            set { this["Margin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("#202020")]
        public string BackgroundColor
        {
            get { return (string) this["BackgroundColor"]; }
            set { this["BackgroundColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("#E0E0E0")]
        public string Color
        {
            get { return (string) this["Color"]; }
            set { this["Color"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Left")]
        public string TextAlign
        {
            get { return (string) this["TextAlign"]; }
            set { this["TextAlign"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string Language
        {
            get { return (string) this["Language"]; }
            set { this["Language"] = value; }
        }
    }
}
