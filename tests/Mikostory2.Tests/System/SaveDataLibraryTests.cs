/*
 * Points SaveDataLibrary at a new temporary folder for each test instance, writes slots, the
 * autosave and system data, and then calls Initialize again to read them back as the next start
 * would.
 */
using System;
using System.IO;
using Mikostory2.Data;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// SaveDataLibrary のスロット・自動保存・システムデータを一時フォルダのファイルに書き、読み直して確かめる。
    /// </summary>
    [Collection("SaveDataLibrary")]
    public class SaveDataLibraryTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mikostory2-save-" + Guid.NewGuid().ToString("N"));

        public SaveDataLibraryTests()
        {
            SaveDataLibrary.StoragePath = dir;
            SaveDataLibrary.Initialize();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedData_IsReadBackByTheNextStart()
        {
            // IsFirstSave is true in an empty folder and turns false after the saves below.
            Assert.True(SaveDataLibrary.IsFirstSave());

            SaveDataLibrary.CurrentData.CurrentPartID = 5050;
            SaveDataLibrary.Save(3);
            SaveDataLibrary.AutoSave();
            SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(2);
            SaveDataLibrary.SaveSystem();
            Assert.False(SaveDataLibrary.IsFirstSave());

            // This second Initialize rereads the files written above.
            SaveDataLibrary.Initialize();

            Assert.Equal(5050, SaveDataLibrary.CurrentData.CurrentPartID);
            Assert.Equal(5050, SaveDataLibrary.SavedLibrary[3].CurrentPartID);
            // Slot 4 was never written, so it reads back as null.
            Assert.Null(SaveDataLibrary.SavedLibrary[4]);
            Assert.Contains(2, SaveDataLibrary.CurrentSystemData.ClearedEndings);
        }

        [Fact]
        public void LoadedSlot_IsACopyOfTheSlot()
        {
            SaveDataLibrary.CurrentData.CurrentPartID = 2060;
            SaveDataLibrary.Save(1);
            SaveDataLibrary.CurrentData.CurrentPartID = 1010;

            // Load puts slot 1's data into CurrentData.
            SaveDataLibrary.Load(1);
            Assert.Equal(2060, SaveDataLibrary.CurrentData.CurrentPartID);

            // Changing CurrentData after Load leaves slot 1 unchanged, so the loaded data does not
            // share state with the slot.
            SaveDataLibrary.CurrentData.CurrentPartID = 3010;
            Assert.Equal(2060, SaveDataLibrary.SavedLibrary[1].CurrentPartID);
        }
    }
}
