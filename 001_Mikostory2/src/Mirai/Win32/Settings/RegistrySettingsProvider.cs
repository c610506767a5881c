/*
 * Stores settings as values under a per-vendor, per-product key in the current user's registry.
 * The constructor builds the key path and adds window and update defaults to those of the base
 * class; Load, which the base class calls on initialization, replaces the in-memory settings with
 * the key's string and DWord values, and Save writes them back, creating the key if it is absent.
 */
namespace Mirai.Win32.Settings
{
    using Microsoft.Win32;
    using Mirai.Common.Settings;

    /// <summary>
    /// Represents a Win32 <see cref="SettingsProvider"/> that is backed by the Windows
    /// <see cref="Registry"/>.
    /// </summary>
    public class RegistrySettingsProvider : SettingsProvider
    {
        private const int DefaultWidth = 960;
        private const int DefaultHeight = 544;
        private const bool DefaultWindowed = true;
        private const string DefaultUpdateAddress = "http://127.0.0.1:8000/version.txt";

        /// <summary>
        /// The bool default is stored as 1 or 0 because only ints and strings round-trip through
        /// Save and Load, and GetInt casts the stored value to int.
        /// </summary>
        private const int DWordWindowed = DefaultWindowed ? 1 : 0;

        private readonly string subKey;

        public RegistrySettingsProvider(string vendor, string productName)
        {
            // For vendor A and product B the path is Software\A\B under HKEY_CURRENT_USER.
            this.subKey = string.Format(@"Software\{0}\{1}", vendor, productName);

            this.DefaultSettings.Add(WindowsKeys.Windowed, DWordWindowed);
            this.DefaultSettings.Add(WindowsKeys.Width, DefaultWidth);
            this.DefaultSettings.Add(WindowsKeys.Height, DefaultHeight);
            this.DefaultSettings.Add(WindowsKeys.UpdateAddress, DefaultUpdateAddress);
        }

        public override void Save()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(this.subKey, true);

            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(this.subKey);
            }

            foreach (var pair in this.Settings)
            {
                // Ints are written as DWord values and everything else as strings, matching the
                // two kinds Load reads back.
                if (pair.Value is int)
                {
                    key.SetValue(pair.Key, pair.Value, RegistryValueKind.DWord);
                }
                else
                {
                    key.SetValue(pair.Key, pair.Value, RegistryValueKind.String);
                }
            }

            // Now save the other types of values.
            foreach (var pair in this.Settings)
            {
                if (!(pair.Value is int))
                {
                    key.SetValue(pair.Key, pair.Value, RegistryValueKind.String);
                }
            }
        }

        public override void Load()
        {
            // Starting empty means values absent from the registry fall back to defaults; a
            // missing key leaves every setting at its default, and values of other kinds are
            // skipped.
            this.Settings.Clear();
            RegistryKey key = Registry.CurrentUser.OpenSubKey(this.subKey, true);
            if (key != null)
            {
                foreach (var name in key.GetValueNames())
                {
                    object value = key.GetValue(name);
                    var valueType = key.GetValueKind(name);
                    switch (valueType)
                    {
                        case RegistryValueKind.String:
                            this.Settings[name] = value as string;
                            break;
                        case RegistryValueKind.DWord:
                            this.Settings[name] = (int)value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Names used both as registry value names and as settings keys.
        /// </summary>
        public static class WindowsKeys
        {
            public const string Windowed = "Windowed";
            public const string Width = "Width";
            public const string Height = "Height";
            public const string UpdateAddress = "UpdateAddress";
        }
    }
}
