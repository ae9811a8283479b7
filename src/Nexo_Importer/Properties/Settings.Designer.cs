namespace Nexo_Importer.Properties
{
    /// <summary>
    /// The user's choices in the main window, kept between runs (UI_Wczytaj reads them,
    /// UI_Zapisz writes them).
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("0")]
        public int UI_RodzajIdx
        {
            get { return ((int)(this["UI_RodzajIdx"])); }
            set { this["UI_RodzajIdx"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("0")]
        public int UI_RozpoznawanieIdx
        {
            get { return ((int)(this["UI_RozpoznawanieIdx"])); }
            set { this["UI_RozpoznawanieIdx"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("False")]
        public bool UI_AktualizujKh
        {
            get { return ((bool)(this["UI_AktualizujKh"])); }
            set { this["UI_AktualizujKh"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UI_KontrolaDuplikacji
        {
            get { return ((bool)(this["UI_KontrolaDuplikacji"])); }
            set { this["UI_KontrolaDuplikacji"] = value; }
        }
    }
}
