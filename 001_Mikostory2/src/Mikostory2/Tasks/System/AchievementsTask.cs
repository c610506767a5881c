/*
 * Works out each of the 16 achievements from the current system save data whenever asked, without
 * storing unlock state, and plays an announcement GUI when a check turns true. The task starts in
 * InitializeAchievements, which records every achievement's current state, requests the GUI
 * resource, and waits until the load callback builds the hidden renderer and switches the update
 * function to RunAchievements. From then on, each update compares fresh checks against that
 * record, marks new unlocks and restarts the animation. Both string tables use the same index as
 * IsUnlockedAchivement.
 */
using Mirai.Common.Graphics;
using Mirai.Common.System;
using Mikostory2.Data;

namespace Mikostory2.Tasks.System
{
    /// <summary>
    /// The 16 achievements, read from the progress kept in the system save data. Added at boot and
    /// always running: when one is newly unlocked it plays the achievement GUI once.
    /// </summary>
    public class AchievementsTask : BaseTask
    {
        /// <summary>
        /// Size of the shownUnlocked array and the loop bound in both update functions; each string
        /// table holds exactly this many entries.
        /// </summary>
        private const int AchievementCount = 16;

        private static readonly string[] EnglishStrings =
        {
            "Reach Ending 1.",
            "Reach Ending 2.",
            "Reach Ending 3.",
            "Reach Ending 4.",
            "Reach Ending 5.",
            "Reach Ending 6.",
            "Move the Ami and Yuka story forward once.",
            "See the Ami and Yuka story to its end.",
            "Defeat Honoka.",
            "Ignore Tsukasa.",
            "Ignore Tsukasa a second time.",
            "Pray in the school grounds.",
            "Pray in the forest.",
            "Watch a scene to its end.",
            "Reach all six endings.",
            "Unlock every other achievement.",
        };

        private static readonly string[] JapaneseStrings =
        {
            "エンディング 1 を見る",
            "エンディング 2 を見る",
            "エンディング 3 を見る",
            "エンディング 4 を見る",
            "エンディング 5 を見る",
            "エンディング 6 を見る",
            "アミとユカの話を一度進める",
            "アミとユカの話を最後まで見る",
            "ホノカに勝つ",
            "ツカサを無視する",
            "ツカサをもう一度無視する",
            "校庭で祈る",
            "林で祈る",
            "シーンを最後まで見る",
            "6 つのエンディングをすべて見る",
            "ほかの実績をすべて解除する",
        };

        private GUIRenderer unlockRenderer;
        /// <summary>
        /// One flag per achievement, set if it was unlocked at startup or has since been announced.
        /// Flags are never cleared, so each achievement is announced at most once per run.
        /// </summary>
        private bool[] shownUnlocked;

        public AchievementsTask()
            : base(null)
        {
            UpdateFunction = InitializeAchievements;
        }

        /// <summary>
        /// Whether achievement index (0 to 15) is unlocked in the current system data.
        /// </summary>
        public bool IsUnlockedAchivement(int index)
        {
            SystemSaveData data = SaveDataLibrary.CurrentSystemData;
            // Any index not listed falls to the default ending check, including out-of-range ones,
            // so index 3 tests whether ending 4 is in ClearedEndings.
            switch (index)
            {
                case 6: return data.MaximumAmiYuka >= 1;
                // AmiYukaPart saves state 9 when its last script ends.
                case 7: return data.MaximumAmiYuka >= 9;
                case 8: return data.DefeatedHonoka;
                case 9: return data.IgnoredTsukasa;
                case 10: return data.IgnoredTsukasaAgain;
                case 11: return data.InoriSchoolAreaParts.Count > 0;
                case 12: return data.InoriForestBParts.Count > 0;
                case 13: return data.ClearedScripts.Count > 0;
                case 14:
                    for (int ending = 1; ending <= 6; ending++)
                    {
                        if (!data.ClearedEndings.Contains(ending)) return false;
                    }
                    return true;
                // Checks only 0 to 14, so it never calls itself with 15 and cannot recurse
                // forever.
                case 15:
                    for (int i = 0; i < 15; i++)
                    {
                        if (!IsUnlockedAchivement(i)) return false;
                    }
                    return true;
                // 0 to 5: endings 1 to 6.
                default: return data.ClearedEndings.Contains(index + 1);
            }
        }

        /// <summary>
        /// What unlocks achievement index, in the language of the system data.
        /// </summary>
        public string GetAchievementString(int index)
        {
            // Any language other than English gets the Japanese text. An index outside 0 to 15
            // throws IndexOutOfRangeException.
            if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
            {
                return EnglishStrings[index];
            }
            return JapaneseStrings[index];
        }

        private void InitializeAchievements()
        {
            // Only achievements unlocked after boot are announced.
            shownUnlocked = new bool[AchievementCount];
            for (int i = 0; i < AchievementCount; i++)
            {
                shownUnlocked[i] = IsUnlockedAchivement(i);
            }

            // The callback switches to RunAchievements only after unlockRenderer exists, so
            // RunAchievements always has a renderer to use.
            LoadResource(Files.Gui.GUI_Achievement, () =>
            {
                unlockRenderer = Graphics.CreateGUIRenderer(Resources[Files.Gui.GUI_Achievement]);
                unlockRenderer.Priority = LayerPriority.AchievementRendererPriorityBase;
                unlockRenderer.Enabled = false;
                Graphics.AddRenderer(unlockRenderer);
                UpdateFunction = RunAchievements;
            });
            // Until the load callback runs, updates do nothing and no unlocks are checked.
            UpdateFunction = () => { };
        }

        private void RunAchievements()
        {
            for (int i = 0; i < AchievementCount; i++)
            {
                // If several achievements unlock in the same update, for example ending 6 also
                // completing 14 and 15, they all restart one shared animation, so it plays once
                // for the batch. An unlock during playback restarts it from time zero.
                if (!shownUnlocked[i] && IsUnlockedAchivement(i))
                {
                    shownUnlocked[i] = true;
                    unlockRenderer.Enabled = true;
                    unlockRenderer.Time = 0f;
                }
            }

            if (unlockRenderer.Enabled)
            {
                // Played once at 60 updates per second, then hidden.
                unlockRenderer.Time += 1f / 60f;
                // Hiding the renderer leaves Time where it stopped; the next unlock sets it back
                // to 0.
                if (unlockRenderer.Frame >= unlockRenderer.TotalFrames)
                {
                    unlockRenderer.Enabled = false;
                }
            }
        }
    }
}
