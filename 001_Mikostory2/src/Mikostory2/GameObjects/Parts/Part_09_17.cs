using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-17: scene in the school by day; plays script/09-17.s and moves on to Part_09_17_01.
	/// </summary>
	public class Part_09_17 : ScriptedPart
	{
		public Part_09_17(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, TsukasaF, TsukasaM, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-17.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_17_01));
		}
	}
}
