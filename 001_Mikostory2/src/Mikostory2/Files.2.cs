/*
 * Maps asset files to compile-time string constants, grouped into nested static classes by asset
 * folder: GUI part lists, scripts, sound effects and skybox textures. Each value is a relative
 * path with forward slashes and no leading slash. Each constant name is built from that path, so
 * other code can name an asset by symbol instead of by a literal. Files and Files.Gui are partial,
 * so the compiler merges these groups with members declared in other parts of those classes.
 * Script, Sfx and Skybox are not partial, so each of them is complete as declared here.
 */
namespace Mikostory2 {

	/// <summary>
	/// Contains strings identical to all files/directories
	/// in the /assets/ folder.
	/// </summary>
	public static partial class Files {

		public static partial class Gui {
			/// <summary>
			/// Names follow GUI_&lt;aa&gt;_&lt;bb&gt; for the file
			/// gui/partlist/&lt;aa&gt;-&lt;bb&gt;.gui, with both numbers padded to two digits; for
			/// example, GUI_04_10 is 04-10.gui. The sequence has gaps (there is no GUI_02_03 or
			/// GUI_05_07), so code that builds a name or path from two numbers cannot expect every
			/// pair to have an entry here. Partlist is not partial, so all of its members are in
			/// this block.
			/// </summary>
			public static class Partlist {
				/// <summary>
				/// The same two-number keys appear in Script (GUI_01_01 beside S_01_01), but the
				/// lists do not line up one to one. GUI_01_02 has no S_01_02, and S_01_06_ami has
				/// no GUI counterpart, so the two classes cannot be paired by position or by count.
				/// </summary>
				public const string GUI_01_01    = "gui/partlist/01-01.gui";
				public const string GUI_01_02    = "gui/partlist/01-02.gui";
				public const string GUI_01_03    = "gui/partlist/01-03.gui";
				public const string GUI_01_04    = "gui/partlist/01-04.gui";
				public const string GUI_01_05    = "gui/partlist/01-05.gui";
				public const string GUI_01_06    = "gui/partlist/01-06.gui";
				public const string GUI_01_07    = "gui/partlist/01-07.gui";
				public const string GUI_01_08    = "gui/partlist/01-08.gui";
				public const string GUI_02_01    = "gui/partlist/02-01.gui";
				public const string GUI_02_02    = "gui/partlist/02-02.gui";
				public const string GUI_02_04    = "gui/partlist/02-04.gui";
				public const string GUI_02_05    = "gui/partlist/02-05.gui";
				public const string GUI_02_06    = "gui/partlist/02-06.gui";
				public const string GUI_02_07    = "gui/partlist/02-07.gui";
				public const string GUI_02_08    = "gui/partlist/02-08.gui";
				public const string GUI_03_01    = "gui/partlist/03-01.gui";
				public const string GUI_03_02    = "gui/partlist/03-02.gui";
				public const string GUI_03_03    = "gui/partlist/03-03.gui";
				public const string GUI_03_04    = "gui/partlist/03-04.gui";
				public const string GUI_03_05    = "gui/partlist/03-05.gui";
				public const string GUI_03_06    = "gui/partlist/03-06.gui";
				public const string GUI_04_01    = "gui/partlist/04-01.gui";
				public const string GUI_04_02    = "gui/partlist/04-02.gui";
				public const string GUI_04_03    = "gui/partlist/04-03.gui";
				public const string GUI_04_04    = "gui/partlist/04-04.gui";
				public const string GUI_04_05    = "gui/partlist/04-05.gui";
				public const string GUI_04_06    = "gui/partlist/04-06.gui";
				public const string GUI_04_07    = "gui/partlist/04-07.gui";
				public const string GUI_04_08    = "gui/partlist/04-08.gui";
				public const string GUI_04_09    = "gui/partlist/04-09.gui";
				public const string GUI_04_10    = "gui/partlist/04-10.gui";
				public const string GUI_04_11    = "gui/partlist/04-11.gui";
				public const string GUI_04_12    = "gui/partlist/04-12.gui";
				public const string GUI_05_01    = "gui/partlist/05-01.gui";
				public const string GUI_05_02    = "gui/partlist/05-02.gui";
				public const string GUI_05_04    = "gui/partlist/05-04.gui";
				public const string GUI_05_05    = "gui/partlist/05-05.gui";
				public const string GUI_05_06    = "gui/partlist/05-06.gui";
				/// <summary>
				/// The jump from 05-06 to 05-10 is part of the list as declared. Entries are
				/// ordered by path text, so a new 05-07 entry would go between these two lines.
				/// </summary>
				public const string GUI_05_10    = "gui/partlist/05-10.gui";
				public const string GUI_06_01    = "gui/partlist/06-01.gui";
				public const string GUI_06_02    = "gui/partlist/06-02.gui";
				public const string GUI_06_03    = "gui/partlist/06-03.gui";
				public const string GUI_06_04    = "gui/partlist/06-04.gui";
				public const string GUI_06_05    = "gui/partlist/06-05.gui";
				public const string GUI_06_06    = "gui/partlist/06-06.gui";
				public const string GUI_07_01    = "gui/partlist/07-01.gui";
				public const string GUI_07_02    = "gui/partlist/07-02.gui";
				public const string GUI_07_03    = "gui/partlist/07-03.gui";
				public const string GUI_07_04    = "gui/partlist/07-04.gui";
				public const string GUI_07_05    = "gui/partlist/07-05.gui";
				public const string GUI_07_06    = "gui/partlist/07-06.gui";
				public const string GUI_07_08    = "gui/partlist/07-08.gui";
				public const string GUI_07_09    = "gui/partlist/07-09.gui";
				public const string GUI_08_01    = "gui/partlist/08-01.gui";
				public const string GUI_08_02    = "gui/partlist/08-02.gui";
				public const string GUI_08_03    = "gui/partlist/08-03.gui";
				public const string GUI_08_04    = "gui/partlist/08-04.gui";
				public const string GUI_08_05    = "gui/partlist/08-05.gui";
				public const string GUI_08_06    = "gui/partlist/08-06.gui";
				public const string GUI_08_07    = "gui/partlist/08-07.gui";
				public const string GUI_08_10    = "gui/partlist/08-10.gui";
				public const string GUI_08_12    = "gui/partlist/08-12.gui";
				public const string GUI_08_13    = "gui/partlist/08-13.gui";
				public const string GUI_09_01    = "gui/partlist/09-01.gui";
				public const string GUI_09_02    = "gui/partlist/09-02.gui";
				public const string GUI_09_03    = "gui/partlist/09-03.gui";
				public const string GUI_09_05    = "gui/partlist/09-05.gui";
				public const string GUI_09_06    = "gui/partlist/09-06.gui";
				public const string GUI_09_07    = "gui/partlist/09-07.gui";
				public const string GUI_09_08    = "gui/partlist/09-08.gui";
				public const string GUI_09_09    = "gui/partlist/09-09.gui";
				public const string GUI_09_10    = "gui/partlist/09-10.gui";
				public const string GUI_09_11    = "gui/partlist/09-11.gui";
				public const string GUI_09_12    = "gui/partlist/09-12.gui";
				public const string GUI_09_13    = "gui/partlist/09-13.gui";
				public const string GUI_09_14    = "gui/partlist/09-14.gui";
				public const string GUI_09_15    = "gui/partlist/09-15.gui";
				public const string GUI_09_16    = "gui/partlist/09-16.gui";
				public const string GUI_09_17    = "gui/partlist/09-17.gui";
				public const string GUI_10_01    = "gui/partlist/10-01.gui";
				public const string GUI_10_02    = "gui/partlist/10-02.gui";
				public const string GUI_10_03    = "gui/partlist/10-03.gui";
				public const string GUI_10_04    = "gui/partlist/10-04.gui";
				public const string GUI_10_05    = "gui/partlist/10-05.gui";
				public const string GUI_10_06    = "gui/partlist/10-06.gui";
				public const string GUI_10_07    = "gui/partlist/10-07.gui";
				public const string GUI_10_08    = "gui/partlist/10-08.gui";
				public const string GUI_10_09    = "gui/partlist/10-09.gui";
				public const string GUI_10_10    = "gui/partlist/10-10.gui";
				/// <summary>
				/// Group 10 skips 10-11 here, and group 11 below starts at 11-04. A missing number
				/// means only that this class has no constant for that key.
				/// </summary>
				public const string GUI_10_12    = "gui/partlist/10-12.gui";
				public const string GUI_10_13    = "gui/partlist/10-13.gui";
				public const string GUI_10_14    = "gui/partlist/10-14.gui";
				public const string GUI_10_15    = "gui/partlist/10-15.gui";
				public const string GUI_10_16    = "gui/partlist/10-16.gui";
				public const string GUI_11_04    = "gui/partlist/11-04.gui";
				public const string GUI_11_05    = "gui/partlist/11-05.gui";
				public const string GUI_11_07    = "gui/partlist/11-07.gui";
				public const string GUI_11_08    = "gui/partlist/11-08.gui";
				public const string GUI_11_09    = "gui/partlist/11-09.gui";
				public const string GUI_11_11    = "gui/partlist/11-11.gui";
				public const string GUI_11_12    = "gui/partlist/11-12.gui";
				public const string GUI_11_13    = "gui/partlist/11-13.gui";
				public const string GUI_11_15    = "gui/partlist/11-15.gui";
				public const string GUI_11_16    = "gui/partlist/11-16.gui";
				public const string GUI_11_17    = "gui/partlist/11-17.gui";
				public const string GUI_11_18    = "gui/partlist/11-18.gui";
				public const string GUI_11_19    = "gui/partlist/11-19.gui";
				public const string GUI_11_20    = "gui/partlist/11-20.gui";
				public const string GUI_11_21    = "gui/partlist/11-21.gui";
				public const string GUI_11_22    = "gui/partlist/11-22.gui";
				public const string GUI_11_23    = "gui/partlist/11-23.gui";
				public const string GUI_11_24    = "gui/partlist/11-24.gui";
				public const string GUI_11_25    = "gui/partlist/11-25.gui";
				public const string GUI_11_26    = "gui/partlist/11-26.gui";
				public const string GUI_11_27    = "gui/partlist/11-27.gui";
				public const string GUI_11_28    = "gui/partlist/11-28.gui";
				public const string GUI_12_01    = "gui/partlist/12-01.gui";
				public const string GUI_12_02    = "gui/partlist/12-02.gui";
				public const string GUI_12_03    = "gui/partlist/12-03.gui";
				public const string GUI_12_04    = "gui/partlist/12-04.gui";
				public const string GUI_12_05    = "gui/partlist/12-05.gui";

