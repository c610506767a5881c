/*
 * Checks AchievementsTask unlocks against the system save data, with each test instance in its own
 * temporary save folder. The first test saves and reinitializes, so the unlocks are read from data
 * loaded back from disk. The second test only changes the data in memory, and the unlock state
 * follows it without a save.
 */
using System;
using System.IO;
using Mikostory2.Data;
using Mikostory2.Tasks.System;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// 実績の解除を、保存して読み直したシステムデータの進行から確かめる。
    /// </summary>
    [Collection("SaveDataLibrary")]
    public class AchievementsTaskTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mikostory2-achievements-" + Guid.NewGuid().ToString("N"));
        private readonly AchievementsTask achievements = new AchievementsTask();

        public AchievementsTaskTests()
        {
            SaveDataLibrary.StoragePath = dir;
            SaveDataLibrary.Initialize();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Unlocks_FollowTheSavedProgress()
        {
            // In a fresh folder, achievement 0 is still locked.
            Assert.False(achievements.IsUnlockedAchivement(0));

            SystemSaveData data = SaveDataLibrary.CurrentSystemData;
            data.ClearedEndings.Add(1);
            data.MaximumAmiYuka = 8;
            SaveDataLibrary.SaveSystem();
            // Initialize rereads the file that was just written, so the asserts below check data
            // read back from disk.
            SaveDataLibrary.Initialize();

            // With ending 1 cleared and a maximum of 8, achievements 0 and 6 open, while 1, 7 and
            // 14 stay locked.
            Assert.True(achievements.IsUnlockedAchivement(0));
            Assert.False(achievements.IsUnlockedAchivement(1));
            Assert.True(achievements.IsUnlockedAchivement(6));
            Assert.False(achievements.IsUnlockedAchivement(7));
            Assert.False(achievements.IsUnlockedAchivement(14));
        }

        [Fact]
        public void LastTwo_NeedAllEndingsAndThenEverythingElse()
        {
            SystemSaveData data = SaveDataLibrary.CurrentSystemData;
            // Clearing endings 1 through 6 opens 14 but not 15.
            for (int ending = 1; ending <= 6; ending++) data.ClearedEndings.Add(ending);
            Assert.True(achievements.IsUnlockedAchivement(14));
            Assert.False(achievements.IsUnlockedAchivement(15));

            // Achievement 15 also needs a maximum of 9, the three flags, both part IDs and a
            // cleared script.
            data.MaximumAmiYuka = 9;
            data.DefeatedHonoka = true;
            data.IgnoredTsukasa = true;
            data.IgnoredTsukasaAgain = true;
            data.InoriSchoolAreaParts.Add(9020);
            data.InoriForestBParts.Add(9110);
            data.ClearedScripts.Add("script/01-01.s");
            Assert.True(achievements.IsUnlockedAchivement(15));
        }
    }
}
