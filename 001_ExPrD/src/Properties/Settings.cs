using System.Configuration;
using System.Drawing;

namespace ExPrD.Properties
{
    /// <summary>
    /// The user's settings of the program, kept by the .NET settings provider in the user's profile.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono's settings provider writes a user setting that was not assigned in this run as an
        /// empty value, so each one is assigned its current value before the save.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                if (property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                {
                    this[property.Name] = this[property.Name];
                }
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowEditor
        {
            get { return (bool)this["ShowEditor"]; }
            set { this["ShowEditor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowPrintCurrent
        {
            get { return (bool)this["ShowPrintCurrent"]; }
            set { this["ShowPrintCurrent"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowPrintRAW
        {
            get { return (bool)this["ShowPrintRAW"]; }
            set { this["ShowPrintRAW"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool EnableNetworkCalls
        {
            get { return (bool)this["EnableNetworkCalls"]; }
            set { this["EnableNetworkCalls"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ServerURL
        {
            get { return (string)this["ServerURL"]; }
            set { this["ServerURL"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("ExPrD.RecentFiles.xml")]
        public string RecentFilesSource
        {
            get { return (string)this["RecentFilesSource"]; }
            set { this["RecentFilesSource"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Data/ExPrD.db")]
        public string DbRelativePath
        {
            get { return (string)this["DbRelativePath"]; }
        }

        /// <summary>
        /// The account SendMailUsingSMTP logs on to its mail server with; the application's
        /// config file can give another one without a rebuild.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("username")]
        public string SmtpUserName
        {
            get { return (string)this["SmtpUserName"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("password")]
        public string SmtpPassword
        {
            get { return (string)this["SmtpPassword"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Orange")]
        public Color FocusColor
        {
            get { return (Color)this["FocusColor"]; }
            set { this["FocusColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Red")]
        public Color ObjectBorderColor
        {
            get { return (Color)this["ObjectBorderColor"]; }
            set { this["ObjectBorderColor"] = value; }
        }
    }
}
