using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 01-03: scene in forest A by day; plays script/01-03.s and moves on to Part_01_04.
	/// </summary>
	public class Part_01_03 : ScriptedPart
	{
		public Part_01_03(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/01-03.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_01_04));
		}
	}
}
