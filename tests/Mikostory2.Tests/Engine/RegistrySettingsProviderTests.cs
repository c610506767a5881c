/*
 * Saves settings through one RegistrySettingsProvider, reads them through another, and checks the
 * defaults returned when nothing was saved. Each test instance gets a vendor name with a new GUID,
 * so its key under HKCU\Software never collides with another run's.
 */
using System;
using Microsoft.Win32;
using Mirai.Common.Settings;
using Mirai.Win32.Settings;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// RegistrySettingsProvider の保存と読み込みを、試験専用のベンダー名のキーで確かめる (Mono ではレジストリはファイル)。
    /// </summary>
    public class RegistrySettingsProviderTests : IDisposable
    {
        private readonly string vendor = "Mikostory2Tests-" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // Passing false means DeleteSubKeyTree does not throw when the key is absent, as in
            // the defaults test, which only loads.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + vendor, false);
        }

        [Fact]
        public void SavedValues_AreLoadedByANewProvider()
        {
            var saved = new RegistrySettingsProvider(vendor, "Product");
            saved.SetValue(RegistrySettingsProvider.WindowsKeys.Width, 1280);
            saved.SetValue(SettingsProvider.CommonKeys.Language, "en");
            saved.Save();

            // A second provider makes sure the values come back through Load and not from the
            // first object's memory.
            var loaded = new RegistrySettingsProvider(vendor, "Product");
            loaded.Load();

            Assert.Equal(1280, loaded.GetInt(RegistrySettingsProvider.WindowsKeys.Width));
            Assert.Equal("en", loaded.GetString(SettingsProvider.CommonKeys.Language));
        }

        [Fact]
        public void UnsetValues_FallBackToDefaults()
        {
            var settings = new RegistrySettingsProvider(vendor, "Product");
            settings.Load();

            Assert.Equal(960, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Width));
            Assert.Equal(544, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Height));
            Assert.Equal(1, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Windowed));
            Assert.Equal("ja", settings.GetString(SettingsProvider.CommonKeys.Language));
        }
    }
}
