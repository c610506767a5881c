using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-07: scene in the school by day; plays script/11-07.s and moves on to Part_11_07_01.
	/// </summary>
	public class Part_11_07 : ScriptedPart
	{
		public Part_11_07(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-07.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_07_01));
		}
	}
}