				/// <summary>
				/// These two entries sit apart from the numbered ones and take their prefixes from
				/// their extensions: TA_ for .ta and TEX_ for .tex, just as GUI_ marks .gui. Both
				/// share the base name partlist and differ only in extension.
				/// </summary>
				public const string TA_Partlist    = "gui/partlist/partlist.ta";
				public const string TEX_Partlist   = "gui/partlist/partlist.tex";
			}
		}

		/// <summary>
		/// Names are S_ plus the file name with its hyphens turned into underscores; for example,
		/// script/09-03-a.s becomes S_09_03_a, and script/11-09-honoka.s becomes S_11_09_honoka.
		/// Entries follow ordinal order of the path text. That is why a suffixed file comes before
		/// its plain sibling: comparing 02-02-b.s with 02-02.s, the hyphen (0x2D) sorts before the
		/// dot (0x2E).
		/// </summary>
		public static class Script {
			/// <summary>
			/// Every value in these classes is a const, so the compiler copies the literal into
			/// each place that reads it, including other assemblies. Callers in another assembly
			/// must be recompiled to see a changed path. Because they are const, these names can
			/// also serve as switch case labels and attribute arguments.
			/// </summary>
			public const string S_01_01    = "script/01-01.s";
			public const string S_01_03    = "script/01-03.s";
			public const string S_01_04    = "script/01-04.s";
			public const string S_01_05    = "script/01-05.s";
			/// <summary>
			/// Five files share the 01-06 prefix and differ only by a lowercase word suffix, and
			/// this class has no plain S_01_06. Code that wants a 01-06 script has to pick one of
			/// these five names.
			/// </summary>
			public const string S_01_06_ami    = "script/01-06-ami.s";
			public const string S_01_06_sanae    = "script/01-06-sanae.s";
			public const string S_01_06_tama    = "script/01-06-tama.s";
			public const string S_01_06_yuka    = "script/01-06-yuka.s";
			public const string S_01_06_yuu    = "script/01-06-yuu.s";
			public const string S_01_07    = "script/01-07.s";
			public const string S_01_08    = "script/01-08.s";
			public const string S_02_01    = "script/02-01.s";
			public const string S_02_02_b    = "script/02-02-b.s";
			public const string S_02_02    = "script/02-02.s";
			/// <summary>
			/// A numeric suffix follows the same ordering rule as a letter suffix: 02-05-01.s comes
			/// before 02-05.s because, after the shared text 02-05, the hyphen sorts before the
			/// dot.
			/// </summary>
			public const string S_02_05_01    = "script/02-05-01.s";
			public const string S_02_05    = "script/02-05.s";
			public const string S_02_06    = "script/02-06.s";
			public const string S_02_07    = "script/02-07.s";
			public const string S_02_08    = "script/02-08.s";
			public const string S_03_01    = "script/03-01.s";
			public const string S_03_02    = "script/03-02.s";
			public const string S_03_03    = "script/03-03.s";
			public const string S_03_04    = "script/03-04.s";
			public const string S_03_05    = "script/03-05.s";
			public const string S_03_06    = "script/03-06.s";
			public const string S_04_01_01    = "script/04-01-01.s";
			public const string S_04_01    = "script/04-01.s";
			public const string S_04_02    = "script/04-02.s";
			public const string S_04_03    = "script/04-03.s";
			public const string S_04_04    = "script/04-04.s";
			public const string S_04_05    = "script/04-05.s";
			public const string S_04_07    = "script/04-07.s";
			public const string S_04_08    = "script/04-08.s";
			public const string S_04_10    = "script/04-10.s";
			public const string S_04_11_01    = "script/04-11-01.s";
			public const string S_04_11_02    = "script/04-11-02.s";
			public const string S_04_11    = "script/04-11.s";
			public const string S_04_12    = "script/04-12.s";
			public const string S_05_01_a    = "script/05-01-a.s";
			public const string S_05_01_b    = "script/05-01-b.s";
			public const string S_05_01    = "script/05-01.s";
			public const string S_05_02_b    = "script/05-02-b.s";
			public const string S_05_02    = "script/05-02.s";
			/// <summary>
			/// Suffixes can stack: 05-05-01-b.s keeps both the -01 and -b parts. By ordinal order,
			/// the four 05-05 files run 05-05-01-b, 05-05-01, 05-05-b and then 05-05. The first
			/// pair differs at hyphen versus dot, and 05-05-01 precedes 05-05-b because the digit 0
			/// sorts before b.
			/// </summary>
			public const string S_05_05_01_b    = "script/05-05-01-b.s";
			public const string S_05_05_01    = "script/05-05-01.s";
			public const string S_05_05_b    = "script/05-05-b.s";
			public const string S_05_05    = "script/05-05.s";
			public const string S_05_06    = "script/05-06.s";
			public const string S_05_10    = "script/05-10.s";
			public const string S_06_01    = "script/06-01.s";
			public const string S_06_02    = "script/06-02.s";
			public const string S_06_04    = "script/06-04.s";
			public const string S_06_05    = "script/06-05.s";
			public const string S_06_06    = "script/06-06.s";
			public const string S_07_01    = "script/07-01.s";
			public const string S_07_02    = "script/07-02.s";
			public const string S_07_03_01    = "script/07-03-01.s";
			public const string S_07_03_02    = "script/07-03-02.s";
			public const string S_07_03_03    = "script/07-03-03.s";
			public const string S_07_03    = "script/07-03.s";
			public const string S_07_04_01    = "script/07-04-01.s";
			public const string S_07_04_b    = "script/07-04-b.s";
			public const string S_07_04    = "script/07-04.s";
			public const string S_07_06    = "script/07-06.s";
			public const string S_07_08_b    = "script/07-08-b.s";
			public const string S_07_08    = "script/07-08.s";
			public const string S_07_09    = "script/07-09.s";
			public const string S_08_01    = "script/08-01.s";
			public const string S_08_03_b    = "script/08-03-b.s";
			public const string S_08_03    = "script/08-03.s";
			public const string S_08_04_01    = "script/08-04-01.s";
			public const string S_08_04    = "script/08-04.s";
			public const string S_08_06_b    = "script/08-06-b.s";
			public const string S_08_06    = "script/08-06.s";
			public const string S_08_07    = "script/08-07.s";
			public const string S_08_10    = "script/08-10.s";
			public const string S_08_12    = "script/08-12.s";
			public const string S_08_13    = "script/08-13.s";
			public const string S_09_01    = "script/09-01.s";
			/// <summary>
			/// Six lettered variants, a through f, share the 09-03 key, and the plain S_09_03
			/// follows them for the same hyphen-before-dot reason.
			/// </summary>
			public const string S_09_03_a    = "script/09-03-a.s";
			public const string S_09_03_b    = "script/09-03-b.s";
			public const string S_09_03_c    = "script/09-03-c.s";
			public const string S_09_03_d    = "script/09-03-d.s";
			public const string S_09_03_e    = "script/09-03-e.s";
			public const string S_09_03_f    = "script/09-03-f.s";
			public const string S_09_03    = "script/09-03.s";
			public const string S_09_05    = "script/09-05.s";
			public const string S_09_06    = "script/09-06.s";
			public const string S_09_07    = "script/09-07.s";
			public const string S_09_08    = "script/09-08.s";
			public const string S_09_09    = "script/09-09.s";
			public const string S_09_10    = "script/09-10.s";
			public const string S_09_11_01    = "script/09-11-01.s";
			public const string S_09_11_02    = "script/09-11-02.s";
			public const string S_09_11    = "script/09-11.s";
			public const string S_09_12_01    = "script/09-12-01.s";
			public const string S_09_12    = "script/09-12.s";
			public const string S_09_14    = "script/09-14.s";
			public const string S_09_15    = "script/09-15.s";
			public const string S_09_17_01    = "script/09-17-01.s";
			public const string S_09_17_02    = "script/09-17-02.s";
			public const string S_09_17    = "script/09-17.s";
			public const string S_10_01_b    = "script/10-01-b.s";
			public const string S_10_01    = "script/10-01.s";
			public const string S_10_02    = "script/10-02.s";
			public const string S_10_03    = "script/10-03.s";
			public const string S_10_05    = "script/10-05.s";
			/// <summary>
			/// S_10_06_b has no plain S_10_06 beside it, so a _b suffix does not guarantee that a
			/// base entry exists in this class.
			/// </summary>
			public const string S_10_06_b    = "script/10-06-b.s";
			public const string S_10_07    = "script/10-07.s";
			public const string S_10_08    = "script/10-08.s";
			public const string S_10_10    = "script/10-10.s";
			public const string S_10_12    = "script/10-12.s";
			public const string S_10_14    = "script/10-14.s";
			public const string S_10_15    = "script/10-15.s";
			public const string S_10_16    = "script/10-16.s";
			public const string S_11_04    = "script/11-04.s";
			public const string S_11_05    = "script/11-05.s";
			public const string S_11_07_01    = "script/11-07-01.s";
			public const string S_11_07_02    = "script/11-07-02.s";
			public const string S_11_07    = "script/11-07.s";
			public const string S_11_08_01    = "script/11-08-01.s";
			public const string S_11_08    = "script/11-08.s";
			/// <summary>
			/// Two name-suffixed variants share 11-09, and this class has no plain S_11_09.
			/// </summary>
			public const string S_11_09_honoka    = "script/11-09-honoka.s";
			public const string S_11_09_tama    = "script/11-09-tama.s";
			public const string S_11_11    = "script/11-11.s";
			public const string S_11_12_01    = "script/11-12-01.s";
			public const string S_11_12    = "script/11-12.s";
			public const string S_11_15    = "script/11-15.s";
			public const string S_11_16    = "script/11-16.s";
			public const string S_11_17_01    = "script/11-17-01.s";
			public const string S_11_17_02    = "script/11-17-02.s";
			public const string S_11_17    = "script/11-17.s";
			public const string S_11_18    = "script/11-18.s";
			public const string S_11_19    = "script/11-19.s";
			public const string S_11_20    = "script/11-20.s";
			public const string S_11_21    = "script/11-21.s";
			public const string S_11_22    = "script/11-22.s";
			public const string S_11_23    = "script/11-23.s";
			public const string S_11_24    = "script/11-24.s";
			public const string S_11_25_01    = "script/11-25-01.s";
			public const string S_11_25_02    = "script/11-25-02.s";
			public const string S_11_25    = "script/11-25.s";
			public const string S_11_26    = "script/11-26.s";
			public const string S_11_27_01    = "script/11-27-01.s";
			public const string S_11_27    = "script/11-27.s";
			public const string S_11_28    = "script/11-28.s";
			/// <summary>
			/// Keys 12-01 and 12-02 exist here only in their _01 to _03 forms, with no plain
			/// S_12_01 or S_12_02.
			/// </summary>
			public const string S_12_01_01    = "script/12-01-01.s";
			public const string S_12_01_02    = "script/12-01-02.s";
			public const string S_12_01_03    = "script/12-01-03.s";
			public const string S_12_02_01    = "script/12-02-01.s";
			public const string S_12_02_02    = "script/12-02-02.s";
			public const string S_12_02_03    = "script/12-02-03.s";
			public const string S_12_03    = "script/12-03.s";
			public const string S_12_04    = "script/12-04.s";
			public const string S_12_05    = "script/12-05.s";
		}

