using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-03: scene in the school by day; Kaede came in by this door from Part_09_02; plays the
	/// door's script (script/09-03-a.s, doors taken in ID order as a to f), then script/09-03.s,
	/// and moves on to Part_09_05.
	/// </summary>
	public class Part_09_03_GenkanL : ScriptedPart
	{
		private bool first;

		public Part_09_03_GenkanL(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
			first = true;
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, Sanae, Yuu, TsukasaF, TsukasaM, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-03-a.s", false);
		}

		protected override void OnNextPart()
		{
			if (first)
			{
				first = false;
				RunScript("script/09-03.s", true);
				return;
			}
			ChangePart(typeof(Part_09_05));
		}
	}
}
