/*
 * Holds the user-scoped DefaultPrinter setting, stored under that key, in one shared instance
 * reached through Default.
 */
namespace SysConfigApp.Properties
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from different threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// 默认打印机，为空时使用当前打印机
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultPrinter
        {
            get
            {
                return ((string)(this["DefaultPrinter"]));
            }
            set
            {
                // A new value lasts for the process and reaches the user's settings file only if
                // Save is called.
                this["DefaultPrinter"] = value;
            }
        }
    }
}
