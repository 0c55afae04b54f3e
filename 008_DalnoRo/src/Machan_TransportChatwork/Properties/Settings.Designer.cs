namespace Machan_TransportChatwork.Properties {
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default { get { return defaultInstance; } }

        /// <summary>The chat service's API base (App.config overrides it, e.g. with a local stand-in).</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.chatwork.com/v1")]
        public string ApiUrl { get { return ((string)(this["ApiUrl"])); } }
    }
}
