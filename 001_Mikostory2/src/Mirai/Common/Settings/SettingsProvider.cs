namespace Mirai.Common.Settings
{
    using global::System.Collections.Generic;
    using Mirai.Common.System;

    /// <summary>
    /// Represents persistent user settings for a game.
    /// </summary>
    public abstract class SettingsProvider : MiraiProvider
    {
        /// <summary>
        /// Saves the current settings to the persistent store.
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Loads the stored user settings.
        /// </summary>
        public abstract void Load();

        protected Dictionary<string, object> Settings { get; private set; }

        protected Dictionary<string, object> DefaultSettings { get; private set; }

        /// <summary>
        /// Derived classes add their own defaults after this runs; Language defaults to "ja".
        /// </summary>
        public SettingsProvider()
        {
            this.Settings = new Dictionary<string, object>();
            this.DefaultSettings = new Dictionary<string, object>();
            this.DefaultSettings[CommonKeys.Language] = "ja";
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Load();
        }

        /// <summary>
        /// The key must exist in DefaultSettings or the indexer throws. A missing value is seeded
        /// from the default so a later Save writes it out.
        /// </summary>
        public string GetString(string key)
        {
            var defaultValue = this.DefaultSettings[key] as string;

            if (!this.Settings.ContainsKey(key))
            {
                this.Settings[key] = defaultValue;
            }

            return this.Settings[key] as string;
        }

        /// <summary>
        /// Same as GetString, but both casts throw if a stored or default value is not an int.
        /// </summary>
        public int GetInt(string key)
        {
            var defaultValue = (int)this.DefaultSettings[key];

            if (!this.Settings.ContainsKey(key))
            {
                this.Settings[key] = defaultValue;
            }

            return (int)this.Settings[key];
        }

        /// <summary>
        /// Only changes memory; nothing persists until Save is called.
        /// </summary>
        public void SetValue(string key, object value)
        {
            this.Settings[key] = value;
        }

        /// <summary>
        /// Encapsulates key names that are common to all devices.
        /// </summary>
        public static class CommonKeys
        {
            public static string Language = "Language";
        }
    }
}