		/// <summary>
		/// Names are SFX_ plus the file name converted from snake_case to PascalCase. For example,
		/// sfx/clock_alarm.sfx becomes SFX_ClockAlarm. Digit groups are kept, so game_bgm_01
		/// becomes GameBgm01. Entries again follow ordinal order of the path text.
		/// </summary>
		public static class Sfx {
			public const string SFX_Camera    = "sfx/camera.sfx";
			public const string SFX_Chime    = "sfx/chime.sfx";
			public const string SFX_ClockAlarm    = "sfx/clock_alarm.sfx";
			public const string SFX_Counter    = "sfx/counter.sfx";
			public const string SFX_Ding    = "sfx/ding.sfx";
			public const string SFX_DoorOpen    = "sfx/door_open.sfx";
			public const string SFX_FallReverb    = "sfx/fall_reverb.sfx";
			public const string SFX_FallSnow    = "sfx/fall_snow.sfx";
			public const string SFX_FallTatami    = "sfx/fall_tatami.sfx";
			public const string SFX_FallWood    = "sfx/fall_wood.sfx";
			public const string SFX_FootDirt    = "sfx/foot_dirt.sfx";
			public const string SFX_FootSnow    = "sfx/foot_snow.sfx";
			public const string SFX_FootTatami    = "sfx/foot_tatami.sfx";
			public const string SFX_FootWood    = "sfx/foot_wood.sfx";
			public const string SFX_GameBgm01    = "sfx/game_bgm_01.sfx";
			public const string SFX_GameBgm02    = "sfx/game_bgm_02.sfx";
			public const string SFX_GameBgm03    = "sfx/game_bgm_03.sfx";
			public const string SFX_GameButtonA    = "sfx/game_button_a.sfx";
			/// <summary>
			/// Dropping the underscores leaves this name differing from SFX_GameButtonA only by a
			/// trailing lowercase b. The name alone cannot say whether the file was game_button_ab
			/// or game_button_a_b, so the path string is the value to rely on. Ordinal order puts
			/// game_button_a.sfx before game_button_ab.sfx because the dot sorts before b.
			/// </summary>
			public const string SFX_GameButtonAb    = "sfx/game_button_ab.sfx";
			public const string SFX_GameButtonB    = "sfx/game_button_b.sfx";
			public const string SFX_GameExplosion    = "sfx/game_explosion.sfx";
			public const string SFX_GenkanClose    = "sfx/genkan_close.sfx";
			public const string SFX_GenkanOpen    = "sfx/genkan_open.sfx";
			public const string SFX_MenuCancel    = "sfx/menu_cancel.sfx";
			public const string SFX_MenuOk    = "sfx/menu_ok.sfx";
			public const string SFX_MenuSel    = "sfx/menu_sel.sfx";
			public const string SFX_Onsen    = "sfx/onsen.sfx";
			public const string SFX_Phone    = "sfx/phone.sfx";
			/// <summary>
			/// phone_hangup.sfx follows phone.sfx because the dot (0x2E) sorts before the
			/// underscore (0x5F).
			/// </summary>
			public const string SFX_PhoneHangup    = "sfx/phone_hangup.sfx";
			public const string SFX_Rattle    = "sfx/rattle.sfx";
			public const string SFX_River    = "sfx/river.sfx";
			public const string SFX_SpellHeal    = "sfx/spell_heal.sfx";
			public const string SFX_SpellHonoka    = "sfx/spell_honoka.sfx";
			public const string SFX_SpellKiki    = "sfx/spell_kiki.sfx";
			public const string SFX_SpellMiko    = "sfx/spell_miko.sfx";
			public const string SFX_SpellTsukasa    = "sfx/spell_tsukasa.sfx";
			public const string SFX_SyoujiClose    = "sfx/syouji_close.sfx";
			public const string SFX_SyoujiOpen    = "sfx/syouji_open.sfx";
		}

