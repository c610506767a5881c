using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-12: scene in forest B at night; plays script/04-12.s and moves on to Part_05_01.
	/// </summary>
	public class Part_04_12 : ScriptedPart
	{
		public Part_04_12(GameTask task) : base(task, StageType.ForestB, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestB, TsukasaF, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-12.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_05_01));
		}
	}
}
