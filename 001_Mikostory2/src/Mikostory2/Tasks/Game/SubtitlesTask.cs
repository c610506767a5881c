/*
 * Shows timed subtitle lines for the voice clip that is playing, drawing them with a dedicated
 * text renderer. The task starts in Initialize, which loads the English and Japanese subtitle
 * tables and a font, builds the renderer and then swaps UpdateFunction to Update. SetVoice picks
 * the entry array for a voice ID from the table matching the saved language and resets the frame
 * counter. Update then advances that counter once per call and shows whichever entry covers the
 * current frame. An optional extra text entry set through SetAdditionalTextEntry is re-added after
 * each clear, so it stays on screen across subtitle changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
namespace Mikostory2.Tasks.Game
{
	public class SubtitlesTask : Mirai.Common.System.BaseTask
	{
		/// <summary>
		/// Y coordinate of the subtitle line, which is anchored at the bottom and centred.
		/// </summary>
		private const float SubtitlesPositionY = 90;

		private GUIRenderer subtitlesRenderer;
		private Subtitles subtitlesEnglish;
		private Subtitles subtitlesJapanese;
		/// <summary>
		/// Entries of the active voice; null when no voice is active, which makes Update return at
		/// once.
		/// </summary>
		private Subtitles.SubtitleEntry[] currentEntryArray;
		/// <summary>
		/// Entry currently drawn, or null between entries; Update searches for a new one only while
		/// this is null or its End has been reached.
		/// </summary>
		private Subtitles.SubtitleEntry currentEntry;
		/// <summary>
		/// Update calls since SetVoice, compared against each entry's Start and End.
		/// </summary>
		private int currentFrame;
		private string currentVoiceID;
		/// <summary>
		/// Voice IDs whose subtitles still play but for which IsCurrentVoice reports false.
		/// </summary>
		private HashSet<string> silentVoices;

		private Subtitles subtitles
		{
			get
			{
				// Any language other than English, including None, selects the Japanese table;
				// Update handles None by drawing nothing.
				if (Mikostory2.Data.SaveDataLibrary.CurrentSystemData.Language == Mikostory2.Data.LanguageType.English)
					return subtitlesEnglish;
				else
					return subtitlesJapanese;
			}
		}
		private TextRenderingEntry additionalTextEntry;
		private bool isSilentVoice;

		/// <summary>
		/// True while a subtitle entry is active for a voice not listed in silentVoices.
		/// </summary>
		public bool IsCurrentVoice { get { return currentEntry != null && !isSilentVoice; } }
		/// <summary>
		/// Last character of the most recent voice ID accepted by SetVoice; ClearSubtitle leaves it
		/// unchanged.
		/// </summary>
		public char CurrentVoiceCharacter { get; private set; }

		public SubtitlesTask()
			: base(null)
		{
			// Initialize replaces itself with Update only after all resources arrive, so Update
			// runs only once the renderer exists.
			UpdateFunction = Initialize;
			additionalTextEntry = null;
			currentVoiceID = null;
			CurrentVoiceCharacter = ' ';
			isSilentVoice = false;

			silentVoices = new HashSet<string>();
			PopulateSilentSubtitles();
		}

		private void Initialize()
		{
			LoadResources(new string[]{"subtitle/game_en.st", "subtitle/game_ja.st", "font/gothic_m.fnm", "font/gothic_m_0.tex", "font/gothic_m_1.tex", "font/gothic_m_2.tex", "font/gothic_m_3.tex"}, null);
			WaitForResources(() =>
			{
				subtitlesEnglish = Resources["subtitle/game_en.st"] as Subtitles;
				subtitlesJapanese = Resources["subtitle/game_ja.st"] as Subtitles;
				subtitlesRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"], Resources["font/gothic_m_0.tex"], Resources["font/gothic_m_1.tex"], Resources["font/gothic_m_2.tex"], Resources["font/gothic_m_3.tex"]);
				subtitlesRenderer.Priority = LayerPriority.SubtitlesRendererPriority;
				Graphics.AddRenderer(subtitlesRenderer);
				UpdateFunction = Update;
			});
		}

		public override void End()
		{
			// The renderer exists only after loading finished, so a task ended earlier has nothing
			// to remove.
			if (subtitlesRenderer != null)
				Graphics.RemoveRenderer(subtitlesRenderer);
			base.End();
		}

		/// <summary>
		/// Clears the current subtitle first, so an ID missing from the table, or no table loaded,
		/// leaves nothing shown. The table is chosen by the language in effect at this call.
		/// </summary>
		public void SetVoice(string voiceID)
		{
			ClearSubtitle();
			if (subtitles == null) return;
			if (!subtitles.Entries.ContainsKey(voiceID)) return;
			currentEntryArray = subtitles.Entries[voiceID];
			currentVoiceID = voiceID;
			CurrentVoiceCharacter = voiceID[voiceID.Length - 1];

			if (silentVoices.Contains(voiceID))
				isSilentVoice = true;
			else
				isSilentVoice = false;
		}

		/// <summary>
		/// Returns to the idle state: Update does nothing until the next SetVoice, and the renderer
		/// keeps only the additional text entry if one is set.
		/// </summary>
		private void ClearSubtitle()
		{
			currentEntryArray = null;
			currentFrame = 0;
			subtitlesRenderer.TextEntries.Clear();
			if (additionalTextEntry != null)
				subtitlesRenderer.TextEntries.Add(additionalTextEntry);
			currentEntry = null;
			currentVoiceID = null;
		}

		private void Update()
		{
			if (currentEntryArray == null) return;
			// Re-select an entry when none is active or the active one has ended; otherwise the
			// drawn text stays as it is.
			if (currentEntry == null || (currentFrame >= currentEntry.End))
			{
				subtitlesRenderer.TextEntries.Clear();
				if (additionalTextEntry != null)
					subtitlesRenderer.TextEntries.Add(additionalTextEntry);

				// Entries cover the half-open range Start to End. For entries [0,60) and [90,150):
				// frame 0 picks the first, frames 60 to 89 find nothing and search again each
				// frame, frame 90 picks the second, and frame 150 finds nothing and reaches the
				// maximum End, so ClearSubtitle ends playback.
				currentEntry = currentEntryArray.Where(e => currentFrame >= e.Start && currentFrame < e.End).FirstOrDefault();
				// With language None the entry is still tracked, so IsCurrentVoice stays true, but
				// no text is added.
				if (currentEntry != null && Mikostory2.Data.SaveDataLibrary.CurrentSystemData.Language != Mikostory2.Data.LanguageType.None)
				{
					var subtitlesEntry = new TextRenderingEntry(currentEntry.Text, new Mirai.Common.Util.PointF(0, SubtitlesPositionY), 0, TextRenderingAnchor.Bottom, TextRenderingAlign.Center);
					subtitlesRenderer.TextEntries.Add(subtitlesEntry);
				}else if (currentFrame >= currentEntryArray.Max(e => e.End)){
					ClearSubtitle();
				}
			}
			// Counts every call while a voice is active, so entry timings are measured in update
			// calls.
			currentFrame++;
		}

		/// <summary>
		/// Replaces the persistent extra entry; passing null just removes the old one.
		/// </summary>
		public void SetAdditionalTextEntry(TextRenderingEntry entry)
		{
			if (additionalTextEntry != null)
				subtitlesRenderer.TextEntries.Remove(additionalTextEntry);
			additionalTextEntry = null;
			if (entry != null)
			{
				subtitlesRenderer.TextEntries.Add(entry);
				additionalTextEntry = entry;
			}
		}

		/// <summary>
		/// Fills the set that SetVoice checks; called once from the constructor.
		/// </summary>
		private void PopulateSilentSubtitles()
		{
			silentVoices.Clear();
			silentVoices.Add("01-01-005-K");
			silentVoices.Add("01-01-007-K");
			silentVoices.Add("01-01-009-K");
			silentVoices.Add("01-01-012-K");
			silentVoices.Add("01-03-007-K");
			silentVoices.Add("01-06-003-K");
			silentVoices.Add("01-06-005-K");
			silentVoices.Add("01-06-013-A");
			silentVoices.Add("01-06-018-K");
			silentVoices.Add("01-06-020-K");
			silentVoices.Add("01-06-024-K");
			silentVoices.Add("01-06-033-K");
			silentVoices.Add("01-06-042-K");
			silentVoices.Add("01-06-043-K");
			silentVoices.Add("01-06-045-K");
			silentVoices.Add("01-07-011-K");
			silentVoices.Add("01-08-025-K");
			silentVoices.Add("01-08-031-K");
			silentVoices.Add("02-04-001-K");
			silentVoices.Add("02-04-002-K");
			silentVoices.Add("02-05-028-K");
			silentVoices.Add("02-05-036-K");
			silentVoices.Add("02-07-019-K");
			silentVoices.Add("02-07-022-K");
			silentVoices.Add("04-04-010-Y");
			silentVoices.Add("04-07-017-Y");
			silentVoices.Add("04-07-018-Y");
			silentVoices.Add("04-08-006-K");
			silentVoices.Add("04-10-015-Y");
			silentVoices.Add("04-10-016-S");
			silentVoices.Add("04-10-017-K");
			silentVoices.Add("04-10-018-Y");
			silentVoices.Add("05-05-004-T");
			silentVoices.Add("05-05-010-T");
			silentVoices.Add("05-05-019-T");
			silentVoices.Add("05-05-021-T");
			silentVoices.Add("05-05-023-T");
			silentVoices.Add("05-05-026-K");
			silentVoices.Add("05-05-049-T");
			silentVoices.Add("05-05-050-T");
			silentVoices.Add("06-04-016-Y");
			silentVoices.Add("06-05-030-Y");
			silentVoices.Add("06-06-026-Y");
			silentVoices.Add("07-02-004-K");
			silentVoices.Add("07-03-011-K");
			silentVoices.Add("07-03-012-K");
			silentVoices.Add("07-03-021-K");
			silentVoices.Add("07-03-024-K");
			silentVoices.Add("07-03-041-T");
			silentVoices.Add("07-03-047-K");
			silentVoices.Add("07-04-007-K");
			silentVoices.Add("07-08-011-Y");
			silentVoices.Add("07-08-012-Y");
			silentVoices.Add("07-08-013-Y");
			silentVoices.Add("07-08-017-Y");
			silentVoices.Add("07-08-018-Y");
			silentVoices.Add("08-04-005-K");
			silentVoices.Add("08-04-006-T");
			silentVoices.Add("08-04-014-T");
			silentVoices.Add("08-06-022-Y");
			silentVoices.Add("08-06-023-S");
			silentVoices.Add("08-10-040-H");
			silentVoices.Add("09-03-001-S");
			silentVoices.Add("09-03-002-Y");
			silentVoices.Add("09-03-003-T");
			silentVoices.Add("09-10-015-S");
			silentVoices.Add("09-14-006-K");
			silentVoices.Add("09-14-008-K");
			silentVoices.Add("09-15-004-T");
			silentVoices.Add("09-15-005-T");
			silentVoices.Add("09-17-004-T");
			silentVoices.Add("10-01-018-M");
			silentVoices.Add("10-06-025-M");
			silentVoices.Add("10-08-021-S");
			silentVoices.Add("10-10-008-K");
			silentVoices.Add("10-16-022-K");
			silentVoices.Add("10-16-023-K");
			silentVoices.Add("10-16-024-K");
			silentVoices.Add("10-16-026-K");
			silentVoices.Add("10-16-027-K");
			silentVoices.Add("11-05-025-M");
			silentVoices.Add("11-07-005-T");
			silentVoices.Add("11-07-012-K");
			silentVoices.Add("11-07-015-T");
			silentVoices.Add("11-07-021-T");
			silentVoices.Add("11-07-025-T");
			silentVoices.Add("11-07-032-T");
			silentVoices.Add("11-07-034-T");
			silentVoices.Add("11-07-036-T");
			silentVoices.Add("11-07-038-T");
			silentVoices.Add("11-07-042-T");
			silentVoices.Add("11-07-051-T");
			silentVoices.Add("11-07-052-T");
			silentVoices.Add("11-07-056-T");
			silentVoices.Add("11-07-057-T");
			silentVoices.Add("11-08-029-Y");
			silentVoices.Add("11-08-031-Y");
			silentVoices.Add("11-09-026-K");
			silentVoices.Add("11-11-001-M");
			silentVoices.Add("11-12-012-S");
			silentVoices.Add("11-17-020-T");
			silentVoices.Add("11-17-021-T");
			silentVoices.Add("11-17-022-T");
			silentVoices.Add("11-17-023-T");
			silentVoices.Add("11-17-030-T");
			silentVoices.Add("11-17-035-T");
			silentVoices.Add("11-18-005-T");
			silentVoices.Add("11-18-008-T");
			silentVoices.Add("11-18-014-T");
			silentVoices.Add("11-18-016-T");
			silentVoices.Add("11-19-014-K");
			silentVoices.Add("11-20-006-T");
			silentVoices.Add("11-20-007-T");
			silentVoices.Add("11-21-008-K");
			silentVoices.Add("11-21-009-K");
			silentVoices.Add("11-21-010-K");
			silentVoices.Add("11-22-004-T");
			silentVoices.Add("11-24-001-K");
			silentVoices.Add("11-24-002-K");
			silentVoices.Add("11-25-001-K");
			silentVoices.Add("11-25-002-K");
			silentVoices.Add("11-26-001-K");
			silentVoices.Add("11-26-002-K");
			silentVoices.Add("11-27-001-K");
			silentVoices.Add("11-27-002-K");
			silentVoices.Add("12-01-011-K");
			silentVoices.Add("12-01-029-A");
			silentVoices.Add("12-01-040-A");
			silentVoices.Add("12-01-041-A");
			silentVoices.Add("12-01-056-K");
			silentVoices.Add("12-02-016-K");
			silentVoices.Add("12-02-031-K");
			silentVoices.Add("12-02-034-K");
			silentVoices.Add("12-02-036-K");
			silentVoices.Add("12-02-044-K");
			silentVoices.Add("12-05-009-A");
		}
	}
}
