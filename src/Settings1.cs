using System.Configuration;

namespace OfficeImageExtractor
{
    /// <summary>
    /// The program's settings: the stored serial and the product ID that Read compares.
    /// </summary>
    internal sealed class Settings1 : ApplicationSettingsBase
    {
        private static Settings1 defaultInstance = (Settings1)Synchronized(new Settings1());

        public static Settings1 Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Serial
        {
            get
            {
                return (string)this["Serial"];
            }
            set
            {
                this["Serial"] = value;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string ProductID
        {
            get
            {
                return (string)this["ProductID"];
            }
        }
    }
}
