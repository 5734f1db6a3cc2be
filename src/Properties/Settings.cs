/*
 * Keeps a login name and password for each user and a fixed server address in .NET application
 * settings, all read through one shared instance.
 */
using System.Configuration;

namespace TheEdge.Properties
{
    /// <summary>
    /// The user's saved login and the address of the server that the program's URLs are built from.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User-scoped values can be changed and saved for each user, and they start empty.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Username
        {
            get { return (string)this["Username"]; }
            set { this["Username"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }

        /// <summary>
        /// Application-scoped values are read-only at run time, so this property has no setter.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://localhost:8080")]
        public string ServerAddress
        {
            get { return (string)this["ServerAddress"]; }
        }
    }
}
