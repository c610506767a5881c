using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-03: scene in the school by day; plays script/07-03-03.s and moves on to Part_07_04.
	/// </summary>
	public class Part_07_03_03 : ScriptedPart
	{
		public Part_07_03_03(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, TsukasaF, TsukasaM, Kiki, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/07-03-03.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_04));
		}
	}
}