		/// <summary>
		/// The textures form three sets of six, one per cube face (back, down, front, left, right,
		/// up): fuyu_kumo_afternoon_*, fuyu_kumo_night_* and the plain fuyu_kumo_*. Names use TEX_
		/// for the .tex extension and PascalCase for the rest of the file name, the same conversion
		/// as in Sfx.
		/// </summary>
		public static class Skybox {
			public const string TEX_FuyuKumoAfternoonBack    = "skybox/fuyu_kumo_afternoon_back.tex";
			public const string TEX_FuyuKumoAfternoonDown    = "skybox/fuyu_kumo_afternoon_down.tex";
			public const string TEX_FuyuKumoAfternoonFront    = "skybox/fuyu_kumo_afternoon_front.tex";
			public const string TEX_FuyuKumoAfternoonLeft    = "skybox/fuyu_kumo_afternoon_left.tex";
			public const string TEX_FuyuKumoAfternoonRight    = "skybox/fuyu_kumo_afternoon_right.tex";
			public const string TEX_FuyuKumoAfternoonUp    = "skybox/fuyu_kumo_afternoon_up.tex";
			public const string TEX_FuyuKumoBack    = "skybox/fuyu_kumo_back.tex";
			public const string TEX_FuyuKumoDown    = "skybox/fuyu_kumo_down.tex";
			public const string TEX_FuyuKumoFront    = "skybox/fuyu_kumo_front.tex";
			public const string TEX_FuyuKumoLeft    = "skybox/fuyu_kumo_left.tex";
			/// <summary>
			/// Because entries follow path order, the night set sits between the Left and Right
			/// faces of the plain set: fuyu_kumo_left sorts before fuyu_kumo_night, which sorts
			/// before fuyu_kumo_right. Code that loads one set should choose its six constants by
			/// name, not take six lines in a row.
			/// </summary>
			public const string TEX_FuyuKumoNightBack    = "skybox/fuyu_kumo_night_back.tex";
			public const string TEX_FuyuKumoNightDown    = "skybox/fuyu_kumo_night_down.tex";
			public const string TEX_FuyuKumoNightFront    = "skybox/fuyu_kumo_night_front.tex";
			public const string TEX_FuyuKumoNightLeft    = "skybox/fuyu_kumo_night_left.tex";
			public const string TEX_FuyuKumoNightRight    = "skybox/fuyu_kumo_night_right.tex";
			public const string TEX_FuyuKumoNightUp    = "skybox/fuyu_kumo_night_up.tex";
			/// <summary>
			/// Right and Up finish the plain fuyu_kumo set here, after the night set, so each of
			/// the three sets still has all six faces.
			/// </summary>
			public const string TEX_FuyuKumoRight    = "skybox/fuyu_kumo_right.tex";
			public const string TEX_FuyuKumoUp    = "skybox/fuyu_kumo_up.tex";
		}
	}
}
