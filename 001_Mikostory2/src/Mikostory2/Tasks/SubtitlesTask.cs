/*
 * Shows timed subtitle lines for a voice clip. Initialize requests both languages' subtitle files
 * and a font; once all are loaded, it keeps the set for the selected language, creates a text
 * renderer and switches to Update. SetVoice selects the entries for a voice ID and restarts the
 * frame count. Each Update then shows whichever entry covers the current frame and clears
 * everything after the last entry ends.
 */
using System.Linq;
using Mirai.Common;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.Resources;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.Tasks
{
    public class SubtitlesTask : BaseTask
    {
        /// <summary>
        /// Text is drawn at this Y, anchored at its bottom and centered horizontally at X = 0.
        /// </summary>
        private const float SubtitlesPositionY = 90.0f;

        private GUIRenderer subtitlesRenderer;
        private Subtitles subtitles;

        private Subtitles.SubtitleEntry[] currentEntryArray;
        private Subtitles.SubtitleEntry currentEntry;

        /// <summary>
        /// Counts updates since the current voice was set; entry Start and End values are compared
        /// against it.
        /// </summary>
        private int currentFrame;

        public SubtitlesTask()
        {
            UpdateFunction = Initialize;
        }

        private void Initialize()
        {
            LoadResource("subtitle/demo_ja.st");
            LoadResource("subtitle/demo_en.st");

            LoadResources
                (
                    "font/gothic_m.fnm",
                    "font/gothic_m_0.tex"
                );

            WaitForResources(delegate
            {

                if (SelectLanguageTask.CurrentSelection == SelectLanguageTask.LanguageSelection.Japanese)
                {
                    subtitles = Resources["subtitle/demo_ja.st"] as Subtitles;
                }
                else if (SelectLanguageTask.CurrentSelection == SelectLanguageTask.LanguageSelection.English)
                {
                    subtitles = Resources["subtitle/demo_en.st"] as Subtitles;
                }
                else
                {
                    // Any other language leaves subtitles null, so SetVoice never shows text.
                    subtitles = null;
                }

                subtitlesRenderer = Graphics.CreateTextRenderer(
                    Resources["font/gothic_m.fnm"],
                    new object[] {
                        Resources["font/gothic_m_0.tex"],
                    });

                subtitlesRenderer.Priority = 6;
                Graphics.AddRenderer(subtitlesRenderer);

                UpdateFunction = Update;
            });
        }

        public override void End()
        {
            if (subtitlesRenderer != null)
            {
                Graphics.RemoveRenderer(subtitlesRenderer);
            }

            base.End();
        }

        public void SetVoice(string voiceID)
        {
            // ClearSubtitle uses the text renderer, so SetVoice must only be called after
            // initialization has created it.
            ClearSubtitle();

            if (subtitles == null)
            {
                return;
            }

            // An unknown voice ID leaves the display empty.
            if (!subtitles.Entries.ContainsKey(voiceID))
            {
                return;
            }
            
            currentEntryArray = subtitles.Entries[voiceID];
        }
        
        private void ClearSubtitle()
        {
            currentEntryArray = null;
            currentFrame = 0;
            subtitlesRenderer.TextEntries.Clear();
            currentEntry = null;
        }
        
        private void Update()
        {
            if (currentEntryArray == null)
            {
                return;
            }

            // A shown entry stays until the count reaches its End; only then is the array searched
            // again.
            if (currentEntry == null || currentFrame >= currentEntry.End)
            {
                subtitlesRenderer.TextEntries.Clear();

                // Takes the first entry with Start ≤ frame < End. For example, with entries [0,
                // 60) and [90, 150), frames 60 to 89 show nothing and frame 90 shows the second
                // entry.
                currentEntry = currentEntryArray
                    .Where(e => currentFrame >= e.Start && currentFrame < e.End)
                    .FirstOrDefault();

                if (currentEntry != null)
                {
                    subtitlesRenderer.TextEntries.Add
                        (
                            new TextRenderingEntry
                                (
                                    currentEntry.Text,
                                    new PointF(0.0f, SubtitlesPositionY),
                                    0.0f,
                                    TextRenderingAnchor.Bottom,
                                    TextRenderingAlign.Center
                                )
                        );
                }
                else if (currentFrame >= currentEntryArray.Max(e => e.End))
                {
                    // Past the largest End (frame 150 in the example above), everything is reset,
                    // so Update returns early until the next SetVoice.
                    ClearSubtitle();
                }
            }

            currentFrame++;
        }
    }
}
